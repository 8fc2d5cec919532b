/*
 * Drives the in-game pause menu: resume, return to the main menu, and two drag sliders for sound
 * and music volume. Start fills the labels, wires the buttons and stores the slider handles in
 * static fields, then U_M_GamePause places the handles from the current volumes. Each frame Update
 * marks another menu as open and lets a held mouse drag a handle and rewrite its volume. It then
 * turns Escape or a cursor click into a button name for O_Clicked and pauses audio once focus is
 * lost.
 */
using UnityEngine;
using System.Collections.Generic;


public class O_M_GamePause : MonoBehaviour {


public const string bCloseName = "bClose";
public const string bSoundVolumeName = "bSoundVolume";
public const string bMusicVolumeName = "bMusicVolume";
public const string bMainMenuName = "bMainMenu";
public const string bResolutionPrevName = "bResolutionPrev";
public const string bResolutionNextName = "bResolutionNext";
private float testSoundTime;
public GameObject bClose;

public GameObject bsoundVolume;
public GameObject bmusicVolume;
public GameObject bLoadLastSave;
public GameObject bMainMenu;

public static GameObject msoundVolume;
public static GameObject mmusicVolume;

string menuChildName = "M_GamePause/";
string clickedName;
	

	static Dictionary< string, int > buttonTypes;
	
	static Dictionary< string, int > sliderTypes;
	
	void Update()
	{
		O_Menu.otherMenu = true;
		UMenu.ButtonLight(bClose,1);

		UMenu.ButtonLight(bMainMenu,1);
		O_ClickedCrawler();


		// Escape wins over a pending cursor click and is treated as Resume; with neither, the
		// empty name matches no case in O_Clicked.
		if(Input.GetKeyDown(KeyCode.Escape))
		{			
			clickedName = bCloseName;
		}else
		if(O_Cursor.globalClickedObject)
		{
			clickedName = O_Cursor.globalClickedObject.name;

		}else { clickedName = "";}

		O_Clicked(clickedName);
		Focus();
	}
	
	void Focus()
	{
		
		// Nothing happens while O_Audio.focus is set. Otherwise, once more than 0.8 seconds have
		// passed since the time stored in O_M_Console.gamePause, audio is paused and the app stops
		// running in the background.
		if(O_Audio.focus)
		{
			
		}else
		if(Time.time-O_M_Console.gamePause > 0.8)
		{

			AudioListener.pause = true;
			Application.runInBackground = false;

		}		
	}

	void O_ClickedCrawler()
	{
		float xx,yy,zz;
		string crawler = "";
		GameObject globalBar = null;
		
		
		// A handle moves only while the left button is held, and the picked object's name chooses
		// which slider moves.
		if(Input.GetMouseButton(0)){globalBar = O_Cursor.globalPickedObject;}

		if(globalBar){crawler = globalBar.name;}
		
		switch(crawler)
		{
			case bSoundVolumeName:
				
				xx = O_Menu.cursor.transform.localPosition.x;
				yy = msoundVolume.transform.localPosition.y;
				zz = msoundVolume.transform.localPosition.z;
				xx = Utilites.FixValue(xx,-1,1);
				msoundVolume.transform.localPosition = new Vector3(xx,yy,zz);
				// The handle's x, after FixValue with limits -1 and 1, maps in reverse to volume.
				// x = -1 gives 1.003 before FixValue with limits 0 and 1, x = 0 gives 0.503, and x
				// = 1 gives 0.003.
				O_Menu.soundVolume = Utilites.FixValue(1.003f-(xx+1)*0.5f,0,1);
				
				
				TestSound();
			
			break;
			case bMusicVolumeName:
			
				xx = O_Menu.cursor.transform.localPosition.x;
				yy = mmusicVolume.transform.localPosition.y;
				zz = mmusicVolume.transform.localPosition.z;
				xx = Utilites.FixValue(xx,-1,1);
				mmusicVolume.transform.localPosition = new Vector3(xx,yy,zz);
				O_Menu.musicVolume = Utilites.FixValue(1.003f-(xx+1)*0.5f,0,1);

			break;
		}

	}
	

	void TestSound()
	{
		
		// Throttles the preview sound to at most one play per 0.2 seconds while the sound slider
		// is dragged.
		if(Time.time-testSoundTime > 0.2)
		{
			testSoundTime = Time.time;
			O_Audio.soundSource.PlayOneShot(O_Audio.menu_MC);

		}
	}
	
	public static void U_M_GamePause()
	{
		float xx,yy,zz;

		// Inverts the slider mapping: volume 0.503 gives x = 0, and volume 1 gives about -0.994.
		xx = (1.003f-O_Menu.soundVolume)/0.5f-1;
		yy = msoundVolume.transform.localPosition.y;
		zz = msoundVolume.transform.localPosition.z;
		xx = Utilites.FixValue(xx,-1,1);
		msoundVolume.transform.localPosition = new Vector3(xx,yy,zz);
		
		xx = (1.003f-O_Menu.musicVolume)/0.5f-1;
		yy = mmusicVolume.transform.localPosition.y;
		zz = mmusicVolume.transform.localPosition.z;
		xx = Utilites.FixValue(xx,-1,1);
		mmusicVolume.transform.localPosition = new Vector3(xx,yy,zz);
		
		
	}
	

	void O_Clicked(string name)
	{
		
		switch(name)
		{
			case bCloseName:
				UMenu.MenuOb(O_Menu.M_GamePause ,null,"Up",1);
				// Closing clears the pause menu with no successor menu and sends MenuLevel with
				// 100 to the menu object.
				O_Menu.menu.SendMessage( "MenuLevel",100 );
				O_Menu.otherMenu = false;
                O_Cursor.globalClickedObject = null;
				break;	
			
				case bMainMenuName:
				// Player state leaves gameplay and is saved before the screen changes and the
				// level is deleted.
				Player.GameplayToPlayer();
                Player.Save(O_Menu.currentPlayer);
				Create.ScreenChange();
				Delete.Level();
				O_Menu.menu.SendMessage( "MenuLevel",1 );
                O_Cursor.globalClickedObject = null;
				break;	
		}
			
	}
	
	void AllText()
	{
		
		Utilites.SetText("textPause",gameObject,"textPause",null);
		Utilites.SetText("textSoundVolume",gameObject,"textSoundVolume",null);
		Utilites.SetText("textMusicVolume",gameObject,"textMusicVolume",null);

		Utilites.SetText(bCloseName,gameObject,"buttonResume",null);
		Utilites.SetText(bMainMenuName,gameObject,"buttonMainMenu",null);
		Utilites.SetText("textLevel",gameObject,"textProgressLevel",null);
	}

    void Start () 
	{
		transform.localPosition = new Vector3(0,0,0);
        Utilites.SetAnimDiam(gameObject);

		AllText();
		bClose = UMenu.SetButton( gameObject, string.Empty, bCloseName);
		bsoundVolume = UMenu.SetButton( gameObject, menuChildName, bSoundVolumeName);
		bmusicVolume = UMenu.SetButton( gameObject, menuChildName, bMusicVolumeName);

		bMainMenu = UMenu.SetButton( gameObject, string.Empty, bMainMenuName);

		msoundVolume = gameObject.transform.Find(menuChildName+"mSoundVolume").gameObject;
		mmusicVolume = gameObject.transform.Find(menuChildName+"mMusicVolume").gameObject;
		
		U_M_GamePause();
	}


}
