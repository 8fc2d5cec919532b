/*
 * Runs the intro sequence as a state machine that advances once per frame. Awake reads the
 * language, volume and cursor settings and the localized Tips table, and it hides two background
 * layers. Start builds the transparent materials, starts the background texture loads, finds and
 * hides the scene children and starts the looping intro music at zero volume. Update then steps
 * levelBeh through a background reveal and a series of portraits with dialogue that wait for mouse
 * clicks. It ends with a cross-fade, an additive load of _Gameplay and a teardown. The skip button
 * sends any state below 100 straight to the loading step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class O_M_Intro : MonoBehaviour {

    #region Variables

    /// <summary>
    /// Object name that UMenu.SetButton gives the skip button in Start. O_Clicked compares clicked
    /// names against it, so the two must stay equal.
    /// </summary>
    public const string bCloseName = "bClose";

    public GameObject bClose;
    public GameObject borderSkip;
    public GameObject back1, back1_1, back2, boderText, ringFlowers;

    public GameObject camera2d, cursor;
    /// <summary>
    /// Time.time at which the current levelBeh state began. Every timed transition in Update
    /// subtracts it, and each transition resets it.
    /// </summary>
    private float timeCr;
    /// <summary>
    /// Set true in Start and false in teardown state 200, so it marks whether the intro is still
    /// running.
    /// </summary>
    public static bool introHave;
    
    public Texture tex1, tex2;
    public Material mat1, mat1_1, mat2, matIntro, matRing, matRingFlowers;

    public string pathApplicationData, language;
    /// <summary>
    /// textHash holds the whole localized Text.plist. tips is its Tips sub-table, from which
    /// SetText takes every intro string by key.
    /// </summary>
    public Hashtable textHash, tips;
    /// <summary>
    /// Current step of the state machine in Update. States 3, 6, 10, 14, 18 and 22 wait for a
    /// click, 100 starts loading and 200 tears down. 999 matches no case, so Update idles.
    /// </summary>
    public int levelBeh;
    /// <summary>
    /// musicIntroVolume is the level applied to musicIntro each frame, and musicIntroVolumeD is the
    /// target it moves toward. State -1 raises the target to musicVolume early on, and state 100
    /// sets it to 0.
    /// </summary>
    public float soundVolume, musicVolume, musicIntroVolume, musicIntroVolumeD;
    public static bool customCursor;
    public static AudioSource musicIntro, soundSource;
    public static AudioClip menu_MM, menu_MC;

    /// <summary>
    /// Last full-screen state seen. Update compares it with Screen.fullScreen each frame and reruns
    /// the resolution change when they differ.
    /// </summary>
    public static bool fullScreen;

    private float show_time_princ = 10.0f;
    private float show_speed_princ = 1.0f; // Скорость появления принцесс
    private float show_time_dialog = 2.0f;
    private float show_speed_dialog = 2.0f;  //speed show of texts

    public GameObject Princ01, Princ02, Princ06, Princ07, textClickAnywhere, 
                      z_text;
    public GameObject FlySphere;
    public GameObject Snow;
    public GameObject M_Intro_Anime, Snow_Inst;

    private Color tColor;
    /// <summary>
    /// val is a scratch scale for the portraits. alpha drives whatever is fading in, and also a
    /// portrait while it fades out. alpha2 drives fading text and back1_1. States reset both on
    /// entry, so each fade starts from 0 or 1.
    /// </summary>
    private float val, alpha, alpha2;
    /// <summary>
    /// False until the first Update, which uses it to run one-time setup after Start has finished.
    /// </summary>
    private bool matAssigned;
    /// <summary>
    /// One-shot flag that lets states 2 and 3 assign their materials on their first frame only. It
    /// is cleared whenever one of those states is entered.
    /// </summary>
    private bool mat_load_complete;

    #endregion

    #region Utilites

    private float changeValue(float i, float limit){
   		if(limit>i) i+=0.02f;
   		return i;
   	}

   	private float changeValuePrinc(float i, float limit){
   		if(limit>i) i+=0.01f;
   		return i;
   	}

   	private float changeValueMin(float i, float limit){
   		if(limit<i) i-=0.02f;
   		return i;
   	}

   	private float changeValuePrincMin(float i, float limit){
   		if(limit<i) i-=0.01f;
   		return i;
   	}

    #endregion

    #region Start

    /// <summary>
    /// Relies on Awake having already loaded tips and found ringFlowers and back1_1, since both are
    /// used below.
    /// </summary>
    void Start() {
        introHave = true;
        camera2d = gameObject.transform.Find("camera").gameObject;
        if (Application.platform == RuntimePlatform.Android) camera2d.transform.localPosition = new Vector3(-0.005f, -0.005f, 20);
        else camera2d.transform.localPosition = new Vector3(0, 0, 20);

        // Creates the skip button. Its shared material's texture is then reused by matIntro for
        // the text objects.
        bClose = UMenu.SetButton(gameObject, string.Empty, bCloseName);
        pathApplicationData = PathUtils.GetAppPath();
        // These materials stay untextured until LoadTexture1 and LoadTexture2 finish their
        // requests on later frames.
        mat1 = new Material(Shader.Find("Transparent/Diffuse"));
        mat2 = new Material(Shader.Find("Transparent/Diffuse"));
        mat1_1 = new Material(Shader.Find("Transparent/Diffuse"));
        matRingFlowers = new Material(Shader.Find("Transparent/Diffuse"));
        matRing = new Material(Shader.Find("Transparent/Diffuse"));
        matIntro=new Material(Shader.Find("Transparent/Diffuse"));
        
        matIntro.mainTexture = bClose.renderer.sharedMaterial.mainTexture;

        StartCoroutine(LoadTexture1());
        StartCoroutine(LoadTexture2());

        cursor = gameObject.transform.Find("Cursor").gameObject;
        borderSkip = gameObject.transform.Find("M_Intro/borderSkip").gameObject;
        back1 = gameObject.transform.Find("M_Intro/back1").gameObject;
        back2 = gameObject.transform.Find("M_Intro/back2").gameObject;
        boderText= gameObject.transform.Find("M_Intro/boderText").gameObject;
        // borderSkip, back1 and boderText share mat1, so they show the same first background
        // texture.
        borderSkip.renderer.material = mat1;
        back1.renderer.material = mat1;
        boderText.renderer.material = mat1;
        ringFlowers.renderer.material = matRingFlowers;
        back1_1.renderer.material = matRing;
        back2.renderer.material = mat2;

        // Fills the three text objects from tips. The skip button keeps its own material because
        // null is passed.
        SetText("textClickAnywhere", gameObject, "textClickAnywhere", matIntro);
        SetText(bCloseName, gameObject, "buttonSkip", null);
        SetText("text", gameObject, "Intro1", matIntro);

        // Sound effects play from a source on camera2d, and state 200 re-activates camera2d after
        // disabling the rest of the hierarchy.
        soundSource = camera2d.AddComponent<AudioSource>();
        soundSource.volume = soundVolume;
        menu_MC = Resources.Load("Audio/Sound/menu_MC") as AudioClip;
        menu_MM = Resources.Load("Audio/Sound/menu_MM") as AudioClip;

        // The music loops from the start at volume 0 and rises only after state -1 raises
        // musicIntroVolumeD.
        musicIntro = L_Music("gp4", 1.0f);
        musicIntro.volume = 0.0f;

        // One snow instance is parented to FlySphere at its origin with emission off. State -1
        // turns emission on after 2 s, and the end of state 0 turns it off. FlySphere's own mesh
        // is hidden, so only the particles show.
        Snow=(GameObject)Resources.Load("Prefabs/Snow");

        FlySphere = gameObject.transform.Find("M_Intro/FlySphere").gameObject;

        Snow_Inst=(GameObject)Instantiate(Snow);
        Snow_Inst.transform.parent=FlySphere.transform;
        Snow_Inst.transform.localPosition=Vector3.zero;
        Snow_Inst.transform.FindChild("FlySnow").particleEmitter.emit=false;

        FlySphere.GetComponent<MeshRenderer>().enabled = false;

        M_Intro_Anime=gameObject.transform.Find("M_Intro").gameObject;
        // The intro animation is prepared at normal speed but stopped. State -1 plays it 2 s in.
        M_Intro_Anime.animation["idle"].speed=1.0f;
        M_Intro_Anime.animation.Stop();

        Princ01 = gameObject.transform.Find("M_Intro/Princ01").gameObject;
        Princ02 = gameObject.transform.Find("M_Intro/Princ02").gameObject;
        Princ06 = gameObject.transform.Find("M_Intro/Princ06").gameObject;
        Princ07 = gameObject.transform.Find("M_Intro/Princ07").gameObject;
        z_text = gameObject.transform.Find("text").gameObject;
        textClickAnywhere = gameObject.transform.Find("textClickAnywhere").gameObject;

        // Portraits and text objects start invisible. z_initGameObjects zeroes their alpha and
        // shrinks the portraits to scale 0, so each ON state grows a portrait back toward 1.
        GameObject[] masGO = new GameObject[7];
        masGO[0] = Princ01;
        masGO[1] = Princ02;
        masGO[2] = Princ06;
        masGO[3] = Princ07;
        masGO[4] = boderText;
        masGO[5] = z_text;
        masGO[6] = textClickAnywhere;

        z_initGameObjects(masGO);

        // No case matches -100. The first Update replaces it with -1 before the switch runs.
        levelBeh = -100;
    }

    #endregion

    #region Update

    /// <summary>
    /// Drives the intro one step per frame. Code before the switch handles first-frame setup,
    /// full-screen changes and click advancement. The switch runs the current state. Code after it
    /// eases the music and handles the skip button.
    /// </summary>
    void Update() {
        if (!matAssigned)
        {
            // On the first frame ringFlowers gets alpha 0 before its scale is restored from the
            // zero set in Awake, so it appears only as state 0 fades it in. back1_1 shows at once.
            ringFlowers.renderer.sharedMaterial.color = new Color(1, 1, 1, 0);
            matAssigned = true;
            levelBeh = -1;
            ringFlowers.transform.localScale = Vector3.one;
            back1_1.transform.localScale = Vector3.one;

            timeCr = Time.time;
        }
        if (fullScreen != Screen.fullScreen)
        {
            fullScreen = Screen.fullScreen;
            StartCoroutine(Scr.ChangeRes(fullScreen));
        }
        // A click counts only in the six waiting states. It moves to the following fade-out state
        // and resets both alphas to 1, so that state fades text and portrait down from full. The
        // new state runs in this same frame.
        if (Input.GetMouseButtonDown(0)
             && (levelBeh == 3 || levelBeh == 6 || levelBeh == 10 || levelBeh == 14 || levelBeh == 18 || levelBeh == 22)
             )
        {
            levelBeh++;
            timeCr = Time.time;
            alpha = 1.0f; alpha2 = 1.0f;
        }
        switch (levelBeh)
        {
            // Opening hold of 4 s. The music target is set after 0.5 s, and the animation and snow
            // start after 2 s. The 4 s check comes first and resets timeCr, so the later checks
            // cannot fire on the transition frame. alpha and alpha2 are held at 0 and 1 so that
            // state 0 starts from them.
            case -1: mat1_1.color = new Color(1, 1, 1, 0);
                if (Time.time - timeCr > 4.0f)
                {
                    levelBeh = 0;
                    timeCr = Time.time;
                }
                alpha = 0.0f; alpha2 = 1.0f;
                if (Time.time - timeCr > 0.5f) musicIntroVolumeD = musicVolume;//playing music
                if (Time.time - timeCr > 2.0f && !M_Intro_Anime.animation.isPlaying)
                {
                    M_Intro_Anime.animation.Play("idle");
                    Snow_Inst.transform.FindChild("FlySnow").particleEmitter.emit = true;
                }
                break;
            // Over 4 s ringFlowers fades in while back1_1 fades out, and then the snow stops. With
            // state -1, the first portrait therefore appears about 8 s after the first Update.
            case 0:
                alpha = Utilites.CurveValue3(alpha, 1.0f, 0.4f);
                alpha2 = Utilites.CurveValue3(alpha2, 0.0f, 0.4f);
                Utilites.EntityMatAlpha(ringFlowers, alpha);
                Utilites.EntityMatAlpha(back1_1, alpha2);
                //pause
                if (Time.time - timeCr > 4.0f)
                {
                    levelBeh = 1;
                    timeCr = Time.time;
                    alpha = 0.0f;
                    Snow_Inst.transform.FindChild("FlySnow").particleEmitter.emit = false;
                }
                break;
            // The portrait scales and fades toward 1 for one second. States 8, 12, 16 and 20 reuse
            // this pattern for the later portraits.
            case 1://Princ07 ON
                val = Utilites.CurveValue3(Princ07.transform.localScale.x, 1.0f, 0.8f);
                Princ07.transform.localScale = new Vector3(val, val, val);
                alpha = Utilites.CurveValue3(alpha, 1.0f, show_speed_princ);
                Utilites.EntityMatAlpha(Princ07, alpha);
                if (Time.time - timeCr >= 1.0f)
                {
                    levelBeh = 2;
                    mat_load_complete = false;
                    timeCr = Time.time;
                    alpha = 0.0f;
                }         
                break;
            // Shows the Intro1 dialogue already set in Start, fading the text and its border in
            // over one second.
            case 2://text
                if (!mat_load_complete)
                {
                    z_text.renderer.material = matIntro;
                    boderText.renderer.material = mat1;
                    mat_load_complete = true;
                }
                alpha = Utilites.CurveValue3(alpha, 1.0f, show_speed_dialog);
                Utilites.EntityMatAlpha(z_text, alpha);
                Utilites.EntityMatAlpha(boderText, alpha);
                if (Time.time - timeCr > 1.0f)
                {
                    levelBeh = 3;
                    mat_load_complete = false;
                    timeCr = Time.time;
                    alpha = 0.0f; 
                }
                break;
            // Waiting state: the click prompt fades in, and the state holds until the click check
            // above advances it.
            case 3://text2 ON
                if (!mat_load_complete)
                {
                    textClickAnywhere.renderer.material = matIntro;
                    mat_load_complete = true;
                }
                alpha = Utilites.CurveValue3(alpha, 1.0f, show_speed_dialog);
                Utilites.EntityMatAlpha(textClickAnywhere, alpha);
                break;
            // Fades out the text, border and prompt but keeps Princ07, which gets a second
            // dialogue in states 5 and 6.
            case 4://text2 OFF
                alpha2 = Utilites.CurveValue3(alpha2, 0.0f, show_speed_dialog);
                Utilites.EntityMatAlpha(z_text, alpha2);
                Utilites.EntityMatAlpha(textClickAnywhere, alpha2);
                Utilites.EntityMatAlpha(boderText, alpha2);
                if (Time.time - timeCr > 1.0f)
                {
                    levelBeh = 5;
                    timeCr = Time.time;
                    alpha = 0.0f; 
                }
                break;
            // SetText runs on every frame of this state. States 9, 13, 17 and 21 do the same with
            // Intro3 to Intro6 after each new portrait.
            case 5:
                SetText("text", gameObject, "Intro2", matIntro);
                alpha = Utilites.CurveValue3(alpha, 1.0f, show_speed_dialog);
                Utilites.EntityMatAlpha(z_text, alpha);
                Utilites.EntityMatAlpha(boderText, alpha);
                if (Time.time - timeCr > 1.0f)
                {
                    levelBeh = 6;
                    timeCr = Time.time;
                    alpha = 0.0f; 
                }
                break;
            case 6:
                alpha = Utilites.CurveValue3(alpha, 1.0f, show_speed_dialog);
                Utilites.EntityMatAlpha(textClickAnywhere, alpha);
                break;
            // Fade-out lasting 2 s. The text fades through alpha2, and the portrait shrinks and
            // fades through alpha, both starting at 1 from the click. States 11, 15 and 19 repeat
            // this for the next portraits.
            case 7://1 OFF
                if (Time.time - timeCr > 2.0f)
                {
                    levelBeh = 8;
                    timeCr = Time.time;
                }
                alpha2 = Utilites.CurveValue3(alpha2, 0.0f, show_speed_dialog);
                Utilites.EntityMatAlpha(z_text, alpha2);
                Utilites.EntityMatAlpha(textClickAnywhere, alpha2);
                Utilites.EntityMatAlpha(boderText, alpha2);
                val = Utilites.CurveValue3(Princ07.transform.localScale.x, 0.0f, show_speed_princ);
                alpha = Utilites.CurveValue3(alpha, 0.0f, show_speed_princ);
                Princ07.transform.localScale = new Vector3(val, val, val);
                Utilites.EntityMatAlpha(Princ07, alpha);
                break;
            // Princ06 grows in after Princ07 leaves. The portrait order is 07, 06, 02, 07 again,
            // then 01.
            case 8://2 ON
                val = Utilites.CurveValue3(Princ06.transform.localScale.x, 1.0f, show_speed_princ);
                Princ06.transform.localScale = new Vector3(val, val, val);
                alpha = Utilites.CurveValue3(alpha, 1.0f, show_speed_princ);
                Utilites.EntityMatAlpha(Princ06, alpha);
                if (Time.time - timeCr >= 1.0f)
                {
                    levelBeh = 9;
                    timeCr = Time.time;
                    alpha = 0.0f;
                }
                break;
            case 9:
                SetText("text", gameObject, "Intro3", matIntro);
                alpha = Utilites.CurveValue3(alpha, 1.0f, show_speed_dialog);
                Utilites.EntityMatAlpha(z_text, alpha);
                Utilites.EntityMatAlpha(boderText, alpha);
                if (Time.time - timeCr > 1.0f)
                {
                    levelBeh = 10;
                    timeCr = Time.time;
                    alpha = 0.0f; 
                }
                break;
            case 10:
                alpha = Utilites.CurveValue3(alpha, 1.0f, show_speed_dialog);
                Utilites.EntityMatAlpha(textClickAnywhere, alpha);
                break;
            case 11://2 OFF
                if (Time.time - timeCr > 2.0f)
                {
                    levelBeh = 12;
                    timeCr = Time.time;
                }
                alpha2 = Utilites.CurveValue3(alpha2, 0.0f, show_speed_dialog);
                Utilites.EntityMatAlpha(z_text, alpha2);
                Utilites.EntityMatAlpha(textClickAnywhere, alpha2);
                Utilites.EntityMatAlpha(boderText, alpha2);
                val = Utilites.CurveValue3(Princ06.transform.localScale.x, 0.0f, show_speed_princ);
                alpha = Utilites.CurveValue3(alpha, 0.0f, show_speed_princ);
                Princ06.transform.localScale = new Vector3(val, val, val);
                Utilites.EntityMatAlpha(Princ06, alpha);
                break;
            case 12://3 ON
                val = Utilites.CurveValue3(Princ02.transform.localScale.x, 1.0f, show_speed_princ);
                Princ02.transform.localScale = new Vector3(val, val, val);
                alpha = Utilites.CurveValue3(alpha, 1.0f, show_speed_princ);
                Utilites.EntityMatAlpha(Princ02, alpha);

                if (Time.time - timeCr >= 1.0f)
                {
                    levelBeh = 13;
                    timeCr = Time.time;
                    alpha = 0.0f;
                }
                break;
            case 13://text04
                SetText("text", gameObject, "Intro4", matIntro);
                alpha = Utilites.CurveValue3(alpha, 1.0f, show_speed_dialog);
                Utilites.EntityMatAlpha(z_text, alpha);
                Utilites.EntityMatAlpha(boderText, alpha);
                if (Time.time - timeCr > 1.0f)
                {
                    levelBeh = 14;
                    timeCr = Time.time;
                    alpha = 0.0f; 
                }
                break;
            case 14:
                alpha = Utilites.CurveValue3(alpha, 1.0f, show_speed_dialog);
                Utilites.EntityMatAlpha(textClickAnywhere, alpha);              
                break;
            case 15://3 OFF
                if (Time.time - timeCr > 2.0f)
                {
                    levelBeh = 16;
                    timeCr = Time.time;
                }
                alpha2 = Utilites.CurveValue3(alpha2, 0.0f, show_speed_dialog);
                Utilites.EntityMatAlpha(z_text, alpha2);
                Utilites.EntityMatAlpha(textClickAnywhere, alpha2);
                Utilites.EntityMatAlpha(boderText, alpha2);
                val = Utilites.CurveValue3(Princ02.transform.localScale.x, 0.0f, show_speed_princ);
                alpha = Utilites.CurveValue3(alpha, 0.0f, show_speed_princ);
                Princ02.transform.localScale = new Vector3(val, val, val);
                Utilites.EntityMatAlpha(Princ02, alpha);
                break;
            case 16://4 ON
                val = Utilites.CurveValue3(Princ07.transform.localScale.x, 1.0f, show_speed_princ);
                Princ07.transform.localScale = new Vector3(val, val, val);
                alpha = Utilites.CurveValue3(alpha, 1.0f, show_speed_princ);
                Utilites.EntityMatAlpha(Princ07, alpha);
                if (Time.time - timeCr >= 1.0f)
                {
                    levelBeh = 17;
                    timeCr = Time.time;
                    alpha = 0.0f;
                }
                break;
            case 17://text05
                SetText("text", gameObject, "Intro5", matIntro);
                alpha = Utilites.CurveValue3(alpha, 1.0f, show_speed_dialog);
                Utilites.EntityMatAlpha(z_text, alpha);
                Utilites.EntityMatAlpha(boderText, alpha);
                if (Time.time - timeCr > 1.0f)
                {
                    levelBeh = 18;
                    timeCr = Time.time;
                    alpha = 0.0f;
                }
                break;
            case 18:
                alpha = Utilites.CurveValue3(alpha, 1.0f, show_speed_dialog);
                Utilites.EntityMatAlpha(textClickAnywhere, alpha);              
                break;
            case 19://4 OFF
                if (Time.time - timeCr > 2.0f)
                {
                    levelBeh = 20;
                    timeCr = Time.time;
                }
                alpha2 = Utilites.CurveValue3(alpha2, 0.0f, show_speed_dialog);
                Utilites.EntityMatAlpha(z_text, alpha2);
                Utilites.EntityMatAlpha(textClickAnywhere, alpha2);
                Utilites.EntityMatAlpha(boderText, alpha2);
                val = Utilites.CurveValue3(Princ07.transform.localScale.x, 0.0f, show_speed_princ);
                alpha = Utilites.CurveValue3(alpha, 0.0f, show_speed_princ);
                Princ07.transform.localScale = new Vector3(val, val, val);
                Utilites.EntityMatAlpha(Princ07, alpha);
                break;
            case 20://1 ON
                val = Utilites.CurveValue3(Princ01.transform.localScale.x, 1.0f, show_speed_princ);
                Princ01.transform.localScale = new Vector3(val, val, val);
                alpha = Utilites.CurveValue3(alpha, 1.0f, show_speed_princ);
                Utilites.EntityMatAlpha(Princ01, alpha);
                if (Time.time - timeCr >= 1.0f)
                {
                    levelBeh = 21;
                    timeCr = Time.time;
                    alpha = 0.0f;
                }
                break;
            case 21://text06
                SetText("text", gameObject, "Intro6", matIntro);
                alpha = Utilites.CurveValue3(alpha, 1.0f, show_speed_dialog);
                Utilites.EntityMatAlpha(z_text, alpha);
                Utilites.EntityMatAlpha(boderText, alpha);
                if (Time.time - timeCr > 1.0f)
                {
                    levelBeh = 22;
                    timeCr = Time.time;
                    alpha = 0.0f; 
                }
                break;
            case 22:
                alpha = Utilites.CurveValue3(alpha, 1.0f, show_speed_dialog);
                Utilites.EntityMatAlpha(textClickAnywhere, alpha);
                break;
            // Last click-driven state. It fades out the final dialogue and Princ01, then after 2 s
            // sets alpha to 1 and alpha2 to 0 for the closing cross-fade.
            case 23://end
                alpha2 = Utilites.CurveValue3(alpha2, 0.0f, show_speed_dialog);
                Utilites.EntityMatAlpha(z_text, alpha2);
                Utilites.EntityMatAlpha(textClickAnywhere, alpha2);
                Utilites.EntityMatAlpha(boderText, alpha2);
                val = Utilites.CurveValue3(Princ01.transform.localScale.x, 0.0f, show_speed_princ);
                alpha = Utilites.CurveValue3(alpha, 0.0f, show_speed_princ);
                Princ01.transform.localScale = new Vector3(val, val, val);
                Utilites.EntityMatAlpha(Princ01, alpha);
                if (Time.time - timeCr > 2.0f)
                {
                    levelBeh = 24;
                    timeCr = Time.time;
                    alpha = 1.0f;
                    alpha2 = 0.0f;
                }
                
                break;
            // For 3 s ringFlowers and back2 fade out while back1_1 fades back in, reversing state
            // 0.
            case 24:
                if (Time.time - timeCr > 3.0f) 
                {
                    levelBeh = 100; timeCr = Time.time;
                }
                alpha = Utilites.CurveValue3(alpha, 0.0f, 0.4f);
                alpha2 = Utilites.CurveValue3(alpha2, 1.0f, 0.4f);
                Utilites.EntityMatAlpha(ringFlowers, alpha);
                Utilites.EntityMatAlpha(back2, alpha);
                Utilites.EntityMatAlpha(back1_1, alpha2);
                break;
            // Runs once. It shows the native loading indicator, switches the screen, starts the
            // additive _Gameplay load, removes the 3D cursor and sets the music target to 0.
            // Moving straight to 110 also ends the skip-button and ring handling below.
            case 100:
				
				CallNativeCode.ShowIndicatorView();
                levelBeh = 110; timeCr = Time.time;
                print("1"); Create.ScreenChange(2);
                StartCoroutine(LoadGame());
                print("2");
                Destroy(cursor);
				musicIntroVolumeD=0.0f;
                break;
			// Gives the additive load 3 s before teardown.
			case 110:
                if (Time.time - timeCr > 3.0f) {levelBeh = 200;}
                break;
            case 190:
                levelBeh = 200;
                break;
            // Teardown destroys the loaded textures, the materials mat1, mat2, mat1_1,
            // matRingFlowers and matRing, and the music source. It hides the intro hierarchy
            // except camera2d and destroys the object after 2 s. Setting 999 keeps this case from
            // running again during those 2 s.
            case 200:

                introHave = false;
				CallNativeCode.HideIndicatorView();
                Destroy(tex2);
                Destroy(tex1);
                Destroy(mat1);
                Destroy(mat2);
                Destroy(mat1_1);
                Destroy(matRingFlowers);
                Destroy(matRing);
                Destroy(musicIntro);
                gameObject.SetActiveRecursively(false);
                camera2d.active = true;
                Destroy(gameObject, 2.0f);
                Resources.UnloadUnusedAssets();
                System.GC.Collect();
                levelBeh = 999;
                break;
        }
        // The music volume is eased toward its target only before state 110.
        if (levelBeh < 110)
        {
            musicIntroVolume = Utilites.CurveValue3(musicIntroVolume, musicIntroVolumeD, 1.0f);
            musicIntro.volume = musicIntroVolume;
        }
        // Skip highlighting, ring rotation at 10 degrees per second and click handling all stop
        // once loading begins.
        if (levelBeh < 100)
        {
            UMenu.ButtonLight(bClose, 1);
            // Ринги
            ringFlowers.transform.Rotate(0, 0, 10 * Time.deltaTime);
            //3D cursor
            if (O_Cursor.globalClickedObject)
            {
                O_Clicked(O_Cursor.globalClickedObject.name);
            }
        }
    }

    #endregion

    #region O_Clicked

    /// <summary>
    /// Starts the additive load of _Gameplay and ends after one frame without waiting for the load
    /// to finish.
    /// </summary>
    private IEnumerator LoadGame()
    {
        Application.LoadLevelAdditiveAsync("_Gameplay");
        yield return null;
    }

    /// <summary>
    /// Only the skip button is handled here. It jumps any pre-loading state to 100, and clearing
    /// globalClickedObject keeps the same click from being handled again on the next frame.
    /// </summary>
    private void O_Clicked(string name)
    {
        switch (name)
        {
            case bCloseName:
                if (levelBeh < 100) levelBeh = 100;
                O_Cursor.globalClickedObject = null;
                break;
        }
    }

    #endregion

    #region Other functions

    private IEnumerator LoadTexture1()
    {
        string url = "file:///" + pathApplicationData + "/Load/Texture/IntroBG1.png";
        WWW www = new WWW(url);

        yield return www;

       	mat1.mainTexture = www.texture;
        matRingFlowers.mainTexture = mat1.mainTexture;
        
        tex1 = mat1.mainTexture;
    }

    /// <summary>
    /// Same steps for IntroBG2.jpg, whose texture is shared by mat2, matRing and mat1_1 and kept in
    /// tex2.
    /// </summary>
    private IEnumerator LoadTexture2()
    {
        string url = "file:///" + pathApplicationData + "/Load/Texture/IntroBG2.jpg";
        WWW www = new WWW(url);

        yield return www;

       	mat2.mainTexture = www.texture;

        tex2 = mat2.mainTexture;
        matRing.mainTexture = tex2;
        mat1_1.mainTexture = tex2;
    }

    /// <summary>
    /// Finds the child by name and writes the localized string tips[textName] into it through
    /// Utilites.U_Text. A null mat leaves the child's material unchanged.
    /// </summary>
    private void SetText(string goName, GameObject parent, string textName, Material mat)
    {
        GameObject go = parent.transform.Find(goName).gameObject;

        Utilites.U_Text(go, (string)tips[textName]);

        if (mat!=null) go.renderer.sharedMaterial = mat;
    }
   
    private AudioSource L_Music(string name, float volume)
    {
        return L_Music(name, volume, camera2d);
    }

    /// <summary>
    /// Adds a new looping AudioSource to camera2d with a clip from Resources under Audio/Music. It
    /// starts the source at volume 0 and returns it, so callers raise the volume themselves.
    /// </summary>
    public static AudioSource L_Music(string name, float volume, GameObject camera2d)
    {
        AudioClip clip;
        AudioSource source = camera2d.AddComponent<AudioSource>();
        clip = Resources.Load("Audio/Music/" + name) as AudioClip;

        source.clip = clip;
        source.loop = true;
        source.volume = 0.0f;
        source.Play();
        return source;
    }

    #endregion

    #region Awake

    /// <summary>
    /// Runs before Start and loads everything Start depends on: language, volumes, cursor flag and
    /// the tips table.
    /// </summary>
    void Awake()
    {
        //принимаем значения настроек
        string pathSet = PathUtils.GetAppPath() + "/Load/Settings.plist";
        Hashtable lang = new Hashtable();
        // Without Settings.plist the language falls back to English, which selects the English
        // folder below.
        if (File.Exists(pathSet))
        {
            PListSerializer.LoadPlistFromFile(pathSet, lang);
            language = (string)lang["Language"];
        }
        else language = "English";
        fullScreen = O_M_Loading.fullScreen;
        O_Menu.SetPlatform();
        pathSet = PathUtils.GetPathConfig() + "/Config.plist";
        Hashtable conf = new Hashtable();
        // The unboxing casts need SoundVolume and MusicVolume stored as floats and CustomCursor as
        // a bool, and a missing key or other type throws. Without the file, both volumes default
        // to 0.7 and the custom cursor is on.
        if (File.Exists(pathSet)) {
            PListSerializer.LoadPlistFromFile(pathSet, conf);
            soundVolume = (float)conf["SoundVolume"];
            musicVolume = (float)conf["MusicVolume"];
            customCursor = (bool)conf["CustomCursor"];
        }
        else
        {
            soundVolume = 0.7f;
            musicVolume = 0.7f;
            customCursor = true;
        }
        // Localized text comes from Load/Language/<language>/Text.plist, and its Tips entry
        // becomes the lookup table for SetText.
        pathSet = PathUtils.GetAppPath() + "/Load/Language/" + language + "/Text.plist";
        textHash = new Hashtable();
        PListSerializer.LoadPlistFromFile(pathSet, textHash);

        //translate
        tips = new Hashtable();
        tips = (Hashtable)textHash["Tips"];

        // ringFlowers and back1_1 are shrunk to zero here. The first Update zeroes the alpha of
        // ringFlowers and restores both scales.
        ringFlowers = gameObject.transform.Find("M_Intro/ringFlowers").gameObject;
        back1_1 = gameObject.transform.Find("M_Intro/back1_1").gameObject;
        ringFlowers.transform.localScale=Vector3.zero;
        back1_1.transform.localScale=Vector3.zero;
    }

    /// <summary>
    /// Hides each object given. Text-like objects only get alpha 0, while the portraits get a
    /// transparent white material color and zero scale.
    /// </summary>
    private void z_initGameObjects(GameObject[] masGO)
    {
        foreach (GameObject go in masGO)
        {
            if (go.name == "text" || go.name == "textClickAnywhere" || go.name == "boderText" || go.name == "ringFlowers")
            {
                Utilites.EntityMatAlpha(go, 0);
            }
            else
            {
                go.renderer.material.color = new Color(1, 1, 1, 0);
                go.transform.localScale = new Vector3(0, 0, 0);
            }    
        }
    }

    #endregion
}
