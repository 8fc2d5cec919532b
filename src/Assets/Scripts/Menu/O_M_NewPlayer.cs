/*
 * Runs the new-player screen, where the player types a name that is shown with a blinking cursor.
 * Pressing Enter or clicking OK creates a player with that name, as long as it is not empty. It
 * then makes that player current, refreshes the main menu through O_M_Menu.U_M_Menu and moves back
 * to it. The static U_M_NewPlayer clears the name before the screen is reused.
 */
using UnityEngine;


public class O_M_NewPlayer : MonoBehaviour
{
	public const string bOkName = "bOk";
	public GameObject bOk;
	private string clickedName;
	public static string newName = string.Empty;
	public static GameObject playerNameM;
	public bool namePermit = true;
	private float timeName;
	public string textCursor;
	public bool cursNameC;
	
	void Update()
	{
		newName = Utilites.InputPlayerName(newName);
		// The text cursor switches between "|" and a space every 0.15 seconds to make it blink.
		if(Time.time-timeName>0.15)
		{
			timeName = Time.time;
			cursNameC = !cursNameC;
			if(cursNameC)
			{
				textCursor = "|";
			}
			else
			{
				textCursor = " ";
			}
		}
		// Either Enter key counts the same as clicking the OK button.
		if(Input.GetKeyDown(KeyCode.KeypadEnter)||Input.GetKeyDown(KeyCode.Return))
		{
			clickedName = bOkName;
		}
		else if(O_Cursor.globalClickedObject)
		{
			clickedName = O_Cursor.globalClickedObject.name;
		}
		else
		{
			clickedName = string.Empty;
		}
		namePermit = false;
		if(newName.Length>0)
		{
			namePermit = true;
		}
		// namePermit is worked out before the click is handled, so an empty name is refused in the
		// same frame.
		O_Clicked(clickedName);
		if(namePermit)
		{
			UMenu.ButtonLight(bOk,1);
		}
		else
		{
			UMenu.ButtonLight(bOk,-1);
		}
		Utilites.U_Text(playerNameM,newName+textCursor);
	}
	public static void U_M_NewPlayer()
	{
		newName = string.Empty;
		// This relies on Start having already set playerNameM.
		Utilites.U_Text(playerNameM,newName);
	}
	void O_Clicked(string clickedName)
	{
		switch(clickedName)
		{
		case bOkName:
			if(namePermit)
			{
				Player.CreateNew(1,newName);
				Player.SetCurrent();
				O_M_Menu.U_M_Menu();
				UMenu.MenuOb(O_Menu.M_NewPlayer,O_Menu.M_Menu,"Up",1);
			}
			else
			{
				O_Audio.soundSource.PlayOneShot(O_Audio.menu_No);
			}
			O_Cursor.globalClickedObject = null;
			break;
		}
	}
	private void AllText()
	{
		Utilites.SetText(bOkName,gameObject,"buttonOk",null);
		Utilites.SetText("textEnterName",gameObject,"textEnterName",null);
		Utilites.SetText("textUpTo9Characters",gameObject,"textUpTo9Characters",null);
	}
	private void Start()
	{
		transform.localPosition = new Vector3(0,0,0);
		Utilites.SetAnimDiam(gameObject);
		AllText();
		bOk = UMenu.SetButton(gameObject,string.Empty,bOkName);
		playerNameM = gameObject.transform.Find("playerName").gameObject;
		Utilites.U_Text(playerNameM,string.Empty);
		// This screen has its Back object removed by absolute path, so the only way out is to
		// confirm a name.
		Destroy(GameObject.Find("/_Menu/M_NewPlayer/M_NewPlayer/Back"));
	}
}
