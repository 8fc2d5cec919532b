/*
 * Plays the level-complete panel and then hands off to the level-result menu. U_M_LevelCompleted
 * plays a sound, starts the animation on body and resets the flags. Update waits until that
 * animation stops while O_Menu.menuLevel is 94 and otherMenuInvite is false. It then fills the
 * result panel and opens M_LevelResult with menu level 92.
 */
using UnityEngine;

public class O_M_LevelComplete : MonoBehaviour {

    public static GameObject body;
    public static bool otherMenuInvite;
    public static float timeCr;

    public static bool tr1;

    public static bool trophyHave;

    /// <summary>
    /// Must run before U_M_LevelCompleted, which uses the static body found here. The idle clip
    /// plays at half speed, which delays the hand-off.
    /// </summary>
    void Start()
    {
        tr1 = false;

        body = gameObject.transform.Find("M_LevelComplete").gameObject;
        body.animation["idle"].speed = 0.5f;
    }

    #region Update

    void Update()
    {
        if (!body.animation.isPlaying && !otherMenuInvite && O_Menu.menuLevel == 94)
        {
            O_M_LevelResult.U_M_LevelResult();

            UMenu.MenuOb(null, O_Menu.M_LevelResult, "Down", 92);
        }
    }

    #endregion

    #region Trophy

    private bool CheckTrophy()
    {
        bool returnedValue = false;

        #region J_trophy1

        if (!tr1 && O_Gameplay.gameMode == "Adventure" && O_Gameplay.currentLevel == 16) { tr1 = true; trophyHave = true; }
        if (!tr1 && O_Gameplay.gameMode == "Arcade" && O_Gameplay.currentLevel == 1) { tr1 = true; trophyHave = true; }
        if (!tr1 && O_Gameplay.accuracyAmateurTrophy7 == 0f) { tr1 = true; trophyHave = true; }
        if (!tr1 && O_M_Console.scaleTimeBar > 0.6f) { tr1 = true; trophyHave = true; }

        if (!tr1) returnedValue = true;


        if (tr1 && !trophyHave) returnedValue = true;

        #endregion

        return returnedValue;
    }

    private void ApplyTrophy()
    {
        trophyHave = false; 
    }

    #endregion

    #region Static functions

    public static void U_M_LevelCompleted()
    {
        O_Audio.soundSource.PlayOneShot(O_Audio.MENU_OV);
        timeCr = Time.time;
        body.animation.Play();
        otherMenuInvite = false;
        trophyHave = false;
        tr1 = false;
    }

    #endregion
}
