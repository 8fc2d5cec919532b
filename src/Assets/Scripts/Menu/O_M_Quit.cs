/*
 * Runs a quit-confirmation panel. Each frame it highlights its two buttons and reacts to the
 * object the shared cursor reports as clicked. No slides back down to the main menu; Yes calls
 * O_Menu.Quit. Start centres the panel, sets its texts and resolves the button objects. Clearing
 * O_Cursor.globalClickedObject after handling stops the same click from firing again on the next
 * frame.
 */
using UnityEngine;

public class O_M_Quit : MonoBehaviour
{
	public const string bCloseName = "bClose";
	public const string bOkName = "bOk";
    string clickedName;
    public GameObject bClose;
    public GameObject bOk;

    void Update()
    {
        UMenu.ButtonLight(bClose, 1);
        UMenu.ButtonLight(bOk, 1);
        if(O_Cursor.globalClickedObject) O_Clicked(O_Cursor.globalClickedObject.name);
    }

    /// <summary>
    /// A name that matches neither constant falls through without a default case and leaves
    /// globalClickedObject set.
    /// </summary>
    void O_Clicked(string name)
    {
        switch(name)
        {
            case bCloseName:
				UMenu.MenuOb(O_Menu.M_Quit, O_Menu.M_Menu, "Down", 1);
                O_Cursor.globalClickedObject = null;
                break;
            case bOkName:
                O_Menu.Quit();
                O_Cursor.globalClickedObject = null;
                break;
        }
    }

	void AllText()
	{
        Utilites.SetText(bCloseName, this.gameObject, "buttonNo", null);
        Utilites.SetText(bOkName, this.gameObject, "buttonYes", null);
		Utilites.SetText("textTitle", this.gameObject, "textQuit", null);
        Utilites.SetText("textWantToQuit", this.gameObject, "textWantToQuit", null);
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
