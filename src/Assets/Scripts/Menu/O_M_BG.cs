/*
 * Drives the animated backdrop of the menu: seven background quads cross-fade to match the current
 * episode, and falling sky particles spawn on a timer. Each frame, SetCurrentBG maps the menu
 * level (or, in gameplay, the adventure episode) to the static episode index. O_BG then eases
 * every background's alpha toward 1 for that episode and 0 for the rest. Start must run first,
 * because it fills the per-index arrays that O_BG and Update read. The static bg and material
 * arrays have eight slots, but only indices 1 to 7 are used.
 */
using UnityEngine;

public class O_M_BG : MonoBehaviour
{    private float localTime = 0;

    public Texture tex;

    public static bool forbiddenDissBG = false;

    public static int episode = 0;
    public static int episodeOLD = 0;

    private float posZ = 0.0F;

	public static GameObject[] bg = new GameObject[8];
    public static Material[] bgDiffuse = new Material[8];
    public static Material[] bgTransparent = new Material[8];
    private string menuChildName = "M_Ramka/";
    
    void Update()
    {
        // Throttles particle work to at most one pass per 0.05 seconds of game time, independent
        // of frame rate.
        if (Time.time - localTime > 0.05F)
        {
            localTime = Time.time;

            //==========================[Particles]==========================
            O_Particles();
        }

        SetCurrentBG();

        //[BG]AlphaColor
        O_BG();
        
        // While a texture is assigned, this sets the page animation flag again on every frame.
        if (tex != null) O_M_Page.startAnim = true;
    }

    #region [+]Methods

    private float posZpart = 0.0F;
    void O_BG()
    {
        // Only the selected episode gets a target alpha of 1; all others fade toward 0.
        for (int i = 1; i <= 7; i++) alphaBgD[i] = 0;
        alphaBgD[episode] = 1;

        //BG
        for (int i = 1; i <= 7; i++)
        {
            alphaBg[i] = Utilites.CurveValue3(alphaBg[i], alphaBgD[i], 1.2f);
            
            //------[BGAlpha]------
            if (alphaBg[i]!=alphaBgOLD[i])
            {
                alphaBgOLD[i] = alphaBg[i];

                bgTransparent[i].color = new Color(1, 1, 1, alphaBg[i]);
                
                // The quad is disabled only at an exact alpha of 0, and switched to the opaque
                // Diffuse copy only at exactly 1. Every value in between keeps the transparent
                // material whose colour alpha was just set.
                if (alphaBg[i]==0)
                {
                    bg[i].active = false;
                }
                else bg[i].active = true;

                if (alphaBg[i] == 1)
                {
                    bg[i].renderer.sharedMaterial = bgDiffuse[i];
                }
                else
                {
                    bg[i].renderer.sharedMaterial = bgTransparent[i];
                }
            }
        }
    }

    //[Particles]
    float timePart = 0;
#region [Particles]
    void O_Particles()
    {
            // No particles spawn on menu level 100, which SetCurrentBG treats as the gameplay
            // level.
            if (O_Menu.menuLevel != 100)
            {
                switch (episode)
                {
                    case 1:
                        O_Particles1();
                        break;
                    case 2:
                        O_Particles2();
                        break;
                    case 3:
                        O_Particles3();
                        break;
                    case 4:
                        O_Particles4();
                        break;
                    case 5:
                        O_Particles5();
                        break;
                    case 6:
                        O_Particles6();
                        break;
                    case 7:
                        O_Particles7();
                        break;

                    // Any episode outside 1 to 7 falls back to the first episode's particle set.
                    default:
                        O_Particles1();
                        break;
                }
            }
    }

