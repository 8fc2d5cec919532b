/*
 * Drives the game's screen flow from one static value, menuLevel, which is set through MenuLevel
 * messages or directly by other code. Awake loads paths, read-only settings, the saved config and
 * texts, and picks the first screen. Start then looks up every panel under /_Menu and leaves only
 * the main menu active. Each frame, Update keeps the fullscreen flag in step and calls
 * HideShowMenuOb. That method picks the gameplay music mode, hides all panels once per new level,
 * shows the panel for that level and sends Escape to it as a close click. Quit saves config,
 * player and scores before the application exits.
 */
using UnityEngine;
using System;
using System.Collections;
using System.IO;

public class O_Menu : MonoBehaviour {

	/// <summary>
	/// Checked in Awake, where only value 5 creates a default profile; SetPlatform replaces the
	/// initial 1 with 2 before that check.
	/// </summary>
	public static int ourPlatform = 1;
	public static int ourPlatformD = 1;
	public static class Platform { public const int iOS = 3, Android = 4, Droid = 6; }	// other builds' ourPlatform

	public static GameObject Camera2d;
	public static GameObject plane;
	
	public static GameObject menu,cursor,gameplay;
	public static GameObject M_BG,M_BG_Border;
	public static GameObject M_Menu,M_Options,M_Profiles,M_ProfDelete,M_ProfNew,M_Achievements,M_Scores,M_Help,M_NewPlayer,M_Console,
							 M_GamePause,M_Quit,M_Adventure,M_Arcade,M_LevelResult,M_Relax,M_LevelComplete,
							 M_Difficulty,M_TimeIsUpTable,M_TimeIsUp,M_Congratulations,M_CongratulationsTable,
							 M_Extras,M_BuyNow,M_BuyNowELVINEX,M_RateItNow,M_Credits,M_ResetGame,M_YouLoseTable,M_YouLose;
	public static GameObject menuClone;
	GameObject menuMain;
	GameObject menuOptions;
	
	/// <summary>
	/// menuLevel is the requested screen, menuLevel2 is the screen whose show step last ran, and
	/// menuLevelOLD is the screen for which the hide-all pass last ran. Values up to 21 are menu
	/// panels and values above 80 are gameplay states, with 100 the running level; MenuLevel maps
	/// 101 to 1.
	/// </summary>
	public static int menuLevel,menuLevel2,menuLevelOLD;
	
	public static bool cheats = false;
	public static bool cheatsPermit = false;
	public static bool payWallDisable = false;
	
	
	/// <summary>
	/// Reset to false at the start of each HideShowMenuOb call and set to true only while the
	/// current level is one of the in-game overlays that mark it.
	/// </summary>
	public static bool otherMenu;
	public static bool focus;
	public static bool tipsHave;
	/// <summary>
	/// While true, HideShowMenuOb skips its whole switch; case 7 sets it and O_MenuObClones clears
	/// it when a clone reaches the centre.
	/// </summary>
	public static bool findMenuObClonesVar = false;
	public static bool findMenuObClones2Var = false;
	public static bool moreGames;
	public static GameObject pivot;
	
	/// <summary>
	/// Key/value store written to and read from Config.plist by S_Config and L_Config.
	/// </summary>
	public static Hashtable configHash = new Hashtable();
	public static float soundVolume = 0.75f;
	public static float musicVolume = 0.75f;
	public static bool customCursor = true;
	public static bool customCursorOLD = false;
	public static bool fullScreen = true;
	public static bool showTips = true;
	
	public static bool resolutionValue = false;
	public static int resolutionIndex = 0;
	
	bool showBFGbanner;
	
	public static bool usePlayUrl;
	
	public static string pathConfig;
	public static string pathApplicationData;
	/// <summary>
	/// Five slots, but this class reads and writes only indices 1 to 4, one per profile.
	/// </summary>
	public static string[] playerName = new string[] {"","","","",""};
	public static string version;
	public static string language;
	public static string moreGames01;
	public static int currentPlayer;
	public static string monoKok;
	public static string monoUok;
	
