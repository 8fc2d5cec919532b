/*
 * Drives the main menu screen. Start looks up the menu's buttons and decorations under this
 * object, removes the ones the current O_Menu.ourPlatform value does not use, and stores several
 * of them in static fields. Other screens then refresh the rate and buy controls through the
 * static U_M_Menu. Each frame, Update lights the buttons kept for the platform, reacts to the
 * object the shared cursor reports as clicked, and may spawn a decorative flash. Most menu changes
 * go through UMenu.MenuOb from O_Menu.M_Menu, usually after calling the target screen's static
 * refresh method.
 */
using UnityEngine;


public class O_M_Menu : MonoBehaviour
{
	public const string bOptionsName = "bOptions";
	public const string bAdventureName = "bAdventure";
	public const string bQuitName = "bQuit";
	public const string bScoresName = "bScores";
	public const string bProfilesName = "bProfiles";
	public const string bExtrasName = "bExtras";
	public const string bFreeGamesName = "bFreeGames";
	public const string bElvinexGamesName = "bElvinexGames";
	public const string bRateItNowName = "bRateItNow";
	public const string bBuyNowName = "bBuyNow";
	public const string biSplashName = "biSplash";
	private string menuChildName = "M_Menu/";
	private GameObject bAdventure;
	private GameObject bScores;
	private GameObject bFreeGames;
	private GameObject bOptions;
	private GameObject bQuit;
	private GameObject bProfiles;
	private GameObject bExtras;
	private GameObject bHelp;
	private GameObject borderQuit;
	private GameObject borderPlayer;
	private GameObject bElvinexGamesLight;
	private GameObject bElvinexGames;
	/// <summary>
	/// These objects are static so that U_M_Menu, which has no instance, can reach them. U_M_Menu
	/// therefore only works after Start has filled them.
	/// </summary>
	public static GameObject bRateItNow;
	public static GameObject bBuyNow;
	public static GameObject biSplash;
	public static GameObject borderBuyNow;
	public static GameObject diamR_BuyNow;
	public static GameObject borderIconBuyNow;
	public static GameObject buyNowSparks;
	/// <summary>
	/// Both flags are set by U_M_Menu on platform 5 as the negation of the native check, so true
	/// means not yet purchased or not yet rated.
	/// </summary>
	public static bool permitAlreadyPurch = false;
	public static bool permitAlreadyRated = false;
	public static string stringWelcome;
	public string clickedName;
	public static GameObject playerNameM;
	public string hisName;
	/// <summary>
	/// flashTime is when the last flash roll happened, and flashTime2 is the random delay before
	/// the next one. flashCountOLD keeps the previous roll so the same spot is not picked twice in
	/// a row.
	/// </summary>
	private float flashTime = 0.0f;
	private float flashTime2 = 0.0f;
	private int flashCount = 0;
	private int flashCountOLD = 0;
	
