/*
 * Runs the extras hub that links to the arcade, help, scores, achievements and rate-it screens,
 * plus a close button back to the main menu. Start fills the labels and wires the buttons, and
 * drops the more-games button and its border when O_Menu.moreGames is off. Update lights the
 * buttons and dispatches cursor clicks by object name. Each link first calls the target screen's
 * U_ refresh method, then hands both menus, a slide direction and a number to UMenu.MenuOb.
 */
using UnityEngine;
using System.Collections.Generic;	

public class O_M_Extras : MonoBehaviour {

public const string bCloseName = "bClose";
public const string bRulesName = "bRules";
public const string bAchievementsName = "bAchievements";
public const string bScoresName = "bScores";
public const string bMoreGamesName = "bMoreGames";
public const string bMiniGamesName = "bMiniGames";
public GameObject bClose;
public GameObject bAchievements;
public GameObject bMoreGames;
public GameObject bRules;
public GameObject bMiniGames;
public GameObject bScores;

string menuChildName = "M_Extras/";
string clickedName;	

	static Dictionary< string, int > buttonTypes;
	
	void Update()
	{
		UMenu.ButtonLight(bClose,1);
		UMenu.ButtonLight(bMiniGames,1);
		UMenu.ButtonLight(bRules,1);
		UMenu.ButtonLight(bAchievements,1);	
		UMenu.ButtonLight(bScores,1);		
		// Guarded because Start destroys bMoreGames when O_Menu.moreGames is false.
		if( O_Menu.moreGames){UMenu.ButtonLight(bMoreGames,1);}

		if( O_Cursor.globalClickedObject ) { O_Clicked(O_Cursor.globalClickedObject.name); }
		if( O_Menu.cheats){O_Cheats();}
	}
	
	void O_Clicked(string name)
	{
		
		switch(name)
		{
			case bCloseName:
				O_M_Menu.U_M_Menu();
				UMenu.MenuOb(O_Menu.M_Extras,O_Menu.M_Menu,"Left",1);
                // Clearing the shared clicked object stops Update from handling the same click
                // again on the next frame.
                O_Cursor.globalClickedObject = null;
				break;	
			
			case bMiniGamesName:	
				// Player state is moved into gameplay before the arcade menu is refreshed and
				// shown.
				Player.PlayerToGameplay();
				O_M_Arcade.U_M_Arcade();
				UMenu.MenuOb(O_Menu.M_Extras,O_Menu.M_Arcade,"Left",14);
                O_Cursor.globalClickedObject = null;
				break;	

				case bRulesName:	
				// Set before refreshing the help menu and sliding to it.
				O_Menu.findMenuObClonesVar = true;
				O_M_Help.U_M_Help();
				UMenu.MenuOb(O_Menu.M_Extras,O_Menu.M_Help,"Up",7);
                O_Cursor.globalClickedObject = null;
				break;	
				
				case bScoresName:	
				O_M_Scores.U_M_Scores();
				UMenu.MenuOb(O_Menu.M_Extras,O_Menu.M_Scores,"Right",6);
                O_Cursor.globalClickedObject = null;
				break;	
				
				case bAchievementsName:	
				O_M_Achievements.U_M_Achievements();
				UMenu.MenuOb(O_Menu.M_Extras,O_Menu.M_Achievements,"Left",11);
                O_Cursor.globalClickedObject = null;
				break;
				
				case bMoreGamesName:
				// The more-games button leads to the M_RateItNow menu, with no refresh call first.
				UMenu.MenuOb(O_Menu.M_Extras,O_Menu.M_RateItNow,"Right",18);
                O_Cursor.globalClickedObject = null;
				break;				
				
		}
			
	}

	void O_Cheats()
	{

	}
	
	public static void U_M_Extras()
	{
		// Refreshing the extras menu only forwards to O_M_Achievements.SendRetrievedAchievements.
		O_M_Achievements.SendRetrievedAchievements();
	}
	
	void AllText()
	{
		Utilites.SetText(bCloseName,gameObject,"buttonDone",null);
		Utilites.SetText("textTitle",gameObject,"textExtras",null);
		Utilites.SetText(bMiniGamesName,gameObject,"buttonArcade",null);
		Utilites.SetText(bScoresName,gameObject,"buttonScores",null);
		Utilites.SetText(bAchievementsName,gameObject,"buttonExtAchiev",null);
		Utilites.SetText(bRulesName,gameObject,"buttonHelp",null);

	}

    void Start () 
	{
		transform.localPosition = new Vector3(0,0,0);
        Utilites.SetAnimDiam(gameObject);

		AllText();

		bClose = UMenu.SetButton( gameObject, string.Empty, bCloseName);
		bRules = UMenu.SetButton( gameObject, string.Empty, bRulesName);
		bAchievements = UMenu.SetButton( gameObject, string.Empty, bAchievementsName);
		bMoreGames = UMenu.SetButton( gameObject, string.Empty, bMoreGamesName);
		bMiniGames = UMenu.SetButton( gameObject, string.Empty, bMiniGamesName);		
		bScores = UMenu.SetButton( gameObject, string.Empty, bScoresName);		
		
		// Find uses the M_Extras/ prefix for the border, while the buttons are set up with an
		// empty prefix.
		if(!O_Menu.moreGames){ Destroy(bMoreGames); Destroy(gameObject.transform.Find(menuChildName+"borderMoreGames").gameObject); }
		
		
	}


}
