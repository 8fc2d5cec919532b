/*
 * Runs the arcade menu: each frame it lights the buttons, passes the cursor's clicked object to
 * O_Clicked, animates the episode icons in FX and refreshes lock and difficulty display in
 * O_Arcade. Start looks up child objects and stores them in static fields, so the static O_Arcade
 * and U_M_Arcade, which other menus such as the congratulations table call, work only after Start
 * has run. Episodes use indices 1 to 7 in arrays of length 8, and slot 0 is never filled. Episode
 * i unlocks once Player.adventureProgressLevels reaches i*10, and clicking it starts level 10*i.
 * Player.arcadeDifficulty 1 shows the relax marker and text, and 2 shows the action ones.
 */
using UnityEngine;

public class O_M_Arcade: MonoBehaviour
{
	public const string bCloseName = "bClose";
	public const string bPrevName = "bPrev";
	public const string bNextName = "bNext";

	public const string bRelaxName = "bRelax";
	public const string bActionName = "bAction";
	public const string bUnlockAllName = "bUnlockAll";
	public static GameObject bUnlockAll;
	public static GameObject bClose;

	public static GameObject bPrev;
	public static GameObject bNext;
	public static GameObject bRelax;
	public static GameObject bAction;
	public static GameObject textLevels;
	public static GameObject textRelax;
	public static GameObject textAction;
	public static GameObject[] bLevel = new GameObject[8];
	public static GameObject[] bLevelLock = new GameObject[8];
	public static Material[] bLevelMat = new Material[8];
	public static GameObject diamRelax;
	public static GameObject diamAction;
	public static string clickedName;
	/// <summary>
	/// Filled by O_Arcade from adventure progress; O_Clicked ignores a level icon whose entry is
	/// false.
	/// </summary>
	public static bool[] permitLevel = new bool[8];
	/// <summary>
	/// Each text has a current alpha and a target alpha (the D field), and O_Arcade eases the
	/// current value toward the target.
	/// </summary>
	public static float textRelaxAlpha;
	public static float textRelaxAlphaD;
	public static float textActionAlpha;
	public static float textActionAlphaD;
	float icoRoll;
	float icoTime;
	/// <summary>
	/// Which icon (1 to 7) FX currently raises; it advances every 0.4 s and wraps from 8 back to 1.
	/// </summary>
	float icoNumber;
	string menuChildName = "M_Arcade/";
	public Transform[] ico = new Transform[8];
	public float[] icoX = new float[8];
	public float[] icoY = new float[8];
	public float[] icoZ = new float[8];
	/// <summary>
	/// Per-icon eased offset, heading to 0.08 for the active icon and 0 for the rest; it lifts the
	/// icon and also sets its scale.
	/// </summary>
	public float[] icoYD = new float[8];

	void Update()	
	{
		if(O_Menu.cheats)
		{
			O_Cheats();
		}
		// Set every frame because the congratulations table reads gameMode to decide which menu to
		// return to.
		O_Gameplay.gameMode = "Arcade";
			UMenu.ButtonLight(bClose, 1);
			UMenu.ButtonLight(bRelax, 1);
			UMenu.ButtonLight(bAction, 1);
			if(O_Cursor.globalClickedObject)
			{
				O_Clicked(O_Cursor.globalClickedObject.name);
			}
			FX();
		O_Arcade();		
	}
	
	void O_Cheats()
	{
			UMenu.ButtonLight(bUnlockAll, 10);
	}
	
	public static void O_Arcade()
	{
		// Example: progress 35 passes the thresholds 10, 20 and 30, so episodes 1 to 3 show at
		// full colour and 4 to 7 are tinted 0.2 with their lock shown.
		for(int i=1;i<=7;i++)
		{
			if(Player.adventureProgressLevels >= i*10)
			{
				bLevelMat[i].color = new Color(1, 1, 1, 1);
				Utilites.HS_Diam(bLevelLock[i], false);
				permitLevel[i] = true;
			}
			else
			{
				bLevelMat[i].color = new Color(0.2f, 0.2f, 0.2f, 1);
				Utilites.HS_Diam(bLevelLock[i], true);
				permitLevel[i] = false;
			}
		}
		// Both targets start at 0 so any difficulty other than 1 or 2 fades both texts out.
		textActionAlphaD = 0;
		textRelaxAlphaD = 0;
		switch(Player.arcadeDifficulty)
		{
			case 1:
				Utilites.HS_Diam(diamRelax, true);
				Utilites.HS_Diam(diamAction, false);
				textRelaxAlphaD = 1;
				break;
			case 2:
				Utilites.HS_Diam(diamRelax, false);
				Utilites.HS_Diam(diamAction, true);
				textActionAlphaD = 1;
				break;
		}
		
		// Eased with factor 4 on each call, so the description fades in and out rather than
		// switching at once.
		textRelaxAlpha = Utilites.CurveValue3(textRelaxAlpha, textRelaxAlphaD, 4);		
		textActionAlpha = Utilites.CurveValue3(textActionAlpha, textActionAlphaD, 4);		
		Utilites.EntityAlpha(textRelax, textRelaxAlpha);		
		Utilites.EntityAlpha(textAction, textActionAlpha);		
	}
	