        void O_Particles1()
        {
            //posX
            float posX;
            //posY
            float posY = 4f;
            //posZ
            float posZ = posZpart;

            //Range
            posX = Random.Range(-5.3f, 5.3f);

            // timePart is shared by all seven spawners, so switching episodes does not reset the
            // spacing. Because this check only runs on the 0.05-second ticks, spawns are at least
            // 0.16 seconds apart and land on the next tick after that.
            if (Time.time - timePart > 0.16)
            {
                timePart = Time.time;

                // Unity's integer Random.Range excludes the upper bound, so this picks particle
                // numbers 1 to 6.
                int number = Random.Range(1, 7);

                Create.ParticleSky(posX, posY, posZ, number);
            }
        } 
        void O_Particles2()
        {
            //posX
            float posX;
            //posY
            float posY = 4f;
            //posZ
            float posZ = posZpart;

            //Range
            posX = Random.Range(-5.3f, 5.3f);

            if (Time.time - timePart > 0.16)
            {
                timePart = Time.time;

                // Picks 7 to 11. The episode sets overlap: episode 3 also uses 9 to 16, and
                // episode 6 uses 17 to 21, inside episode 4's 17 to 23.
                int number = Random.Range(7, 12);

                Create.ParticleSky(posX, posY, posZ, number);
            }
        }
        void O_Particles3()
        {
            //posX
            float posX;
            //posY
            float posY = 4f;
            //posZ
            float posZ = posZpart;

            //Range
            posX = Random.Range(-5.3f, 5.3f);

            if (Time.time - timePart > 0.16)
            {
                timePart = Time.time;

                int number = Random.Range(9, 17);

                Create.ParticleSky(posX, posY, posZ, number);
            }
        } 
        void O_Particles4()
        {
            //posX
            float posX;
            //posY
            float posY = 4f;
            //posZ
            float posZ = posZpart;

            //Range
            posX = Random.Range(-5.3f, 5.3f);

            if (Time.time - timePart > 0.16)
            {
                timePart = Time.time;

                int number = Random.Range(17, 24);

                Create.ParticleSky(posX, posY, posZ, number);
            }
        } 
        void O_Particles5()
        {
            //posX
            float posX;
            //posY
            float posY = 4f;
            //posZ
            float posZ = posZpart;

            //Range
            posX = Random.Range(-5.3f, 5.3f);

            if (Time.time - timePart > 0.16)
            {
                timePart = Time.time;

                int number = Random.Range(24, 30);

                Create.ParticleSky(posX, posY, posZ, number);
            }
        }
        void O_Particles6()
        {
            //posX
            float posX;
            //posY
            float posY = 4f;
            //posZ
            float posZ = posZpart;

            //Range
            posX = Random.Range(-5.3f, 5.3f);

            if (Time.time - timePart > 0.16)
            {
                timePart = Time.time;

                int number = Random.Range(17, 22);

                Create.ParticleSky(posX, posY, posZ, number);
            }
        }
        void O_Particles7()
        {
            //posX
            float posX;
            //posY
            float posY = 4f;
            //posZ
            float posZ = posZpart;

            //Range
            posX = Random.Range(-5.3f, 5.3f);

            if (Time.time - timePart > 0.16)
            {
                timePart = Time.time;

                // Picks 30 to 32.
                int number = Random.Range(30, 33);

                Create.ParticleSky(posX, posY, posZ, number);
            }
        }
    #endregion

    void SetCurrentBG()
    {
        switch (O_Menu.menuLevel)
        {
            // The adventure screen shows whichever episode the player is currently on.
            case 12: //adventure
                episode = Player.adventureCurrentEpisode;
                break;
            case 14: //play with friends
                episode = 2;
                break;
            case 17: //coman
                episode = 5;
                break;
            case 18: //REALM
                episode = 3;
                break;
            default:
                // Above level 80, the previous episode is kept unchanged, so the backdrop stays
                // put. The only exception is level 100 in Adventure mode, which follows the
                // gameplay episode.
                if (O_Menu.menuLevel>80)
                {
                    if (O_Menu.menuLevel == 100)
                    {
                        switch (O_Gameplay.gameMode)
                        {
                            case "Adventure":
                                episode = O_Gameplay.currentEpisode;
                                break;
                            default:
                                break;
                        }
                    }
                    return;
                }

                // Every other menu level shows episode 1.
                episode = 1;
                break;
        }
    }

    #endregion

    #region [Start]

    void Start()
    {
        //[BG]Pos
        posZ = -10.0f;
        // Particles spawn at z = -15, five units nearer the camera than this object's z of -10.
        posZpart = -15.0f;
        transform.localPosition = new Vector3(0, 0, posZ);

        //BG
        alphaBg = new float[8];
        alphaBgOLD = new float[8];
        alphaBgD = new float[8];
        for (int i = 1; i <= 7; i++ )
        {
            // Expects children named M_Ramka/bg01 to M_Ramka/bg07; a missing child makes this line
            // throw.
            bg[i] = gameObject.transform.Find(menuChildName + "bg0" + i).gameObject;
            bg[i].active = false;

            // renderer.material gives this renderer its own material instance, so the alpha
            // changes in O_BG affect only this quad. The Diffuse copy reuses the same texture for
            // the fully opaque state.
            bgTransparent[i] = bg[i].renderer.material;
            bgDiffuse[i] = new Material(Shader.Find("Diffuse"));
            bgDiffuse[i].mainTexture = bgTransparent[i].mainTexture;
        }

        episode = 1;
        episodeOLD = 1;

        // Episode 1 starts fully visible and opaque, with its current, last-seen and target alphas
        // all at 1, so no fade plays on the first frame.
        bg[episode].active = true;
        bg[episode].renderer.sharedMaterial = bgDiffuse[episode];
        alphaBg[episode] = 1;
        alphaBgOLD[episode] = 1;

        alphaBgD[episode] = 1;
    }

    #endregion

    #region [Other]
    //BG
    public float[] alphaBgOLD;
    /// <summary>
    /// Current eased alpha per background index. O_BG compares it with alphaBgOLD to detect change.
    /// </summary>
    public float[] alphaBg;
    /// <summary>
    /// Target alpha per background index, rebuilt by O_BG on every frame from the episode.
    /// </summary>
    public float[] alphaBgD;

    //fileExtension
    private string fileExtension;
    #endregion
}
