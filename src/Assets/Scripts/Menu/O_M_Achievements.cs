/*
 * Runs the achievements menu screen. Start finds the badge objects by hierarchy path and stores
 * them in static fields, so it must run before any static method here touches them. Each Update
 * highlights the buttons, passes the clicked object's name to O_Clicked, refreshes the wallpaper
 * buttons and steps the tip popup. U_M_Achievements reads Player's per-index flags and shows
 * either the earned badge or its locked "Zero" twin, then derives the two aggregate badges from
 * those flags. SendRetrievedAchievements pushes scores and achievement progress through
 * CallNativeCode.
 */
using UnityEngine;

public class O_M_Achievements : MonoBehaviour {
	
/// <summary>
/// Start fills these arrays from index 1, so slot 0 stays null and every loop starts at 1.
/// </summary>
public static GameObject[] bAchCheat = new GameObject[8];

/// <summary>
/// Paired arrays: the earned badge and its locked twin for each index 1 to 7. U_M_Achievements
/// shows exactly one of each pair. Only the twin gets a collider, and clicking it opens a tip.
/// </summary>
public static GameObject[] achMG = new GameObject[9];	
public static GameObject[] achMGZero = new GameObject[9];	

public static GameObject[] accuracyAmateur = new GameObject[9];	
public static GameObject[] accuracyAmateurZero = new GameObject[9];	

public static GameObject[] wealthCollector = new GameObject[9];	
public static GameObject[] wealthCollectorZero = new GameObject[9];	

/// <summary>
/// Used for indices 1 to 8. A wallpaperSetV value of 0 shows bSetWall, 1 shows bWallSet, and any
/// other value such as -1 hides both.
/// </summary>
public static GameObject[] bSetWall = new GameObject[9];	
public static GameObject[] bWallSet = new GameObject[9];	

/// <summary>
/// While true, Update skips click handling, but highlighting and the tip animation keep running.
/// </summary>
public static bool isLock = false;
	