	/// <summary>
	/// Must run before L_Setting and L_Config, which build their file paths from these fields; the
	/// config folder is created so S_Config can write into it on first launch.
	/// </summary>
	public static void SetPathes(){
		pathApplicationData = PathUtils.GetAppPath ();
	
		pathConfig = PathUtils.GetPathConfig();
		if(!System.IO.Directory.Exists(pathConfig))System.IO.Directory.CreateDirectory(pathConfig); 
		
	}

	/// <summary>
	/// The cheats flag set here does not last: L_Setting, called right after this in Awake, sets
	/// cheats to false again.
	/// </summary>
	public static void SetPlatform(){
		ourPlatform = 2;
		cheats = true;
	}
	
	public static void SetUI(){

		monoKok = "YOUR_REGISTRATION_KEY";
		monoUok = "http://www.regnow.com/softsell/nph-softsell.cgi?item=YOUR_ITEM_ID";
		
	}
	
	/// <summary>
	/// The fullscreen check lets a toggle made outside the game's own options update the stored
	/// flag and rerun the resolution change.
	/// </summary>
	void Update () {

		if(fullScreen!=Screen.fullScreen){
			fullScreen=Screen.fullScreen;
			StartCoroutine(Scr.ChangeRes(fullScreen));
		}
		
		HideShowMenuOb(menuLevel);
		
		if (cheats) O_Cheats();
	}

	/// <summary>
	/// Called from Update only when cheats is true; a Left Control press plays the coin sound and
	/// calls Create.ScreenChange.
	/// </summary>
	public static void O_Cheats(){
		//cheats
		if (Input.GetKeyDown(KeyCode.LeftControl)){	
			O_Audio.soundSource.PlayOneShot(O_Audio.FX_Coin);
			Create.ScreenChange();
		}		
	}
	