	void Update()
	{
		// O_Cheats is empty, so the cheat flag currently has no effect here.
		if(O_Menu.cheats)
		{
			O_Cheats();
		}
		UMenu.ButtonLight(bAdventure,1);
		UMenu.ButtonLight(bOptions,1);
		// Only the buttons kept by Start for each platform value are lit. Any other value lights
		// just Adventure and Options.
		switch(O_Menu.ourPlatform)
		{
		case 5:
			// Once the native side reports a subscription, the biSplash button is hidden on every
			// frame.
			if(CallNativeCode.AppAlreadySubscription())
			{
				Utilites.HS_Diam(biSplash,false);
			}
			O_BuyNowLORVOZA();
			UMenu.ButtonLight(bExtras,1);
			UMenu.ButtonLight(bFreeGames,1);
			break;
		case 2:
			UMenu.ButtonLight(bProfiles,1);
			UMenu.ButtonLight(bQuit,1);
			UMenu.ButtonLight(bExtras,1);
			break;
		case 1:
			UMenu.ButtonLight(bProfiles,1);
			UMenu.ButtonLight(bQuit,1);
			UMenu.ButtonLight(bExtras,1);
			if(!O_Menu.resolutionValue)
			{
				UMenu.ButtonLight(bBuyNow,1);
			}
			// The light sprite is shown only while the cursor's picked object is this button,
			// giving a hover highlight.
			if(O_Cursor.globalPickedObject==bElvinexGames)
			{
				bElvinexGamesLight.renderer.enabled = true;
			}
			else
			{
				bElvinexGamesLight.renderer.enabled = false;
			}
			break;
		}
		// The clicked object is shared through O_Cursor. Each handled case in O_Clicked sets it
		// back to null so one click causes one action, while names with no case are left set.
		if(O_Cursor.globalClickedObject)
		{
			O_Clicked(O_Cursor.globalClickedObject.name);
		}
		Flash();
	}
	/// <summary>
	/// While the app is not yet purchased, the Buy Now button is lit and its sparks are kept on.
	/// After purchase the sparks are switched off. The checks on .active avoid setting it again
	/// when it is already in the wanted state.
	/// </summary>
	void O_BuyNowLORVOZA()
	{
		if(permitAlreadyPurch)
		{
			UMenu.ButtonLight(bBuyNow,1);
			if(!buyNowSparks.active)
			{
				buyNowSparks.active = true;
			}
		}
		else if(buyNowSparks.active)
		{
			buyNowSparks.active = false;
		}
	}
	void O_Cheats()
	{
	}
	void Flash()
	{
		// A new roll happens only after the random 0.6–0.8 second delay from the previous one has
		// passed.
		if(Time.time-flashTime>flashTime2)
		{
			flashTime = Time.time;
			flashTime2 = Random.Range(0.6f,0.8f);
			// The integer Random.Range excludes its upper bound, so this gives 0 to 19. A roll of
			// 0 spawns nothing. Case 20 can only come from bumping a repeated 19. For example,
			// rolling 7 twice in a row gives 8 the second time.
			flashCount = Random.Range(0,20);
			if(flashCount==flashCountOLD)
			{
				flashCount += 1;
			}
			flashCountOLD = flashCount;
			// Each case spawns a flash at a fixed local x,y position on this menu.
			switch(flashCount)
			{
			case 1:
				Create.Flash(3.94f,1.75f,1,0,gameObject);
				break;
			case 2:
				Create.Flash(1.12f,1.77f,1,0,gameObject);
				break;
			case 3:
				Create.Flash(0.48f,1.57f,1,0,gameObject);
				break;
			case 4:
				Create.Flash(3.92f,-1.65f,1,0,gameObject);
				break;
			case 5:
				Create.Flash(4.31f,-2.56f,1,0,gameObject);
				break;
			case 6:
				Create.Flash(1.00f,-1.69f,1,0,gameObject);
				break;
			case 7:
				Create.Flash(-1.67f,-2.52f,1,0,gameObject);
				break;
			case 8:
				Create.Flash(-4.52f,-2.78f,1,0,gameObject);
				break;
			case 9:
				Create.Flash(0.14f,-3.71f,1,0,gameObject);
				break;
			case 10:
				Create.Flash(4.32f,3.36f,1,0,gameObject);
				break;
			case 11:
				Create.Flash(3.04f,2.58f,1,0,gameObject);
				break;
			case 12:
				Create.Flash(0.92f,1.26f,1,0,gameObject);
				break;
			case 13:
				Create.Flash(3.67f,1.25f,1,0,gameObject);
				break;
			case 14:
				Create.Flash(1.62f,-2.16f,1,0,gameObject);
				break;
			case 15:
				Create.Flash(3.68f,-2.97f,1,0,gameObject);
				break;
			case 16:
				Create.Flash(-4.66f,3.64f,1,0,gameObject);
				break;
			case 17:
				Create.Flash(4.84f,-3.32f,1,0,gameObject);
				break;
			case 18:
				Create.Flash(3.71f,-3.00f,1,0,gameObject);
				break;
			case 19:
				Create.Flash(4.41f,1.28f,1,0,gameObject);
				break;
			case 20:
				Create.Flash(1.69f,2.77f,1,0,gameObject);
				break;
			}
		}
	}
	void O_Clicked(string name)
	{
		switch(name)
		{
		case bRateItNowName:
			UMenu.MenuOb(O_Menu.M_Menu,O_Menu.M_RateItNow,"Left",18);
			O_Cursor.globalClickedObject = null;
			break;
		// Platform 5 opens the M_BuyNow screen, and platform 1 refreshes and opens
		// M_BuyNowELVINEX. Other platforms only consume the click.
		case bBuyNowName:
			switch(O_Menu.ourPlatform)
			{
			case 5:
				UMenu.MenuOb(O_Menu.M_Menu,O_Menu.M_BuyNow,"Left",17);
				break;
			case 1:
				O_M_BuyNowELVINEX.U_M_BuyNowELVINEX();
				UMenu.MenuOb(O_Menu.M_Menu,O_Menu.M_BuyNowELVINEX,"Left",19);
				break;
			}
			O_Cursor.globalClickedObject = null;
			break;
		case bElvinexGamesName:
			Application.OpenURL("http://www.games-studio.example/");
			O_Cursor.globalClickedObject = null;
			break;
		case bScoresName:
			O_M_Scores.U_M_Scores();
			UMenu.MenuOb(O_Menu.M_Menu,O_Menu.M_Scores,"Right",6);
			O_Cursor.globalClickedObject = null;
			break;
		case bExtrasName:
			O_M_Extras.U_M_Extras();
			UMenu.MenuOb(O_Menu.M_Menu,O_Menu.M_Extras,"Right",16);
			O_Cursor.globalClickedObject = null;
			break;
		case biSplashName:
			CallNativeCode.biSplash();
			O_Cursor.globalClickedObject = null;
			break;
		case bFreeGamesName:
			CallNativeCode.bMoreGames();
			O_Cursor.globalClickedObject = null;
			break;
		case bProfilesName:
			O_M_Profiles.U_M_Profiles();
			UMenu.MenuOb(O_Menu.M_Menu,O_Menu.M_Profiles,"Down",2);
			O_Cursor.globalClickedObject = null;
			break;
		case bOptionsName:
			O_M_Options.U_M_Options();
			UMenu.MenuOb(O_Menu.M_Menu,O_Menu.M_Options,"Up",5);
			O_Cursor.globalClickedObject = null;
			break;
		case bAdventureName:
			// The player is moved into gameplay state first. A score of 0 then sends them to
			// difficulty selection, and any other score goes straight to the adventure screen.
			Player.PlayerToGameplay();
			if(Player.adventureScore==0)
			{
				O_M_Difficulty.U_M_Difficulty();
				UMenu.MenuOb(O_Menu.M_Menu,O_Menu.M_Difficulty,"Left",9);
			}
			else
			{
				O_M_Adventure.U_M_Adventure();
				UMenu.MenuOb(O_Menu.M_Menu,O_Menu.M_Adventure,"Left",12);
			}
			O_Cursor.globalClickedObject = null;
			break;
		case bQuitName:
			UMenu.MenuOb(O_Menu.M_Menu,O_Menu.M_Quit,"Up",10);
			O_Cursor.globalClickedObject = null;
			break;
		}
	}
	/// <summary>
	/// Refreshes the buy and rate controls from outside, for example when returning from the
	/// new-player screen. On platform 5, each Buy Now part is shown only if the app is not yet
	/// purchased, and Rate It Now only if it is not yet rated. On platform 1 with resolutionValue
	/// set, the buy controls are hidden and destroyed. The null check keeps that from repeating
	/// once they are gone.
	/// </summary>
	public static void U_M_Menu()
	{
		switch(O_Menu.ourPlatform)
		{
		case 5:
			permitAlreadyRated = !CallNativeCode.AppAlreadyRated();
			Utilites.HS_Diam(bRateItNow,permitAlreadyRated);
			permitAlreadyPurch = !CallNativeCode.AppAlreadyPurchased();
			Utilites.HS_Button(bBuyNow,permitAlreadyPurch);
			Utilites.HS_Diam(borderBuyNow,permitAlreadyPurch);
			Utilites.HS_Diam(diamR_BuyNow,permitAlreadyPurch);
			Utilites.HS_Diam(borderIconBuyNow,permitAlreadyPurch);
			break;
		case 2:
			break;
		case 1:
			if(O_Menu.resolutionValue)
			{
				if(bBuyNow!=null)
				{
					Utilites.HS_Diam(bBuyNow,false);
					Utilites.HS_Diam(borderBuyNow,false);
					Utilites.HS_Diam(diamR_BuyNow,false);
					Utilites.HS_Diam(buyNowSparks,false);
					Utilites.HS_Diam(borderIconBuyNow,false);
					Destroy(bBuyNow);
					Destroy(borderBuyNow);
					Destroy(diamR_BuyNow);
					Destroy(buyNowSparks);
					Destroy(borderIconBuyNow);
				}
			}
			break;
		}
	}
	private void AllText()
	{
		Utilites.SetText(bAdventureName,gameObject,"buttonAdventure",null);
		Utilites.SetText(bExtrasName,gameObject,"buttonExtras",null);
		Utilites.SetText(bOptionsName,gameObject,"buttonOptions",null);
		Utilites.SetText(bQuitName,gameObject,"buttonQuit",null);
		Utilites.SetText(bScoresName,gameObject,"buttonScores",null);
		Utilites.SetText(bProfilesName,gameObject,"buttonProfiles",null);
		Utilites.SetText(bBuyNowName,gameObject,"buttonUnlock",null);
		Utilites.SetText(bFreeGamesName,gameObject,"buttonFreeGames",null);
		stringWelcome = (string)text.tips["textWelcome"];
	}
	private void Start()
	{
		// The menu is reset to its parent's origin before its children are looked up.
		transform.localPosition = new Vector3(0,0,0);
		Utilites.SetAnimDiam(gameObject);
		AllText();
		// SetButton gets either no path prefix or menuChildName. The prefixed ones live under the
		// nested M_Menu child, as the Find calls below show.
		bAdventure = UMenu.SetButton(gameObject,string.Empty,bAdventureName);
		bOptions = UMenu.SetButton(gameObject,string.Empty,bOptionsName);
		bQuit = UMenu.SetButton(gameObject,string.Empty,bQuitName);
		bScores = UMenu.SetButton(gameObject,string.Empty,bScoresName);
		bProfiles = UMenu.SetButton(gameObject,string.Empty,bProfilesName);
		bExtras = UMenu.SetButton(gameObject,string.Empty,bExtrasName);
		bBuyNow = UMenu.SetButton(gameObject,string.Empty,bBuyNowName);
		bRateItNow = UMenu.SetButton(gameObject,menuChildName,bRateItNowName);
		bFreeGames = UMenu.SetButton(gameObject,string.Empty,bFreeGamesName);
		biSplash = UMenu.SetButton(gameObject,menuChildName,biSplashName);
		bElvinexGames = UMenu.SetButton(gameObject,menuChildName,bElvinexGamesName);
		bElvinexGamesLight = gameObject.transform.Find(menuChildName+"bElvinexGamesLight").gameObject;
		bElvinexGamesLight.renderer.enabled = false;
		borderQuit = gameObject.transform.Find(menuChildName+"borderQuit").gameObject;
		borderPlayer = gameObject.transform.Find(menuChildName+"borderPlayer").gameObject;
		borderBuyNow = gameObject.transform.Find(menuChildName+"borderUnlock").gameObject;
		diamR_BuyNow = gameObject.transform.Find(menuChildName+"diamR_Unlock").gameObject;
		borderIconBuyNow = gameObject.transform.Find(menuChildName+"borderIconUnlock").gameObject;
		// buyNowSparks and playerName are found directly under this object, not under M_Menu.
		buyNowSparks = gameObject.transform.Find("buyNowSparks").gameObject;
		playerNameM = gameObject.transform.Find("playerName").gameObject;
		// Each platform value destroys the objects it never uses. Platform 1 also drops the buy
		// controls when resolutionValue is set, matching the check in U_M_Menu.
		switch(O_Menu.ourPlatform)
		{
		case 5:
			Destroy(bProfiles);
			Destroy(playerNameM);
			Destroy(bScores);
			Destroy(bQuit);
			Destroy(borderQuit);
			Destroy(borderPlayer);
			Destroy(bElvinexGames);
			Destroy(bElvinexGamesLight);
			Destroy(gameObject.transform.Find(menuChildName+"Snow").gameObject);
			break;
		case 2:
			Destroy(biSplash);
			Destroy(bRateItNow);
			Destroy(bScores);
			Destroy(bFreeGames);
			Destroy(bBuyNow);
			Destroy(gameObject.transform.Find(menuChildName+"borderLORVOZA").gameObject);
			Destroy(borderBuyNow);
			Destroy(diamR_BuyNow);
			Destroy(buyNowSparks);
			Destroy(borderIconBuyNow);
			Destroy(bElvinexGames);
			Destroy(bElvinexGamesLight);
			break;
		case 1:
			Destroy(biSplash);
			Destroy(bRateItNow);
			Destroy(bScores);
			Destroy(bFreeGames);
			Destroy(gameObject.transform.Find(menuChildName+"borderLORVOZA").gameObject);
			if(O_Menu.resolutionValue)
			{
				Destroy(bBuyNow);
				Destroy(borderBuyNow);
				Destroy(diamR_BuyNow);
				Destroy(buyNowSparks);
				Destroy(borderIconBuyNow);
			}
			break;
		}
	}
}