	void O_Clicked(string name)
	{
		for(int i=1; i <= 7; i++)
		{
			// Example: clicking the icon with i = 3 sets currentLevel 30 and BG.episode 3, then
			// sends MenuLevel 100 to the menu object.
			if(bLevel[i].name == name && permitLevel[i] == true)
			{
				Create.ScreenChange(1);
				O_Gameplay.currentLevel = 10*i;
				BG.episode = i;
				O_Menu.menu.SendMessage("MenuLevel", 100);
			}
		}
		switch(name)
		{
		case bUnlockAllName:
			// 100 is above the highest threshold of 70, so the next O_Arcade call unlocks all
			// seven episodes.
			Player.adventureProgressLevels = 100;
			// Clearing the global clicked object stops Update from handling the same click again
			// next frame.
			O_Cursor.globalClickedObject = null;
			break;
		case bCloseName:
			// The Extras menu is refreshed before the slide so it shows current data.
			O_M_Extras.U_M_Extras();
			UMenu.MenuOb(O_Menu.M_Arcade, O_Menu.M_Extras, "Right", 16);
			O_Cursor.globalClickedObject = null;
			break;
		case bActionName:
			Player.arcadeDifficulty = 2;
			O_Cursor.globalClickedObject = null;
			break;
		case bRelaxName:
			Player.arcadeDifficulty = 1;
			O_Cursor.globalClickedObject = null;
			break;
		}
		
	}
	
	void FX()
	{
		if(Time.time - icoTime > 0.4f)
		{
			icoTime = Time.time;
			icoNumber ++;
			if(icoNumber == 8)
			{
				icoNumber = 1;
			}
		}
		float scale = 1;
		// The roll target swings between -40 and 40, is eased, and is divided by 20 when applied,
		// so icons tilt by about 2 degrees at most.
		float ry = 40*Mathf.Sin(Time.time * 2.4f);
		icoRoll = Utilites.CurveValue3(icoRoll, ry, 40.0f * 2);
		
		for(int i=1; i <= 7; i++)
		{
			if(icoNumber == i)
			{
				icoYD[i] = Utilites.CurveValue3(icoYD[i], 0.08f, 8.0f/100);
			}
			else
			{
				icoYD[i] = Utilites.CurveValue3(icoYD[i], 0, 4.0f/100);
			}
			// Scale follows the offset, so a fully raised icon is 1.08 times its size and 0.08
			// higher.
			scale = 1 + icoYD[i] * 1;
			ico[i].localScale = new Vector3(scale, scale, scale);		
			// Rebuilt from the base coordinates cached in Start each frame, so the offset never
			// accumulates.
			ico[i].localPosition = new Vector3(icoX[i], icoY[i] + icoYD[i], icoZ[i]);
			ico[i].localEulerAngles = new Vector3(0, 0, icoRoll/20);			
		}
	}
	
	/// <summary>
	/// Called before the menu is shown; it refreshes locks and shows the unlock-all button only
	/// when cheats are on, hiding it otherwise by deactivating it and scaling it to zero.
	/// </summary>
	public static void U_M_Arcade()
	{
		O_Arcade();
		if(O_Menu.cheats)
		{
			bUnlockAll.SetActiveRecursively(true);
			bUnlockAll.transform.localScale = new Vector3(0.6f, 1, 1);
		}
		else
		{
			bUnlockAll.SetActiveRecursively(false);
			bUnlockAll.transform.localScale = new Vector3(0, 0, 0);
		}
	}
	void AllText()
	{
		Utilites.SetText(bActionName, this.gameObject, "buttonAction");
		Utilites.SetText(bRelaxName, this.gameObject, "buttonRelax");
		Utilites.SetText("textAction", this.gameObject, "describeAction");
		Utilites.SetText("textRelax", this.gameObject, "describeRelax");
		Utilites.SetText(bCloseName, this.gameObject, "buttonBack");	
	}
	void Start()
	{
		transform.localPosition = new Vector3(0, 0, -3);
		Utilites.SetAnimDiam(this.gameObject);
		AllText();
			
		bClose = UMenu.SetButton(this.gameObject, "", bCloseName);
		bRelax = UMenu.SetButton(this.gameObject, "", bRelaxName);
		bAction = UMenu.SetButton(this.gameObject, "", bActionName);
		bUnlockAll = UMenu.SetCheatsButton(this.gameObject, "", bUnlockAllName);
		// Loops start at 1 to match the child names ico1 to ico7, game1 to game7 and gameLock01 to
		// gameLock07.
		for(int i=1;i<=7;i++)
		{
			bLevel[i] = UMenu.SetButton(this.gameObject, menuChildName, "ico" + i + "/game" + i);
			bLevelLock[i] = UMenu.SetButton(this.gameObject, menuChildName, "ico" + i + "/gameLock0" + i);
			// The material is cached so O_Arcade can tint the icon without searching again.
			bLevelMat[i] = bLevel[i].renderer.material;
		}
		textRelax = transform.Find("textRelax").gameObject;
		textAction = transform.Find("textAction").gameObject;

		diamRelax = transform.Find(menuChildName + "diamL1").gameObject;
		diamAction = transform.Find(menuChildName + "diamL2").gameObject;
		
		for(int i=1;i<=7;i++)
		{
			// Base positions are recorded once for FX to offset from.
			ico[i] = transform.Find(menuChildName + "ico" + i);
			icoX[i] = ico[i].localPosition.x;
			icoY[i] = ico[i].localPosition.y;
			icoZ[i] = ico[i].localPosition.z;		
		}
	}
}