	/// <summary>
	/// The parameter hides the static menuLevel, but Update passes that same value; the method
	/// still writes the statics menuLevel2 and menuLevelOLD.
	/// </summary>
	void HideShowMenuOb(int menuLevel){
		otherMenu = false;
		GameObject neededObject = null;
		
		// Alt+F4 goes through Quit so config, player and scores are saved before exit.
		if (Input.GetKey(KeyCode.LeftAlt) && Input.GetKeyDown(KeyCode.F4)){
			Quit();
		}
		
		
		// Music mode is 0 in menus and 1 in gameplay. It is -1 for 6 seconds after a
		// level-complete, lose or time-up screen was created, and 2 for 14 seconds after the
		// congratulations screen. Example: on level 94 with O_M_LevelComplete.timeCr 10.0 and
		// Time.time 13.5, 3.5 < 6 gives -1; at 16.5 it is back to 1.
		if (menuLevel > 80){
			O_Audio.gameplayMusicEnable = 1;
			
			if(menuLevel==94 || menuLevel==92)if(Time.time - O_M_LevelComplete.timeCr < 6.0F)O_Audio.gameplayMusicEnable = -1;
			if(menuLevel==86 || menuLevel==87)if(Time.time - O_M_YouLose.timeCr < 6.0F)O_Audio.gameplayMusicEnable = -1;
			if(menuLevel==96 || menuLevel==97)if(Time.time - O_M_TimeIsUp.timeCr < 6.0F)O_Audio.gameplayMusicEnable = -1;
			if(menuLevel==98 || menuLevel==99)if(Time.time - O_M_Congratulations.timeCr < 14.0F)O_Audio.gameplayMusicEnable = 2;
			
		}else{ 	
			O_Audio.gameplayMusicEnable = 0;
		}
		// The intro overrides every case above.
		if(O_M_Intro.introHave)O_Audio.gameplayMusicEnable = -1;
		
		// The hide-all pass runs once per new level. menuLevelOLD covers levels whose switch
		// branch does not set menuLevel2 (88 to 90, or any level while findMenuObClonesVar is
		// true); without it every panel would be hidden again each frame. Example: going from 1 to
		// 5, menuLevelOLD becomes 5 and all panels hide, then case 5 shows M_Options and sets
		// menuLevel2 to 5.
		if (menuLevel != menuLevel2 && menuLevel != menuLevelOLD){
			menuLevelOLD=menuLevel;
			
			Utilites.HideEntity(M_Menu);
			Utilites.HideEntity(M_Options);
			Utilites.HideEntity(M_Profiles);
			Utilites.HideEntity(M_ProfDelete);
			Utilites.HideEntity(M_ProfNew);
			Utilites.HideEntity(M_Scores);
			Utilites.HideEntity(M_Help);
			Utilites.HideEntity(M_Quit);
			
			Utilites.HideEntity(M_Adventure);
			Utilites.HideEntity(M_Arcade);
			Utilites.HideEntity(M_GamePause);
			
			Utilites.HideEntity(M_NewPlayer);
			Utilites.HideEntity(M_LevelResult);
			Utilites.HideEntity(M_CongratulationsTable);
			Utilites.HideEntity(M_TimeIsUpTable);

			Utilites.HideEntity(M_YouLoseTable);
			Utilites.HideEntity(M_Relax);
			Utilites.HideEntity(M_Difficulty);
			Utilites.HideEntity(M_Extras);
			
			Utilites.HideEntity(M_BuyNow);
			Utilites.HideEntity(M_BuyNowELVINEX);
			Utilites.HideEntity(M_RateItNow);
			Utilites.HideEntity(M_Achievements);
				
			Utilites.HideEntity(M_Credits);
			Utilites.HideEntity(M_ResetGame);

			// Result backdrops stay visible when moving between the paired levels that use them:
			// 86/87, 92/94 (plus 81), 96/97 and 98/99.
			if(menuLevel!=86 && menuLevel!=87)Utilites.HideEntity(M_YouLose);
			if(menuLevel!=94 && menuLevel!=92 && menuLevel!=81)Utilites.HideEntity(M_LevelComplete);		
			if(menuLevel!=96 && menuLevel!=97)Utilites.HideEntity(M_TimeIsUp);		
			if(menuLevel!=98 && menuLevel!=99)Utilites.HideEntity(M_Congratulations);
			
			// Gameplay levels reactivate the whole gameplay tree and hide the menu border; menu
			// levels hide the console and the gameplay tree and show the border.
			if (menuLevel > 80){
				gameplay.SetActiveRecursively(true);
				Utilites.HideEntity(M_BG_Border);

				Utilites.D_Particles();
			}else{
				Utilites.HideEntity(M_Console);
				Utilites.HideEntity(gameplay);
				Utilites.ShowEntity(M_BG_Border);
			}

			// The editor object is switched off on every level change, including entries into
			// gameplay.
			O_Gameplay.editor.SetActiveRecursively(false);
		}
		
		// Each case shows its panel only on the frame menuLevel first differs from menuLevel2,
		// then records neededObject on every frame so Escape can reach it. Cases 87, 91, 94, 97,
		// 99 and 100, and 88 to 90, leave it null, so Escape does nothing there.
		if (!findMenuObClonesVar){
			switch (menuLevel){
				case 88:
					break;
				case 89:
					break;
				case 90:
					break;
						
				case 1:
					if (menuLevel != menuLevel2){
						menuLevel2=1; 
						O_M_Menu.U_M_Menu();
						Utilites.ShowMenu(M_Menu);
						O_M_Menu.U_M_Menu();
					}
					neededObject=M_Menu;
					break;
				
				case 2:
					if (menuLevel != menuLevel2){
						menuLevel2=2; 
						Utilites.ShowMenu(M_Profiles);
					}
					neededObject=M_Profiles;
					break;
					
				case 3:
					if (menuLevel != menuLevel2){
						menuLevel2=3; 
						Utilites.ShowMenu(M_ProfDelete);
					}
					neededObject=M_ProfDelete;
					break;
					
				case 4:
					if (menuLevel != menuLevel2){
						menuLevel2=4; 
						Utilites.ShowMenu(M_ProfNew);
					}
					neededObject=M_ProfNew;
					break;

				case 5:
					if (menuLevel != menuLevel2){
						menuLevel2=5; 
						Utilites.ShowMenu(M_Options);
					}
					neededObject=M_Options;
					break;

				case 6:
					if (menuLevel != menuLevel2){
						menuLevel2=6; 
						Utilites.ShowMenu(M_Scores);
					}
					neededObject=M_Scores;
					break;
				
				case 7:
					if (menuLevel != menuLevel2){
						menuLevel2=7; 
						Utilites.ShowMenu(M_Help);
						// Unlike the other panels, Help suspends this whole switch until the clone
						// animation in O_MenuObClones clears findMenuObClonesVar.
						findMenuObClonesVar=true;
						O_M_Help.U_M_Help();
					}
					neededObject=M_Help;
					break;
				
				case 8:
					if (menuLevel != menuLevel2){
						menuLevel2=8; 
						Utilites.ShowMenu(M_NewPlayer);
					}
					neededObject=M_NewPlayer;
					break;
				case 9:
					if (menuLevel != menuLevel2){
						menuLevel2=9; 
						Utilites.ShowMenu(M_Difficulty);
					}
					neededObject=M_Difficulty;
					break;
				case 10:
					if (menuLevel != menuLevel2){
						menuLevel2=10; 
						Utilites.ShowMenu(M_Quit);
					}
					neededObject=M_Quit;
					break;
				case 11:
					if (menuLevel != menuLevel2){
						menuLevel2=11; 
						Utilites.ShowMenu(M_Achievements);
					}
					neededObject=M_Achievements;
					break;	
				case 12:
					if (menuLevel != menuLevel2){
						menuLevel2=12; 
						Utilites.ShowMenu(M_Adventure);
					}
					neededObject=M_Adventure;
					break;	
				case 14:
					if (menuLevel != menuLevel2){
						menuLevel2=14; 
						Utilites.ShowMenu(M_Arcade);
						O_M_Arcade.U_M_Arcade();
					}
					neededObject=M_Arcade;
					break;	
				case 16:
					if (menuLevel != menuLevel2){
						menuLevel2=16; 
						Utilites.ShowMenu(M_Extras);
					}
					neededObject=M_Extras;
					break;	
				case 17:
					if (menuLevel != menuLevel2){
						menuLevel2=17; 
						Utilites.ShowMenu(M_BuyNow);
					}
					neededObject=M_BuyNow;
					break;	
				case 18:
					if (menuLevel != menuLevel2){
						menuLevel2=18; 
						Utilites.ShowMenu(M_RateItNow);
					}
					neededObject=M_RateItNow;
					break;
					
				case 19:
					if (menuLevel != menuLevel2){
						menuLevel2=19; 
						Utilites.ShowMenu(M_BuyNowELVINEX);
					}
					neededObject=M_BuyNowELVINEX;
					break;
					
				case 20:
					if (menuLevel != menuLevel2){
						menuLevel2=20; 
						Utilites.ShowMenu(M_ResetGame);
					}
					neededObject=M_ResetGame;
					break;		
				case 21:
					if (menuLevel != menuLevel2){
						menuLevel2=21; 
						Utilites.ShowMenu(M_Credits);
					}
					neededObject=M_Credits;
					break;	
	
				// Shows the lose backdrop and its table together; level 87 later redraws the
				// backdrop through U_M_YouLose with no Escape target.
				case 86:
					otherMenu = true;
					if (menuLevel != menuLevel2){
						menuLevel2=86; 
						Utilites.HideEntity(M_Console);
						Utilites.ShowEntity(M_YouLose);
						Utilites.ShowMenu(M_YouLoseTable);
					}
					neededObject=M_YouLoseTable;
					break;

				case 87:
					if (menuLevel != menuLevel2){
						O_M_YouLose.U_M_YouLose();
						menuLevel2=87; 
						Utilites.ShowMenu(M_YouLose);
					}

					break;
				case 91:
					otherMenu = true;
					if (menuLevel != menuLevel2){
						menuLevel2=91; 
						Utilites.HideEntity(M_Console);
						Utilites.ShowMenu(M_GamePause);
					}
					break;		
				case 92:
					// Set on every frame spent on this level, not only on entry; case 94 does the
					// same.
					O_Gameplay.shortMessages = true;
					otherMenu = true;
					if (menuLevel != menuLevel2){
						menuLevel2=92; 
						Utilites.HideEntity(M_Console);
						Utilites.ShowMenu(M_LevelResult);
						Utilites.ShowEntity(M_LevelComplete);
					}
					neededObject=M_LevelResult;
					break;		
				case 93:
					otherMenu = true;
					if (menuLevel != menuLevel2){
						menuLevel2=93; 
						Utilites.HideEntity(M_Console);
						Utilites.ShowMenu(M_Relax);
					}
					neededObject=M_Relax;
					break;	
				case 94:
					O_Gameplay.shortMessages = true;
					if (menuLevel != menuLevel2){
						O_M_LevelComplete.U_M_LevelCompleted();
						menuLevel2=94; 
						Utilites.ShowMenu(M_LevelComplete);
					}
					break;
				case 95:	
					otherMenu = true;
					if (menuLevel != menuLevel2){
						menuLevel2=95; 
						Utilites.HideEntity(M_Console);
						O_M_Help.U_M_Help();
						Utilites.ShowMenu(M_Help);
						neededObject=M_Help;
					}
					break;
				case 96:	
					otherMenu = true;
					if (menuLevel != menuLevel2){
						menuLevel2=96; 
						Utilites.HideEntity(M_Console);
						Utilites.ShowEntity(M_TimeIsUp);
						Utilites.ShowMenu(M_TimeIsUpTable);
					}
					neededObject=M_TimeIsUpTable;
					break;		
				case 97:
					if (menuLevel != menuLevel2){
						O_M_TimeIsUp.U_M_TimeIsUp();
						menuLevel2=97; 
						Utilites.ShowMenu(M_TimeIsUp);
					}
					break;	
				case 98:	
					otherMenu = true;
					if (menuLevel != menuLevel2){
						menuLevel2=98; 
						Utilites.HideEntity(M_Console);
						Utilites.ShowEntity(M_Congratulations);
						Utilites.ShowMenu(M_CongratulationsTable);
					}
					neededObject=M_CongratulationsTable;
					break;
				case 99:
					otherMenu = true;
					if (menuLevel != menuLevel2){
						O_M_Congratulations.U_M_Congratulations();
						menuLevel2=99; 
						Utilites.ShowMenu(M_Congratulations);
					}
					break;	
				case 100:
					// The level is built only when arriving from a menu (menuLevel2 below 80).
					// Example: from Adventure (12) Create.Level runs; from pause (91) it does not,
					// so the running level resumes.
					if (menuLevel != menuLevel2 && menuLevel2 < 80){
						O_M_Console.globalAlpha = 1.0F;
						Create.Level();
					}
					menuLevel2=100; 
					// Reshows the console whenever it is inactive, for example after an overlay
					// level hid it, and refreshes it through U_M_Console.
					if (!M_Console.active) {
						Utilites.ShowEntity(M_Console);
						O_M_Console.U_M_Console();
					}	
					break;
			}
		}

		//ESC
		if (Input.GetKeyDown(KeyCode.Escape)) {
			// Escape stamps Button.timeCrMenuOb and sends O_Clicked with "bClose" to the panel
			// recorded for this frame.
			Button.timeCrMenuOb = Time.time;
			if (neededObject != null) {
				neededObject.SendMessage("O_Clicked", "bClose");
			}
		}
		
		
		
	}
	
