/*
 * Confirms a game reset. Each frame it highlights its No and Yes buttons and handles the cursor's
 * clicked object. No refreshes the main menu and slides back down to options. Yes calls
 * Player.Reset first, then refreshes the main menu and slides down to it. Clearing the shared
 * clicked object afterwards stops the click being handled again on later frames.
 */
using UnityEngine;

public class O_M_ResetGame : MonoBehaviour
{
	public const string bCloseName = "bClose";
	public const string bOkName = "bOk";
    public GameObject bClose;
    public GameObject bOk;

    void Update()
    {
        UMenu.ButtonLight(bClose, 1);
        UMenu.ButtonLight(bOk, 1);
        if(O_Cursor.globalClickedObject) O_Clicked(O_Cursor.globalClickedObject.name);
    }

    void O_Clicked(string name)
    {
        switch(name)
        {
            case bCloseName:
                O_M_Menu.U_M_Menu();
				UMenu.MenuOb(O_Menu.M_ResetGame, O_Menu.M_Options, "Down", 5);
                O_Cursor.globalClickedObject = null;
                break;
            case bOkName:
				// Reset comes before the main-menu refresh, so the refresh runs on the already
				// reset player state.
				Player.Reset();
                O_M_Menu.U_M_Menu();
				UMenu.MenuOb(O_Menu.M_ResetGame, O_Menu.M_Menu, "Down", 1);
                O_Cursor.globalClickedObject = null;
                break;
        }
    }

	void AllText()
	{
        Utilites.SetText(bCloseName, this.gameObject, "buttonNo", null);
        Utilites.SetText(bOkName, this.gameObject, "buttonYes", null);
		Utilites.SetText("textReset", this.gameObject, "textReset", null);
		Utilites.SetText("textResetGame", this.gameObject, "textResetGame", null);
	}

    void Start()
    {
        this.transform.localPosition = new Vector3(0, 0, 0);
        Utilites.SetAnimDiam(this.gameObject);
		AllText();
        bClose = UMenu.SetButton(this.gameObject, string.Empty, bCloseName);
        bOk = UMenu.SetButton(this.gameObject, string.Empty, bOkName);
    }
}
