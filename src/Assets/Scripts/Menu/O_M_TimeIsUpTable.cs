/*
 * Runs the time-over panel. Each frame it lights its Try Again button and animates a coin and two
 * pivots. On click it calls Create.ScreenChange and Delete.Level, sends MenuLevel 100 to the menu
 * and adds 10 to the current mode's coin counter. O_M_TimeIsUp calls U_M_TimeIsUpTable before the
 * panel slides in, and it shows only the princess for BG.episode. Start must first find the
 * princess and pivot children and create the coin, because FX and U_M_TimeIsUpTable use them.
 */
using UnityEngine;

public class O_M_TimeIsUpTable : MonoBehaviour
{
	public const string bCloseName = "bClose";
    string clickedName;
    public GameObject bClose;
    public GameObject text;
    public GameObject coin;
    public static GameObject artifactPivot1;	
    public static GameObject artifactPivot2;
    private string menuChildName = "M_TimeIsUpTable/";
    /// <summary>
    /// Slots 1 to 3 hold the three princess objects; slot 0 is unused.
    /// </summary>
    public static GameObject[] princess = new GameObject[4];
    float cadrTime;
    int cadr;
    float artRollD;
    float artRoll;
    float artScale;
    float artYD;

    void Update()
    {
        UMenu.ButtonLight(bClose, 1);
        if(O_Cursor.globalClickedObject) O_Clicked(O_Cursor.globalClickedObject.name);
        FX();
    }

    void O_Clicked(string name)
    {
        switch(name)
        {
            case bCloseName:
                O_Level.timeCr = Time.time;
                Create.ScreenChange();
                Delete.Level();
				O_Menu.menuLevel2 = 0;
                O_Menu.menu.SendMessage("MenuLevel", 100);
                // Any game mode other than Adventure or Arcade gets no bonus.
                switch(O_Gameplay.gameMode)
                {
                    case "Adventure":
                        Player.adventureAmountCouns += 10;
                        break;
                    case "Arcade":
                        Player.arcadeAmountCouns += 10;
                        break;
                }
                O_Cursor.globalClickedObject = null;
                break;
        }
    }

    void FX()
    {
        // Every 0.04 s the coin steps through 32 frames, 0 to 31 then back to 0, and is drawn as
        // texture frame cadr + 1 + 32, so frames 33 to 64.
        if(Time.time - cadrTime > 0.04f)
        {
            cadrTime = Time.time;
            cadr++;
            if(cadr > 31) cadr = 0;
            Utilites.SetTextureCadr(coin, cadr + 1 + 32, true);
        }
        artRollD = 6 * Mathf.Sin(Time.time * 2.2f);
        artRoll = Utilites.CurveValue(artRoll, artRollD, 2);
        coin.transform.localEulerAngles = new Vector3(0, 0, artRoll);
        // The scale pulses between (1.1-1/12)*0.74 ≈ 0.752 and (1.1+1/12)*0.74 ≈ 0.876, overriding
        // the 0.9 set in Start from the first frame.
        artScale = (1.1f - Mathf.Cos(Time.time * 1.8f) / 12) * 0.74f;
        coin.transform.localScale = new Vector3(artScale, artScale, artScale);
        // artYD ranges from 0.85 to 1.35, so pivot 2 bobs between about 0.204 and 0.324 in local
        // Y.
        artYD = 1.1f - Mathf.Cos(Time.time * 1.8f) / 4;
        artifactPivot2.transform.localPosition = new Vector3(0, artYD * 0.24f, 0);
        // Pivot 1 spins at 300 degrees per second whatever the frame rate, because the step is
        // scaled by deltaTime.
        artifactPivot1.transform.Rotate(0, 0, 300 * Time.deltaTime);
        artifactPivot1.transform.localScale = new Vector3(1, 1, 1);
    }
	
    public static void U_M_TimeIsUpTable()
    {
        // Any episode other than 1, 2 or 3 falls back to princess 1, since choose starts at 1.
        int choose = 1;
        switch(BG.episode)
        {
            case 1:
                choose = 1;
                break;
            case 2:
                choose = 2;
                break;
            case 3:
                choose = 3;
                break;
        }
        for(int i = 1; i <= 3; i++)
        {
            if(i == choose)
            {
                Utilites.HS_Diam(princess[i], true);
                // The chosen princess gets alpha 1 and the other two get alpha 0, alongside the
                // HS_Diam call.
                princess[i].renderer.material.color = new Color(1, 1, 1, 1);
            }
            else
            {
                Utilites.HS_Diam(princess[i], false);
                princess[i].renderer.material.color = new Color(1, 1, 1, 0);
            }
        }
    }

	void AllText()
	{
        Utilites.SetText(bCloseName, this.gameObject, "buttonTryAgain", null);
        Utilites.SetText("textTimeIsOver", this.gameObject, "textTimeIsOver", null);
	}

    void Start()
    {
        this.transform.localPosition = new Vector3(0, 0, 0);
        Utilites.SetAnimDiam(this.gameObject);
		AllText();
        bClose = UMenu.SetButton(this.gameObject, string.Empty, bCloseName);
        for(int i = 1; i <= 3; i++)
        {
            princess[i] = this.gameObject.transform.Find(menuChildName + "Princ0" + i).gameObject;
        }
        artifactPivot1  = this.gameObject.transform.Find("artifactPivot1").gameObject;
        artifactPivot2  = this.gameObject.transform.Find("artifactPivot1/artifactPivot2").gameObject;
        coin = O_Level.C_FieldObject(0, 0, 3, 101);
        coin.transform.parent = this.gameObject.transform;
        coin.transform.localPosition = new Vector3(0, 1.05f, 0);
        coin.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
    }
}