	/// <summary>
	/// OnApplicationQuit cancels the first quit request and runs Quit instead; Quit sets this flag
	/// first, so its own Application.Quit call passes through the next time.
	/// </summary>
	static bool quitting;
	void OnApplicationQuit() {
		if (quitting) return;
		Application.CancelQuit();
		Quit();
	}
	
	/// <summary>
	/// All saving happens before Application.Quit: native end call, then S_Config (which also
	/// stores the current player's gameplay), then scores.
	/// </summary>
	public static void Quit(){
		quitting = true;
		CallNativeCode.FA_EndGame();
		S_Config();
		O_M_Scores.S_Scores();		

		// Writes Unity's standalone screen-manager keys so the next launch starts windowed at
		// 640x480.
		PlayerPrefs.SetInt("Screenmanager Is Fullscreen mode",false?1:0);
		PlayerPrefs.SetInt("Screenmanager Resolution Height",480);
		PlayerPrefs.SetInt("Screenmanager Resolution Width",640);
		
		// When Settings.plist enabled UsePlayUrl, opens play.url from the application folder
		// before exiting.
		if(usePlayUrl){
			Application.OpenURL(PathUtils.GetAppPath()+"/play.url");
		}		
		
		Application.Quit();
		
	}	
	
	/// <summary>
	/// Receiver for SendMessage("MenuLevel", n); it only stores the value, and HideShowMenuOb
	/// reacts on the next Update. 101 is turned into 1 and also shows the cursor.
	/// </summary>
	void MenuLevel(int mL){
		menuLevel=mL;
		if (menuLevel==101){
			menuLevel=1;
			Utilites.ShowEntity(cursor);
		}
	}
	