	void Update () {
		UMenu.ButtonLight (bClose, 1);
		
		// The cheat buttons are highlighted only when cheats are enabled.
		if(O_Menu.cheats == true){
			for (int i = 1; i <= 7; i++) {
					UMenu.ButtonLight (bAchCheat[i], 10);
			}
		}
		
		if(isLock != true){
			if (O_Cursor.globalClickedObject) O_Clicked (O_Cursor.globalClickedObject.name);
		}
		
		SetLoadWallButton();
		O_Tips();
	}

public const string bCloseName = "bClose";
public const string bSendAchName = "bSendAch";

public static GameObject bClose;

public static GameObject bSendAch;

/// <summary>
/// scaleTips is the popup's current scale and scaleTipsD its target. tipsBeh is the state read by
/// O_Tips.
/// </summary>
public static float scaleTips;
public static float scaleTipsD;
public static int tipsBeh;

/// <summary>
/// Holds the last tip requested, so C_Tips can ignore a repeat of the same tip.
/// </summary>
public static int tipsTipOLD;
public static int tipsTipTextOLD;
public static string tipsString;

public static GameObject kingOfAccuracy;
public static GameObject lotsOfZeros;

public static GameObject kingOfAccuracyZero;
public static GameObject lotsOfZerosZero;

public static GameObject go;

public static GameObject textTips;
public static GameObject borderTips;

/// <summary>
/// Tests the clicked name against each group of objects. A match clears name, so later tests and
/// the final switch in this call do not match it again.
/// </summary>
void O_Clicked (string name) {
	int newValue = 0;
	
	if(O_Menu.cheats == true){
		for (int i = 1; i <= 7; i++) {
			// The toggle value is computed for every index but used only for the clicked one. An
			// earned badge is revoked and a missing one is granted.
			if(Player.achMGV[i] == 0){
				newValue = 1;	
			} else {
				newValue = 0;		
			}
			
			if (bAchCheat[i].name == name) {
				Player.wealthCollectorV[i] = newValue;
				Player.accuracyAmateurV[i] = newValue;
				Player.achMGV[i] = newValue;
				// Granting gives 1 - 1 = 0, which makes the wallpaper available and shows its Set
				// button. Revoking gives -1, which hides both wallpaper buttons.
				Player.wallpaperSetV[i] = newValue - 1;
				
				U_M_Achievements ();
				U_M_Achievements ();
				
				name = string.Empty;
				O_Cursor.globalClickedObject = null;
			}
		}	
	}
	
	// Tip codes 1, 2 and 3 carry the minigame index. Codes 4 and 5 are the aggregate badges and
	// pass 0.
	for (int i = 1; i <= 7; i++) {
		if (achMGZero[i].name == name) {
			C_Tips(1, i);
			name = string.Empty;
		}
		if (wealthCollectorZero[i].name == name) {
			C_Tips(2, i);
			name = string.Empty;
		}
		if (accuracyAmateurZero[i].name == name) {
			C_Tips(3, i);
			name = string.Empty;
		}
	}
	if (kingOfAccuracyZero.name == name) {
		C_Tips(4, 0);
		name = string.Empty;
	}	
	if (lotsOfZerosZero.name == name) {
		C_Tips(5, 0);
		name = string.Empty;
	}
	
	O_ClickedWallPapers (name);
		
	switch (name) {
	case bCloseName:
		// Closing animates back to the Extras menu from the right.
		UMenu.MenuOb(O_Menu.M_Achievements, O_Menu.M_Extras, "Right", UMenu.menuAnim.Short);
		O_Cursor.globalClickedObject = null;
	break;
	
	case bSendAchName:
		SendRetrievedAchievements();
		O_Cursor.globalClickedObject = null;
	break;
	}
}

/// <summary>
/// Repeats the wallpaper visibility rule from U_M_Achievements every frame, for the Droid platform
/// only.
/// </summary>
void SetLoadWallButton () {
	switch (O_Menu.ourPlatform) {
	case O_Menu.Platform.Droid:
		for (int i = 1; i <= 8; i++) {
			if(Player.wallpaperSetV[i] == 0){
				Utilites.HS(bSetWall[i], true);
			} else {
				Utilites.HS(bSetWall[i], false);
			}
			if(Player.wallpaperSetV[i] == 1){
				Utilites.HS(bWallSet[i], true);
			} else {
				Utilites.HS(bWallSet[i], false);
			}
		}
		break;
	case O_Menu.Platform.Android:
		
		break;
	
	case O_Menu.Platform.iOS:
		
		break;
	}
}

void O_ClickedWallPapers (string name) {
	switch (O_Menu.ourPlatform) {
	case O_Menu.Platform.Droid:
		for (int i = 1; i <= 8; i++) {
			if (bSetWall[i].name == name) {
				// The wallpaper name is built from the index, for example i = 3 gives
				// "WallPaper3".
				CallNativeCode.setWallpaper("WallPaper" + i);
				name = string.Empty;
				O_Cursor.globalClickedObject = null;
			}
		}
		break;
	case O_Menu.Platform.Android:
		
		break;
	
	case O_Menu.Platform.iOS:
		
		break;
	}
}

public static void SendRetrievedAchievements () {
	// Both scores are cast to ulong before being sent to their leaderboards.
	CallNativeCode.GC_SendLeaderboard ("Adventure", (ulong)Player.adventureScore);
	CallNativeCode.GC_SendLeaderboard ("Arcade", (ulong)Player.arcadeScore);
	
	print ("SendRetrievedAchievements>>");
	print ("Adventure "+(ulong)Player.adventureScore);
	print ("Arcade "+(ulong)Player.arcadeScore);
	
	// Each earned minigame achievement is reported at 100.
	if (Player.achMGV[1] == 1) CallNativeCode.GC_SendAchievements ("liberatorOfButterflies_HD", 100);
	if (Player.achMGV[2] == 1) CallNativeCode.GC_SendAchievements ("flowerMagic_HD", 100);
	if (Player.achMGV[3] == 1) CallNativeCode.GC_SendAchievements ("luckyClover_HD", 100);
	if (Player.achMGV[4] == 1) CallNativeCode.GC_SendAchievements ("defenderOfDaisies_HD", 100);
	if (Player.achMGV[5] == 1) CallNativeCode.GC_SendAchievements ("assistantOfBees_HD", 100);
	if (Player.achMGV[6] == 1) CallNativeCode.GC_SendAchievements ("masterOfSnowflakes_HD", 100);
	if (Player.achMGV[7] == 1) CallNativeCode.GC_SendAchievements ("snowQueensFriend_HD", 100);

	
	// The sums count flags equal to 1, so they assume each flag is 0 or 1.
	int wealthCollectorCount = 0;
	int accuracyAmateurCount = 0;
	
	for (int i = 1; i <= 7; i++) {
		wealthCollectorCount = wealthCollectorCount + Player.wealthCollectorV[i];
		accuracyAmateurCount = accuracyAmateurCount + Player.accuracyAmateurV[i];
	}
	
	// Progress is count × 14, for example 3 of 7 sends 42. A full set sends 100 instead of 98.
	if (wealthCollectorCount == 7) {
		CallNativeCode.GC_SendAchievements ("lotsOfZeros_HD", 100);
	} else {
		CallNativeCode.GC_SendAchievements ("lotsOfZeros_HD", wealthCollectorCount * 14);
	}
	
	if (accuracyAmateurCount == 7) {
		CallNativeCode.GC_SendAchievements ("kingOfAccuracy_HD", 100);
	} else {
		CallNativeCode.GC_SendAchievements ("kingOfAccuracy_HD", accuracyAmateurCount * 14);
	}
}

public static void C_Tips (int tip, int tipText) {
	// A repeat of the current tip does nothing, so the running popup is not restarted.
	if (tipsTipOLD != tip || tipsTipTextOLD != tipText) {
		tipsTipOLD = tip;
		tipsTipTextOLD = tipText;
		
		switch (tip) {
		case 1:
			// The tip is built as prefix + minigame name (key "textMG" + index) + suffix.
			tipsString =
				(string)text.tips["tipsAchievementsMGa"] +
					(string)text.tips["textMG"+tipText] +
				(string)text.tips["tipsAchievementsMGb"];
			break;
		case 2:
			tipsString =
				(string)text.tips["tipsAchievementsWCa"] +
					(string)text.tips["textMG"+tipText] +
				(string)text.tips["tipsAchievementsWCb"];
			break;
		case 3:
			switch (tipText) {
			// Accuracy tips for minigames 4, 5 and 7 use their own complete strings instead of the
			// prefix/suffix form.
			case 4:
				tipsString = (string)text.tips["tipsAchievementsAA_MG4"];
				break;
			case 5:
				tipsString = (string)text.tips["tipsAchievementsAA_MG5"];
				break;
			case 7:
				tipsString = (string)text.tips["tipsAchievementsAA_MG7"];
				break;
			default:
				tipsString =
				(string)text.tips["tipsAchievementsAAa"] +
					(string)text.tips["textMG"+tipText] +
				(string)text.tips["tipsAchievementsAAb"];
				break;
			}
			break;
		case 4:
			tipsString = (string)text.tips["tipsAchievementsKA"];
			break;
		case 5:
			tipsString = (string)text.tips["tipsAchievementsLZ"];
			break;
		}
		
		// State -10 first shrinks any open popup before the new text appears. wasClick is cleared
		// so the click that opened the tip does not also dismiss it.
		tipsBeh = -10;
		O_Cursor.wasClick = false;
	}
}

/// <summary>
/// States: -10 shrinks to zero, 0 sets the text and targets full size, 10 waits for full size, and
/// 20 waits for a click. 999 shrinks the popup and, once it reaches zero, resets the last-tip
/// fields so the same tip can open again.
/// </summary>
void O_Tips () {
	switch (tipsBeh) {
	case 999:
		scaleTipsD = 0f;
		if (scaleTips == 0) {
			tipsTipOLD = 0;
			tipsTipTextOLD = 0;
		}
		break;
	case -10:
		scaleTipsD = 0f;
		if (scaleTips == scaleTipsD) tipsBeh = 0;
		break;
	case 0:
		scaleTipsD = 1f;
		Utilites.U_Text(textTips, tipsString);
		
		tipsBeh = 10;
		break;
	case 10:
		if (scaleTips == scaleTipsD) tipsBeh = 20;
		break;
	case 20:
		if (O_Cursor.wasClick == true) tipsBeh = 999;
		break;
	}
	
	// Moves scaleTips toward scaleTipsD each frame, and the waiting states compare against that
	// target.
	scaleTips = Utilites.CurveValue3 (scaleTips, scaleTipsD, 4);
	
	// The text is scaled to half width relative to the border.
	textTips.transform.localScale = new Vector3 (scaleTips*0.5f, scaleTips, scaleTips);
	borderTips.transform.localScale = new Vector3 (scaleTips, scaleTips, scaleTips);
}

public static void U_M_Achievements () {
	// Hides the popup at once and parks it in the idle state 999.
	scaleTips = 0;
	scaleTipsD = 0;
	textTips.transform.localScale = new Vector3 (scaleTips*0.5f, scaleTips, scaleTips);
	borderTips.transform.localScale = new Vector3 (scaleTips, scaleTips, scaleTips);
	
	tipsBeh = 999;
	switch (O_Menu.ourPlatform) {
	case O_Menu.Platform.Droid:
		for (int i = 1; i <= 8; i++) {
			if(Player.wallpaperSetV[i] == 0){
				Utilites.HS(bSetWall[i], true);
			} else {
				Utilites.HS(bSetWall[i], false);
			}
			if(Player.wallpaperSetV[i] == 1){
				Utilites.HS(bWallSet[i], true);
			} else {
				Utilites.HS(bWallSet[i], false);
			}
		}
		break;
	case O_Menu.Platform.Android:
		
		break;
	
	case O_Menu.Platform.iOS:
		
		break;
	}
	
	for (int i = 1; i <= 7; i++) {
		if (Player.achMGV[i] == 0) {
			Utilites.HS(achMG[i], false);
			Utilites.HS(achMGZero[i], true);
		} else {
			Utilites.HS(achMG[i], true);
			Utilites.HS(achMGZero[i], false);
		}
		if (Player.accuracyAmateurV[i] == 0) {
			Utilites.HS(accuracyAmateur[i], false);
			Utilites.HS(accuracyAmateurZero[i], true);
		} else {
			Utilites.HS(accuracyAmateur[i], true);
			Utilites.HS(accuracyAmateurZero[i], false);
		}
		if (Player.wealthCollectorV[i] == 0) {
			Utilites.HS(wealthCollector[i], false);
			Utilites.HS(wealthCollectorZero[i], true);
		} else {
			Utilites.HS(wealthCollector[i], true);
			Utilites.HS(wealthCollectorZero[i], false);
		}
	}
	
	int wealthCollectorCount = 0;
	int accuracyAmateurCount = 0;
	
	
	for (int i = 1; i <= 7; i++) {
		wealthCollectorCount = wealthCollectorCount + Player.wealthCollectorV[i];
		accuracyAmateurCount = accuracyAmateurCount + Player.accuracyAmateurV[i];
	}
	
	// Each aggregate badge is earned only when all 7 of its per-minigame flags are set.
	if (wealthCollectorCount == 7) {
		Player.lotsOfZerosV = 1;
	} else {
		Player.lotsOfZerosV = 0;
	}
	
	if (accuracyAmateurCount == 7) {
		Player.kingOfAccuracyV = 1;
	} else {
		Player.kingOfAccuracyV = 0;
	}
	
	
	if (Player.kingOfAccuracyV == 0) {
		Utilites.HS(kingOfAccuracy, false);
		Utilites.HS(kingOfAccuracyZero, true);
	} else {
		Utilites.HS(kingOfAccuracy, true);
		Utilites.HS(kingOfAccuracyZero, false);
	}
	
	if (Player.lotsOfZerosV == 0) {
		Utilites.HS(lotsOfZeros, false);
		Utilites.HS(lotsOfZerosZero, true);
	} else {
		Utilites.HS(lotsOfZeros, true);
		Utilites.HS(lotsOfZerosZero, false);
	}
	
	// Wallpaper 8 unlocks to 0 only when both aggregates hold and it is still -1, so a value of 1
	// is kept. Losing either aggregate resets it to -1.
	if (Player.kingOfAccuracyV == 1 && Player.lotsOfZerosV == 1 && Player.wallpaperSetV[8] == -1) Player.wallpaperSetV[8] = 0;
	if (Player.kingOfAccuracyV == 0 || Player.lotsOfZerosV == 0) Player.wallpaperSetV[8] = -1;
	
	Utilites.HS_CheatsButton (bSendAch);
	for (int i = 1; i <= 7; i++) {
		Utilites.HS_CheatsButton (bAchCheat[i]);
	}
}

/// <summary>
/// Assigns localized text to each named child label using its text key.
/// </summary>
void AllText () {
	Utilites.SetText (bCloseName, gameObject, "buttonClose", null);
	Utilites.SetText ("textTitle", gameObject, "buttonAchievements", null);
	
	Utilites.SetText ("textMG1", gameObject, "textMG1a", null);
	Utilites.SetText ("textMG2", gameObject, "textMG2a", null);
	Utilites.SetText ("textMG3", gameObject, "textMG3a", null);
	Utilites.SetText ("textMG4", gameObject, "textMG4a", null);
	Utilites.SetText ("textMG5", gameObject, "textMG5a", null);
	Utilites.SetText ("textMG6", gameObject, "textMG6a", null);
	Utilites.SetText ("textMG7", gameObject, "textMG7a", null);
	
	Utilites.SetText ("textKingOfAccuracy", gameObject, "textKingOfAccuracy", null);
	Utilites.SetText ("textLotsOfZeros", gameObject, "textLotsOfZeros", null);
	Utilites.SetText ("textAccuracyAmateur", gameObject, "textAccuracyAmateur", null);
	Utilites.SetText ("textWealthCollector", gameObject, "textWealthCollector", null);
}
	void Start () {
		// Places the menu at z = -10 relative to its parent.
		transform.localPosition = new Vector3(0, 0, -10);
		Utilites.SetAnimDiam (gameObject);
		
		AllText ();
		
		go = gameObject;

		bClose = UMenu.SetButton (gameObject, string.Empty, bCloseName);
		bSendAch = UMenu.SetCheatsButton (gameObject, string.Empty , bSendAchName);
		
		for (int i = 1; i <= 7; i++) {
			// Paths add a "0" before the index, for example i = 1 finds "M_Achievements/achMG01".
			achMG[i] = gameObject.transform.Find ("M_Achievements/achMG0"+i).gameObject;
			achMGZero[i] = gameObject.transform.Find ("M_Achievements/achMGzero0"+i).gameObject;
			// Only the locked twins, the Set-wallpaper buttons and the two aggregate twins get
			// colliders here. These are the objects that O_Clicked handles.
			achMGZero[i].AddComponent("BoxCollider");
			
			accuracyAmateur[i] = gameObject.transform.Find ("M_Achievements/AccuracyAmateur0"+i).gameObject;
			accuracyAmateurZero[i] = gameObject.transform.Find ("M_Achievements/AccuracyAmateurZero0"+i).gameObject;
			accuracyAmateurZero[i].AddComponent("BoxCollider");
			
			wealthCollector[i] = gameObject.transform.Find ("M_Achievements/WealthCollector0"+i).gameObject;
			wealthCollectorZero[i] = gameObject.transform.Find ("M_Achievements/WealthCollectorZero0"+i).gameObject;
			wealthCollectorZero[i].AddComponent("BoxCollider");
		
			bAchCheat[i] = UMenu.SetCheatsButton (gameObject, string.Empty, "bAch"+i);
		}
		
		for (int i = 1; i <= 8; i++) {
			bWallSet[i] = gameObject.transform.Find ("M_Achievements/bWallSet0"+i).gameObject;
			bSetWall[i] = gameObject.transform.Find ("M_Achievements/bSetWall0"+i).gameObject;
			bSetWall[i].AddComponent("BoxCollider");
		}
				
		kingOfAccuracy = gameObject.transform.Find ("M_Achievements/KingOfAccuracy").gameObject;
		lotsOfZeros = gameObject.transform.Find ("M_Achievements/LotsOfZeros").gameObject;
		
		kingOfAccuracyZero = gameObject.transform.Find ("M_Achievements/KingOfAccuracyZero").gameObject;
		kingOfAccuracyZero.AddComponent ("BoxCollider");
		
		lotsOfZerosZero = gameObject.transform.Find ("M_Achievements/LotsOfZerosZero").gameObject;
		lotsOfZerosZero.AddComponent ("BoxCollider");
		
		textTips = gameObject.transform.Find ("textTips").gameObject;
		borderTips = gameObject.transform.Find ("M_Achievements/borderTips").gameObject;
		
		// On the Android and iOS values, the wallpaper buttons and the arrow are destroyed. The
		// arrays keep those slots, and every wallpaper loop runs only for Droid.
		switch (O_Menu.ourPlatform) {
		case O_Menu.Platform.Droid:
			
			break;
		case O_Menu.Platform.Android:
			for (int i = 1; i <= 8; i++) {
				Destroy(bSetWall[i]);
				Destroy(bWallSet[i]);
			}
			Destroy (gameObject.transform.Find ("M_Achievements/arrowUp").gameObject);
			break;
		
		case O_Menu.Platform.iOS:
			for (int i = 1; i <= 8; i++) {
				Destroy(bSetWall[i]);
				Destroy(bWallSet[i]);
			}
			Destroy (gameObject.transform.Find ("M_Achievements/arrowUp").gameObject);
			break;
		}
	}
}