	/// <summary>
	/// Runs after Awake has chosen menuLevel, so the panels found here are ready before the first
	/// Update shows one.
	/// </summary>
	void Start(){
		
		pivot = new GameObject("pivot");
		
		useGUILayout = false;
		showBFGbanner = false;

		System.GC.Collect();
		
		Camera2d = transform.Find("Camera2d").gameObject;
		// On iPhone the 2D camera is offset by -0.005 on x and y; elsewhere it sits at the origin,
		// 10 units out on z in both cases.
		if(Application.platform == RuntimePlatform.IPhonePlayer)
			Camera2d.transform.localPosition = new Vector3(-0.005F,-0.005F, 10);
		else
			Camera2d.transform.localPosition =  new Vector3(0,0, 10);
		
		Player.SetCurrent();
				
		menu = gameObject;
		M_BG = GameObject.Find("/_Menu/M_BG");
		M_BG_Border = M_BG.transform.Find("M_Ramka/borderBG").gameObject;

		// Only the main menu starts active. GameObject.Find sees only active objects, so each
		// panel must exist and be active under /_Menu when it is looked up, and is deactivated
		// right after.
		M_Menu = SetMenuTable("M_Menu",true);
		M_Options = SetMenuTable("M_Options",false);
		M_Profiles = SetMenuTable("M_Profiles",false);
		M_ProfDelete = SetMenuTable("M_ProfDelete",false);
		M_ProfNew = SetMenuTable("M_ProfNew",false);
		M_Scores = SetMenuTable("M_Scores",false);
		M_Help = SetMenuTable("M_Help",false);
		M_NewPlayer = SetMenuTable("M_NewPlayer",false);
		M_Console = SetMenuTable("M_Console",false);
		M_GamePause = SetMenuTable("M_GamePause",false);
		M_Quit = SetMenuTable("M_Quit",false);
		M_Adventure = SetMenuTable("M_Adventure",false);
		M_Arcade = SetMenuTable("M_Arcade",false);
		M_Relax = SetMenuTable("M_Relax",false);
		M_LevelResult = SetMenuTable("M_LevelResult",false);
		M_LevelComplete = SetMenuTable("M_LevelComplete",false);
		M_Difficulty = SetMenuTable("M_Difficulty",false);
		M_TimeIsUpTable = SetMenuTable("M_TimeIsUpTable",false);
		M_TimeIsUp = SetMenuTable("M_TimeIsUp",false);
		M_Congratulations = SetMenuTable("M_Congratulations",false);
		M_CongratulationsTable = SetMenuTable("M_CongratulationsTable",false);
		M_Extras = SetMenuTable("M_Extras",false);
		M_BuyNow = SetMenuTable("M_BuyNow",false);
		M_BuyNowELVINEX = SetMenuTable("M_BuyNowELVINEX",false);
		M_RateItNow = SetMenuTable("M_RateItNow",false);
		M_Achievements = SetMenuTable("M_Achievements",false);
		M_Credits = SetMenuTable("M_Credits",false);
		M_ResetGame = SetMenuTable("M_ResetGame",false);
		M_YouLoseTable = SetMenuTable("M_YouLoseTable",false);
		M_YouLose = SetMenuTable("M_YouLose",false);
		
		
		cursor = GameObject.Find("/_Menu/Cursor");
		// Transform.Find still reaches children of the now inactive console, which is how the
		// piece object is found here.
		plane = M_Console.transform.Find("M_Console/piece").gameObject;
		gameplay = GameObject.Find("/_Gameplay");
		// Gameplay stays inactive until HideShowMenuOb sees a level above 80.
		gameplay.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// The bool is the active state passed to SetActiveRecursively, so true leaves the panel shown
	/// despite the parameter name.
	/// </summary>
	GameObject SetMenuTable(string name,bool hide){
		GameObject gO =  GameObject.Find("/_Menu/"+name);
		gO.SetActiveRecursively(hide);
		return gO;
	}
	
	/// <summary>
	/// Paths come first because the loaders build file paths from them, and L_Config must precede
	/// AnyPlayerHome because the profile names come from the config.
	/// </summary>
	void Awake(){
		
		SetPathes();
		SetPlatform();
		L_Setting();
		L_Config();
		
		SetUI();
		
		text.Load();
		
		// With no profile names, the start screen depends on ourPlatform. Value 5 creates profile
		// 1 named Player and opens the main menu. Any other value, such as 2 after SetPlatform,
		// opens the new-player screen, level 8.
		if(!AnyPlayerHome()){

			switch (ourPlatform) {
				case 5:
					currentPlayer=1;
					playerName[currentPlayer] = "Player";
					Player.CreateNew(1,"Player");
					Player.SetCurrent();
					menuLevel = 1;
					
					break;
				default:
					menuLevel = 8;
					break;
			}
			
		}else{
			menuLevel = 1;	
		}
		
	}
	
	/// <summary>
	/// Checks only slots 1 to 4; true when at least one of them is not string.Empty.
	/// </summary>
	public static bool AnyPlayerHome () {
		bool anyPlayers;
		if(
			playerName[1] == string.Empty &&
			playerName[2] == string.Empty &&
			playerName[3] == string.Empty &&
			playerName[4] == string.Empty){
				anyPlayers = false;
			}else{
				anyPlayers = true;
			}
		
		return anyPlayers;
	}
	
	/// <summary>
	/// Copies names, volumes, flags, the current player number and resolution settings into
	/// configHash and writes it to Config.plist. It then copies gameplay into the current player
	/// and saves that profile. Called from Quit, and by L_Config when no config file exists yet.
	/// </summary>
	public static void S_Config(){
		Utilites.HashSet(configHash,"Player_1",playerName[1]);
		Utilites.HashSet(configHash,"Player_2",playerName[2]);
		Utilites.HashSet(configHash,"Player_3",playerName[3]);
		Utilites.HashSet(configHash,"Player_4",playerName[4]);
		
		Utilites.HashSet(configHash,"SoundVolume", soundVolume);
		Utilites.HashSet(configHash,"MusicVolume", musicVolume);
		
		Utilites.HashSet(configHash,"FullScreen", fullScreen);
		Utilites.HashSet(configHash,"CustomCursor", customCursor);
		Utilites.HashSet(configHash,"ShowTips", showTips);
		
		Utilites.HashSet(configHash,"CurrentPlayerNumber", currentPlayer);
		Utilites.HashSet(configHash,"ResolutionValue", resolutionValue);
		Utilites.HashSet(configHash,"ResolutionIndex", resolutionIndex);
		
		string path=pathConfig +"/Config.plist";
		PListSerializer.SavePlistToFile(path, configHash);
		
		Player.GameplayToPlayer();
		Player.Save(currentPlayer);

	}

	/// <summary>
	/// Reads back most keys S_Config writes. The fullscreen flag comes from O_M_Loading instead of
	/// the file, and ResolutionIndex is not read. Each unboxing cast throws if its key is missing
	/// or holds another type. With no file, the current defaults are written to create one.
	/// </summary>
	public static void L_Config(){
		string path=pathConfig +"/Config.plist";
		if(File.Exists(path)){

			PListSerializer.LoadPlistFromFile(path, configHash);
			
			playerName[1] = (string)configHash["Player_1"];
			playerName[2] = (string)configHash["Player_2"];
			playerName[3] = (string)configHash["Player_3"];
			playerName[4] = (string)configHash["Player_4"];
			
			currentPlayer = (int)configHash["CurrentPlayerNumber"];
			soundVolume = (float)configHash["SoundVolume"];
			musicVolume = (float)configHash["MusicVolume"];
			fullScreen = O_M_Loading.fullScreen;
			customCursor = (bool)configHash["CustomCursor"];
			
			showTips = (bool)configHash["ShowTips"];
			resolutionValue = (bool)configHash["ResolutionValue"];
		
			Player.Load(currentPlayer);
		}else{
			
			S_Config();

			
		}
	}	
	
	/// <summary>
	/// Loads settings shipped in the application folder's Load directory; without the file only the
	/// language is set, to EN. Whatever path is taken, cheats and payWallDisable end up false.
	/// </summary>
	void L_Setting(){
		string path=pathApplicationData+"/Load/Settings.plist";
		
		Hashtable settings = new Hashtable();

		if(File.Exists(path)){


			PListSerializer.LoadPlistFromFile(path, settings);
			
			language = (string)settings["Language"];
			moreGames = (bool)settings["MoreGames"];
			moreGames01 = (string)settings["MoreGames01"];
			version = (string)settings["BuildVersion"];

			// The BuildVersion read just above serves only as the fallback inside L_Version.
			version = L_Version();
			usePlayUrl = (bool)settings["UsePlayUrl"];

		}else{
			language = "EN";
		}
		
		
		cheats = false;
		payWallDisable = false;
		
		if(cheatsPermit){
			cheats = false;
			payWallDisable = false;
		}

		cheats = false;
	}

	/// <summary>
	/// Prefers the native build version and falls back to the plist value when that is empty; a
	/// version starting with 0 sets cheatsPermit. Example: "0.9.3" gives true, "1.2" gives false.
	/// </summary>
	string L_Version(){
		string Version;
		if(CallNativeCode.GetBuildVersion() != string.Empty){
			Version = CallNativeCode.GetBuildVersion();
		}else{
			Version = version;
		}
		
		cheatsPermit = false;

		if(Version.Substring(0, 1)=="0"){
			cheatsPermit = true;
		}		
		return Version;		
	}

}
