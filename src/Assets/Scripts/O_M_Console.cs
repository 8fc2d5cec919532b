/*
 * Runs the in-game console overlay. Each Update turns Escape, lost focus or a cursor click into a
 * button name and dispatches it in O_Clicked. It then refreshes the widgets for the current
 * O_Gameplay.gameType, and finally the score, the time bar and the coin display. Start finds every
 * console child by path and stores it in a static field, so the static helpers such as
 * U_M_Console, O_TaskIcon and D_CursorMagicDevices only work after Start has run. U_M_Console
 * prepares the console for a level by choosing which groups are visible and resetting the time
 * bar, scale and score cache. Shared state lives in O_Gameplay and O_Level statics, which this
 * class both reads and writes.
 */
using System.Collections.Generic;
using UnityEngine;

public class O_M_Console : MonoBehaviour {

	/// <summary>
	/// These constants are child object names. O_Clicked compares the clicked object's name against
	/// them, so renaming a child in the scene breaks its button unless the constant changes too.
	/// </summary>
	public const string bMenuName = "bMenu";
	public const string bMagic1Name = "bMagic1";
	public const string bMagic2Name = "bMagic2";
	public const string bMagic3Name = "bMagic3";
	public const string bMagic4Name = "bMagic4";
	public const string bSpell1Name = "bSpell1";
	public const string bSpell2Name = "bSpell2";
	public const string bSpell3Name = "bSpell3";
	public const string bSpell4Name = "bSpell4";
	public const string bCoinName = "bCoin";
	public const string bHelpName = "bHelp";
	/// <summary>
	/// The hint button's constant holds the name of the gold child. Start adds a collider to that
	/// child so it can be clicked.
	/// </summary>
	public const string bHintName = "bHintGold";
	
	public const string timeBarDName = "TimeBarD";
	
	public const string bLevelNextName = "bLevelNext";
	public const string bLevelPrevName = "bLevelPrev";
	public const string bTimePlusName = "bTimePlus";
	public const string bTimeMinusName = "bTimeMinus";
	public const string bFinishLevelName = "bFinishLevel";
	public const string bFullAmmoName = "bFullAmmo";
	
	public static GameObject bMagic1_Galo1; public static GameObject bMagic1_Galo2; public static GameObject bMagic2_Galo1; public static GameObject bMagic2_Galo2; public static GameObject bMagic3_Galo1;
	public static GameObject bMagic3_Galo2; public static GameObject bCoin_Galo1; public static GameObject bCoin_Galo2; public static GameObject mana; public static GameObject border2;
	public static GameObject bSpell1_Galo; public static GameObject bSpell2_Galo; public static GameObject bSpell3_Galo; public static GameObject bSpell4_Galo; public static GameObject bMenu;
	public static GameObject bHelp; public static GameObject bMagic1; public static GameObject bMagic2; public static GameObject bMagic3; public static GameObject bMagic4;
	public static GameObject bCoin; public static GameObject textHOTask; public static GameObject timeBar; public static GameObject timeBarD; public static GameObject timeBarDiam;
	
	public static GameObject taskIcon1; public static GameObject taskIcon1_Text; public static GameObject scorePivot; public static GameObject demon;
	public static GameObject scale; public static GameObject scaleBody; public static GameObject scaleLeft1; public static GameObject scaleRight1; public static GameObject scaleLeft2;
	public static GameObject scaleRight2; public static GameObject scaleLeft3; public static GameObject scaleRight3; public static GameObject scaleLeft4; public static GameObject scaleRight4;
	
	public static GameObject bFinishLevel; public static GameObject bTimeMinus; public static GameObject bTimePlus; public static GameObject bLevelNext; public static GameObject bLevelPrev;
	public static GameObject bFullAmmo;
	
	public static GameObject textCoins; public static GameObject textTime; public static GameObject textScore; public static GameObject textLevelNumber;
	
	public static GameObject taskIcon3_1; public static GameObject taskIcon3_2; public static GameObject taskIcon3_1_Text; public static GameObject taskIcon3_2_Text;
	
	/// <summary>
	/// hintTime is the last time the hint charge grew. hintCharge runs from 0 to 100, and a hint
	/// can only be used at exactly 100.
	/// </summary>
	public static GameObject bHintBody; public static GameObject bHintGold; public static GameObject bHint; public static float hintTime; public static float hintCharge;
	
	public static GameObject bookClosed; public static GameObject bookOpen;
	public static GameObject bSpell1; public static GameObject bSpell2; public static GameObject bSpell3; public static GameObject bSpell4;
	
	/// <summary>
	/// These are the animation frame counters for the four spell buttons. bSpellCadrTime is the
	/// last time they advanced. A counter is not reset while its spell is unaffordable, so the loop
	/// resumes where it stopped.
	/// </summary>
	float bSpell1Cadr = 0; float bSpell2Cadr = 0; float bSpell3Cadr = 0; float bSpell4Cadr = 0; float bSpellCadrTime = 0;
	
	public static GameObject taskIconArtifact; public static Material taskIconArtifactMat;
	
	/// <summary>
	/// scaleAngle is the displayed tilt of the scale. scaleAngleD is the target it eases toward.
	/// </summary>
	public static float scaleAngle; public static float scaleAngleD;
	/// <summary>
	/// stringScore is the localised prefix put in front of the score number. AllText fills it.
	/// </summary>
	string clickedName = ""; string stringScore = "";
	
	/// <summary>
	/// This flag is recomputed in Update after O_Clicked has run. O_Clicked therefore always sees
	/// the previous frame's value.
	/// </summary>
	public bool findMenuObClone = false;
	public static float globalAlpha; public static float globalAlphaD;
	public static float demonY = 0f;
	/// <summary>
	/// These are the animation and blink timers for the time bar: the diamond frame index and its
	/// tick time, the blink and alarm timestamps, and the smoothed roll angle used to wobble full
	/// magic buttons.
	/// </summary>
	int timeBarDiamCadr = 0; float timeBarDiamCadrTime = 0; float timeBarTime2 = 0; float timeBarTime3 = 0; float mdRoll = 0; float mdRollD = 0; bool timeBarDiamBlink = false;
	public float amountCadrColumn; public float amountCadrString;
	public float uuu; public float vvv; public float texWidth; public float texHeight; bool localFocus = false;
	public float uuu2; public float vvv2;
	/// <summary>
	/// timeGameplay counts elapsed level seconds up toward timeLevel. scaleTimeBar is the remaining
	/// fraction, from 0 to 1. gamePause records when focus was lost.
	/// </summary>
	public static float timeGameplay; public static float timeLevel; public static float timeDelta; public static float scaleTimeBar; public static float gamePause = 0f;
	/// <summary>
	/// These per-task flags are true once the completion sparks have fired, or when the task is
	/// hidden. They make each task's effect play only once.
	/// </summary>
	public static bool taskLevel1_Part = false; public static bool taskLevel2_Part = false; public static bool taskLevel3_1_Part = false; public static bool taskLevel3_2_Part = false; public static bool taskLevel3_3_Part = false;
	public static SpriteTextMesh taskIcon3_1_TextTM; public static SpriteTextMesh taskIcon3_2_TextTM;
	private static Dictionary<string, int> bt;
	/// <summary>
	/// This path prefix is used for console children nested under M_Console, as opposed to direct
	/// children such as the text objects.
	/// </summary>
	string menuChildName = "M_Console/";
	/// <summary>
	/// The order matters. Input is dispatched first, then the gameType-specific widgets update, and
	/// the score, time bar and coins always refresh last.
	/// </summary>
	void Update () {
		if (O_Gameplay.gameplayIsActive) {
			UMenu.ButtonLight(bMenu,1);
			UMenu.ButtonLight(bHelp,1);
			UMenu.ButtonLight(bCoin,2);
			
			// Focus() sets localFocus at the end of a frame. Losing focus therefore opens the
			// pause menu on the next frame, just as if the menu button had been clicked.
			if (Input.GetKeyDown(KeyCode.Escape) || localFocus) {
				clickedName = bMenuName;
				localFocus = false;
			} else {
				// O_Clicked clears globalClickedObject after handling most buttons, so the same
				// click is not dispatched again on the next frame.
				if(O_Cursor.globalClickedObject) {
					clickedName = O_Cursor.globalClickedObject.name;
				} else {
					clickedName = "";
				}
			}
			O_Clicked(clickedName);
		} //END if;
		findMenuObClone = false;
		// While either O_Menu clone flag is set, the menu button is ignored on the next frame.
		// This keeps a help or pause window from stacking on another one.
		if (O_Menu.findMenuObClonesVar || O_Menu.findMenuObClones2Var) {
			findMenuObClone = true;
		}
		Focus();
		// Type 0 gets the full set of mana, magic, task and scale widgets, and type 1 gets the
		// task text and hint charge. The listed types 4 to 11 do nothing extra here.
		switch (O_Gameplay.gameType) {
			case 0: 
				O_MD();
				O_TaskIcon();
				O_Scale();
				O_MD_Texture ();
			break;
			case 1:
				U_TaskHO();
				O_Hint();
			break;
			case 4://Bath 	
			case 5://OldWell 
			case 6://Mill 	
			case 7://PK 		
			case 8://Church 	
			case 9://Tavern 	
			case 11://Trap	
			break;
		}
		O_Score();
		O_TimeBar();
		O_Coins();		
	}	

	void Focus () {
		// Focus is only checked at menu level 100. Elsewhere localFocus keeps whatever value it
		// already has.
		if (O_Menu.menuLevel == 100) {
			if (!O_Audio.focus) {
				localFocus = true;
				gamePause = Time.time;
			} else {
				localFocus = false;
			}
		}		
	}
	void O_Score () {
		if (O_Menu.menuLevel == 100) {
			// The displayed score eases toward playerScoreTemp through CurveValue. The text is
			// rebuilt only when the value moved, and it shows the ceiling so a rising score never
			// displays a smaller whole number than it has reached.
			O_Gameplay.playerScore = Utilites.CurveValue(O_Gameplay.playerScore, O_Gameplay.playerScoreTemp, 5f);
			if (O_Gameplay.playerScore !=  O_Gameplay.playerScoreOLD) {
				O_Gameplay.playerScoreOLD  = O_Gameplay.playerScore;
				Utilites.U_Text (O_M_Console.textScore, stringScore + (Mathf.Ceil(O_Gameplay.playerScore)), mat.fontConsole);
			}
		} else {
			// Outside menu level 100 the score snaps straight to its target with no animation.
			O_Gameplay.playerScore =  O_Gameplay.playerScoreTemp;
		}
	}
	void O_Hint () {
		// The charge grows by at most 0.1 per frame, and only when more than 0.1 s has passed. At
		// frame rates above 10 fps that is about 1 point per second, so an empty charge needs
		// roughly 100 s to reach 100.
		if(Time.time - hintTime > 0.1) {
			hintTime = Time.time;
			hintCharge += 0.1f;
			if (hintCharge > 100) {hintCharge = 100;}
		}
		// The charge drives the vertical offset of the _Clouds texture. Charge 0 gives -0.5, 50
		// gives 0 and 100 gives 0.5.
		bHintBody.renderer.sharedMaterial.SetTextureOffset("_Clouds", new Vector2 (1f, hintCharge/100 - 0.5f));
		Utilites.EntityAlpha(bHintBody, globalAlpha);
	}

	void O_MD () {
	}
	
	/// <summary>
	/// The mana texture offset is mana/200, so 0 to 100 mana maps to 0 to 0.5. For example, 60 mana
	/// gives an offset of 0.3.
	/// </summary>
	void O_MD_Texture () {   // Производим манипуляции с текстурой, на поверхности консоли.
		O_Gameplay.amountMana = (int)(Utilites.FixValue(O_Gameplay.amountMana,0f,100f));
		Vector2 uv = new Vector2 (1f, O_Gameplay.amountMana/200f);
		mat.mana.SetTextureOffset("_SecondTex", uv);
		// AMMO
		if (Time.time - bSpellCadrTime > (0.04f)) {
			bSpellCadrTime = Time.time;
			if (O_Gameplay.amountMana >= 10) {
				bSpell1Cadr ++;
				if (bSpell1Cadr > 15) {bSpell1Cadr = 0;}				
				Utilites.SetTextureCadr (bSpell1, (int)(bSpell1Cadr + 8 + 1), true);
			} else {
				Utilites.SetTextureCadr (bSpell1, 1, true);
			}		
			
			if (O_Gameplay.amountMana >= 20) {
				bSpell2Cadr ++;
				if (bSpell2Cadr > 7) {bSpell2Cadr = 0;}				
				Utilites.SetTextureCadr (bSpell2, (int)(bSpell2Cadr + 24 + 1), true);
			} else {
				Utilites.SetTextureCadr (bSpell2, 2, true);
			}					
			
			if (O_Gameplay.amountMana >= 30) {
				bSpell3Cadr ++;
				if (bSpell3Cadr > 3) {bSpell3Cadr = 0;}				
				Utilites.SetTextureCadr (bSpell3, (int)(bSpell3Cadr + 4 + 1), true);
			} else {
				Utilites.SetTextureCadr (bSpell3, 3, true);
			}				
			
			if (O_Gameplay.amountMana >= 50) {
				bSpell4Cadr ++;
				if (bSpell4Cadr > 7) {bSpell4Cadr = 0;}				
				Utilites.SetTextureCadr (bSpell4, (int)(bSpell4Cadr + 32 + 1), true);
			} else {
				Utilites.SetTextureCadr (bSpell4, 4, true);
			}	
		}		
		// The mana and magic buttons fade with the console's globalAlpha.
		Utilites.EntityAlpha(mana, globalAlpha);
		Utilites.EntityAlpha(bMagic1, globalAlpha);
		Utilites.EntityAlpha(bMagic2, globalAlpha);
		Utilites.EntityAlpha(bMagic3, globalAlpha);		
		
		// AMMO
		O_Gameplay.amountLeaf = (int)(Utilites.FixValue(O_Gameplay.amountLeaf,-1f,100f));
		O_Gameplay.amountClover = (int)(Utilites.FixValue(O_Gameplay.amountClover,-1f,100f));
		O_Gameplay.amountFlower = (int)(Utilites.FixValue(O_Gameplay.amountFlower,-1f,100f));
		// Each magic amount maps to its button's _Clouds offset as amount/100 - 0.5. For example,
		// 30 gives -0.2.
		bMagic1.renderer.sharedMaterial.SetTextureOffset("_Clouds", new Vector2 (1f, (float)O_Gameplay.amountLeaf/100 - 0.5f));
		bMagic2.renderer.sharedMaterial.SetTextureOffset("_Clouds", new Vector2 (1f, (float)O_Gameplay.amountClover/100 - 0.5f));
		bMagic3.renderer.sharedMaterial.SetTextureOffset("_Clouds", new Vector2 (1f, (float)O_Gameplay.amountFlower/100 - 0.5f));
		// An amount of -1 means the resource is unavailable, so its button is deactivated. This
		// also removes its collider from clicks.
		if (O_Gameplay.amountLeaf == -1) {bMagic1.active = false;} else {bMagic1.active = true;}
		if (O_Gameplay.amountClover == -1) {bMagic2.active = false;} else {bMagic2.active = true;}
		if (O_Gameplay.amountFlower == -1) {bMagic3.active = false;} else {bMagic3.active = true;}
		
		// The target roll swings ±4 degrees at 2.2 rad/s and is smoothed by CurveValue. Only a
		// button whose resource is exactly 100, and so is usable, wobbles.
		mdRollD = 4 * Mathf.Sin(Time.time * 2.2f);
		mdRoll = Utilites.CurveValue (mdRoll, mdRollD, 2f);
		if (O_Gameplay.amountLeaf == 100) {
			bMagic1.transform.localEulerAngles = new Vector3(0f,0f,mdRoll);
		} else {
			bMagic1.transform.localEulerAngles = Vector3.zero;
		}
		if (O_Gameplay.amountClover == 100) {
			bMagic2.transform.localEulerAngles = new Vector3(0f,0f,mdRoll);
		} else {
			bMagic2.transform.localEulerAngles = Vector3.zero;
		}
		if (O_Gameplay.amountFlower == 100) {
			bMagic3.transform.localEulerAngles = new Vector3(0f,0f,mdRoll);
		} else {
			bMagic3.transform.localEulerAngles = Vector3.zero;
		}
		
		// The rotation step uses deltaTime, so the rings turn at 20 degrees per second whatever
		// the frame rate.
		float  galoInc = 20 * Time.deltaTime;
		// All rings are hidden each frame, and then only the ones for the selected cursor device
		// are shown. Devices 1 to 3 get two counter-rotating rings, and devices 11 to 14 get one.
		bMagic1_Galo1.renderer.enabled = false;bMagic1_Galo2.renderer.enabled = false;
		bMagic2_Galo1.renderer.enabled = false;bMagic2_Galo2.renderer.enabled = false;
		bMagic3_Galo1.renderer.enabled = false;bMagic3_Galo2.renderer.enabled = false;
		bSpell1_Galo.renderer.enabled = false;
		bSpell2_Galo.renderer.enabled = false;
		bSpell3_Galo.renderer.enabled = false;
		bSpell4_Galo.renderer.enabled = false;
		switch (O_Gameplay.cursorMagicDeviceTip) {
			case 1:
				bMagic1_Galo1.renderer.enabled = true;
				bMagic1_Galo2.renderer.enabled = true;
				bMagic1_Galo1.transform.Rotate(0, 0, galoInc);
				bMagic1_Galo2.transform.Rotate(0, 0, -galoInc);
			break;
			case 2:
				bMagic2_Galo1.renderer.enabled = true;
				bMagic2_Galo2.renderer.enabled = true;
				bMagic2_Galo1.transform.Rotate(0, 0, galoInc);
				bMagic2_Galo2.transform.Rotate(0, 0, -galoInc);
			break;
			case 3:
				bMagic3_Galo1.renderer.enabled = true;
				bMagic3_Galo2.renderer.enabled = true;
				bMagic3_Galo1.transform.Rotate(0, 0, galoInc);
				bMagic3_Galo2.transform.Rotate(0, 0, -galoInc);
			break;
			case 11:
				bSpell1_Galo.renderer.enabled = true;
				bSpell1_Galo.transform.Rotate(0, 0, galoInc);
			break;
			case 12:
				bSpell2_Galo.renderer.enabled = true;
				bSpell2_Galo.transform.Rotate(0, 0, galoInc);
			break;
			case 13:
				bSpell3_Galo.renderer.enabled = true;
				bSpell3_Galo.transform.Rotate(0, 0, galoInc);
			break;
			case 14:
				bSpell4_Galo.renderer.enabled = true;
				bSpell4_Galo.transform.Rotate(0, 0, galoInc);
			break;
		}
	}
	
	
	void O_TimeBar () {
		// Only gameType 0 has a level phase. Other types use 100, which always passes the 100 to
		// 160 range check below.
		float levelBeh = 0f;
		switch (O_Gameplay.gameType) {
			case 0: levelBeh = O_Level.levelBeh; break;
			default: levelBeh = 100f; break;
		}				
		// Time is counted in fixed 0.04 s ticks, with at most one tick per frame. Below 25 fps the
		// counted gameplay time therefore falls behind wall-clock time. The diamond animation
		// frame cycles 1 to 32 on the same tick.
		if (Time.time - timeBarDiamCadrTime > (0.04f)) {
			timeBarDiamCadrTime = Time.time;
			timeBarDiamCadr ++;
			if (timeBarDiamCadr > 32) {timeBarDiamCadr = 1;}
			Utilites.SetTextureCadr (timeBarDiam,timeBarDiamCadr);
			if (O_Gameplay.gameplayIsActive && !O_Gameplay.timeFreeze) {
				// The level clock runs only while the level phase is in the 100 to 160 range. The
				// time spent recorded for results keeps counting outside it.
				if (levelBeh >= 100 && levelBeh < 160) {
					timeGameplay += 0.04f;
				}
				O_M_LevelResult.timeSpent += 0.04f;
			}
		}
		timeBarDiam.transform.Rotate (0f, 0f, 20*Time.deltaTime);

		// The bar eases toward the remaining fraction and is then limited to 0..1. With timeLevel
		// 120 and timeGameplay 90 the target is 0.25.
		scaleTimeBar = Utilites.CurveValue(scaleTimeBar,(timeLevel - timeGameplay) / timeLevel,10.001f);
		scaleTimeBar = Utilites.FixValue(scaleTimeBar,0,1);
		// A full bar sits at x = -4.8 and an empty one at -2.5. A fraction of 0.25 gives -3.075.
		float xx = -2.5f - scaleTimeBar*2.3f;
		float yy = -3.555f;
		float zz = -2.85f;		
		timeBar.transform.localPosition = new Vector3(xx,yy,zz);
		timeBarD.transform.localPosition = new Vector3(xx,yy,-1.5f);		
		// The warning applies only under 10 % remaining, on difficulty 2, during active unfrozen
		// play at menu level 100. The time text toggles every 0.2 s and the alarm repeats every
		// 0.6 s.
		if (scaleTimeBar < 0.1f && O_Gameplay.gameplayIsActive && !O_Gameplay.timeFreeze && O_Menu.menuLevel == 100 && O_Gameplay.playerDifficulty == 2) {
			if (Time.time - timeBarTime3 > 0.2f) {
				timeBarTime3 = Time.time;
				timeBarDiamBlink = !timeBarDiamBlink;
				textTime.renderer.enabled = timeBarDiamBlink;
			}
			if (Time.time - timeBarTime2 > 0.6f) {
				timeBarTime2 = Time.time;
				O_Audio.soundSource.PlayOneShot(O_Audio.TimeAlrm);			
			}
		} else {
			// Forcing the text visible here keeps it from staying hidden if the warning stops
			// mid-blink.
			textTime.renderer.enabled = true;
		}
	}
	
	private void O_Scale () {
		float Angle = 30;
		// Collected pieces over required pieces is mapped onto -30..+30 degrees. No pieces gives
		// -30, and all pieces gives +30.
		scaleAngleD = (O_Level.taskLevel3_1 + O_Level.taskLevel3_2)/O_Level.taskLevelWasPieces * (Angle *2) - Angle;
		scaleAngle = Utilites.CurveValue(scaleAngle,scaleAngleD, 1);
		scale.transform.eulerAngles = new Vector3(0,0,scaleAngle);
		Vector3 v3=new Vector3(0,0,0);
		scaleLeft1.renderer.enabled = false;scaleLeft2.renderer.enabled = false;scaleLeft3.renderer.enabled = false;scaleLeft4.renderer.enabled = false;
		scaleRight1.renderer.enabled = false;scaleRight2.renderer.enabled = false;scaleRight3.renderer.enabled = false;scaleRight4.renderer.enabled = false;
		
		// These pans are children of the scale, and this sets their world rotation. Resetting it
		// to zero keeps them upright while the parent tilts.
		scaleLeft1.transform.eulerAngles=v3;scaleLeft2.transform.eulerAngles=v3;scaleLeft3.transform.eulerAngles=v3;scaleLeft4.transform.eulerAngles=v3;
		scaleRight1.transform.eulerAngles=v3;scaleRight2.transform.eulerAngles=v3;scaleRight3.transform.eulerAngles=v3;scaleRight4.transform.eulerAngles=v3;
		// sA shifts the tilt into 0..60. Each 15-degree band shows one left/right pair whose
		// indices add up to 5. For example, sA 0 shows Left4 and Right1, and sA 60 shows Left1 and
		// Right4.
		float sA = Angle + scaleAngle;
		if (sA <= 15) {
			scaleLeft4.renderer.enabled = true;
			scaleRight1.renderer.enabled = true;
		}
		if (sA >15 && sA <= 30) {
			scaleLeft3.renderer.enabled = true;
			scaleRight2.renderer.enabled = true;
		}
		if (sA >30 && sA <= 45) {
			scaleLeft2.renderer.enabled = true;
			scaleRight3.renderer.enabled = true;
		}
		if (sA > 45 && sA <= 61) {
			scaleLeft1.renderer.enabled = true;
			scaleRight4.renderer.enabled = true;
		}
	}

	public static void O_TaskIcon () {
		string t3_1;
		// A zero count shows the "^" string in place of a number. It also triggers the one-time
		// sparks for that task, and the returned flag is stored so they do not repeat.
		if (O_Level.taskLevel3_1 == 0) {t3_1 = "^"; taskLevel3_1_Part =C_TaskIconParticle(taskLevel3_1_Part, taskIcon3_1_Text); } else {t3_1 = "" + (O_Level.taskLevel3_1);}
		string t3_2;
		if (O_Level.taskLevel3_2 == 0) {t3_2 = "^"; taskLevel3_2_Part =C_TaskIconParticle(taskLevel3_2_Part, taskIcon3_2_Text);} else {t3_2 = "" + (O_Level.taskLevel3_2);}
		
		string t1;
		// The first task shows the ratio of amountBlock to createdBlock as a rounded-up
		// percentage.
		if (O_Level.amountBlock == 0) {t1 = "^"; taskLevel1_Part = C_TaskIconParticle(taskLevel1_Part, taskIcon1_Text);} else {t1 = "" + ((int)Mathf.Ceil(100 * (O_Level.amountBlock / O_Level.createdBlock))) + "%";}
		Utilites.U_Text (taskIcon1_Text, t1, mat.fontConsole);		
			
		Utilites.U_Text (taskIcon3_1_Text, t3_1, mat.fontConsole);
		Utilites.U_Text (taskIcon3_2_Text, t3_2, mat.fontConsole);		
	}
	public static bool C_TaskIconParticle (bool permit, GameObject obj) {
		// Sparks and the sound are held back until 2 s after O_Level.timeCr. Once permit is true
		// it is returned unchanged, so the effect fires once per reset in U_TaskIcon.
		if (Time.time - O_Level.timeCr > 2) { 
			if(!permit) {
				permit = true;
				Create.Sparks(obj, 10);
				O_Audio.soundSource.PlayOneShot(O_Audio.Dev05_EN);			
			}
		}
		return permit;
	}
	
	public static void U_TaskIcon () {
		// All flags are cleared for a new level. The flag of a hidden task is then set to true so
		// its sparks can never fire.
		taskLevel1_Part = false;taskLevel3_1_Part = false;taskLevel3_2_Part = false;
		if (O_Level.taskLevel3_1_Tip > 0) {
			taskIcon3_1.renderer.enabled = true;taskIcon3_1_Text.renderer.enabled = true;
		} else {
			taskIcon3_1.renderer.enabled = false;taskIcon3_1_Text.renderer.enabled = false;
			taskLevel3_1_Part = true;
		}
		if (O_Level.taskLevel3_2_Tip > 0) {
			taskIcon3_2.renderer.enabled = true;taskIcon3_2_Text.renderer.enabled = true;
		} else {
			taskIcon3_2.renderer.enabled = false;taskIcon3_2_Text.renderer.enabled = false;
			taskLevel3_2_Part = true;
		}
		// The task icon frames come from O_Level.SetTipPieces for each task's tip value.
		Utilites.SetTextureCadr (taskIcon3_1, O_Level.SetTipPieces((int)O_Level.taskLevel3_1_Tip));
		Utilites.SetTextureCadr (taskIcon3_2, O_Level.SetTipPieces((int)O_Level.taskLevel3_2_Tip));
		Utilites.U_Text (taskIcon3_1_Text, "" + O_Level.taskLevel3_1, mat.fontConsole);
		Utilites.U_Text (taskIcon3_2_Text, "" + O_Level.taskLevel3_2, mat.fontConsole);
		
		if (O_Level.taskLevel1 == 1) {
			taskIcon1.renderer.enabled = true;taskIcon1_Text.renderer.enabled = true;
		} else {
			taskIcon1.renderer.enabled = false;taskIcon1_Text.renderer.enabled = false;
			taskLevel1_Part = true;
		}		
	}


	void O_Clicked (string name) {
		switch (name) {
			case bMenuName:
				// In gameType 0, pause is only allowed while the level phase is between 100 and
				// 160. Opening pause also drops any held cursor device through
				// D_CursorMagicDevices.
				if (!findMenuObClone && O_Gameplay.gameplayIsActive) {
					switch (O_Gameplay.gameType) {
						case 0:
							if (O_Level.levelBeh >=100 && O_Level.levelBeh < 160) {
								O_M_GamePause.U_M_GamePause ();
								UMenu.MenuOb (null, O_Menu.M_GamePause, "Down", 91);D_CursorMagicDevices();
							}
						break;
						default:
							O_M_GamePause.U_M_GamePause ();
							UMenu.MenuOb (null, O_Menu.M_GamePause, "Down", 91);D_CursorMagicDevices();
						break;
					}
				}
				O_Cursor.globalClickedObject = null;		
			break;
			case bHelpName:
				switch (O_Gameplay.gameType) {
					case 0://Match3
						if (O_Level.levelBeh >=100 && O_Level.levelBeh<160) {
							// Setting this flag makes the next Update raise findMenuObClone, which
							// stops the menu button from opening pause over the help window.
							O_Menu.findMenuObClonesVar = true;
							O_M_Help.U_M_Help();
							UMenu.MenuOb (null, O_Menu.M_Help, "Down", 95);;
						}
						break;
					default:
						Create.Tips (O_Gameplay.currentTips, true);
					break;
				}				
				O_Cursor.globalClickedObject = null;		
			break;
			case bHintName:
				// None of the resource buttons react while O_Gameplay.shortMessages is true.
				if (!O_Gameplay.shortMessages) {
					switch (O_Gameplay.cursorMagicDeviceTip) {
						case 5://Spelling Brush								
							O_ClickCoin(20);
						break;
						default:
							// A hint can only be used at full charge. Anything below 100 plays the
							// refusal sound.
							if (hintCharge == 100f) {
								Create.HintHO();
								Create.Sparks(O_Menu.cursor, 110);								
							} else {
								O_Audio.soundSource.PlayOneShot(O_Audio.menu_No);
							}
						break;
					}				
				} //ENd SHORT MESSAGES
				O_Cursor.globalClickedObject = null;		
			break;
			
			case bMagic1Name:
				if (!O_Gameplay.shortMessages) {
					switch (O_Gameplay.cursorMagicDeviceTip) {
						// While device 5 is held, clicking a resource spends coins on it through
						// O_ClickCoin instead of selecting it. The argument picks the resource: 1
						// to 3 for magic, 10 for any spell, 20 for the hint and 5 for the time
						// bar.
						case 5://Spelling Brush								
							O_ClickCoin(1);
						break;
						default:
							// A magic device can be selected only when its amount is exactly 100.
							// Selecting the already-held device drops it again.
							if (O_Gameplay.amountLeaf == 100) {							
								EnableCursorMagicDevices(1);					
							}
						break;
					}				
				} //ENd SHORT MESSAGES
				O_Cursor.globalClickedObject = null;		
			break;
			case bMagic2Name:
				if (!O_Gameplay.shortMessages) {
					switch (O_Gameplay.cursorMagicDeviceTip) {
						case 5://Spelling Brush								
							O_ClickCoin(2);
						break;
						default:
							if (O_Gameplay.amountClover == 100) {							
								EnableCursorMagicDevices(2);					
							}
						break;
					}
				}	 //ENd SHORT MESSAGES
				O_Cursor.globalClickedObject = null;		
			break;
			case bMagic3Name:
				if (!O_Gameplay.shortMessages) {
					switch (O_Gameplay.cursorMagicDeviceTip) {
						case 5://Spelling Brush								
							O_ClickCoin(3);
						break;
						default:
							if (O_Gameplay.amountFlower == 100) {							
								EnableCursorMagicDevices(3);					
							}
						break;
					}
				}	 //ENd SHORT MESSAGES
				O_Cursor.globalClickedObject = null;		
			break;
			case bSpell1Name:
				if (!O_Gameplay.shortMessages) {
					switch (O_Gameplay.cursorMagicDeviceTip) {
						case 5://Spelling Brush								
							O_ClickCoin(10);
						break;
						default:
							// A spell device can be picked when mana reaches that spell's cost.
							// The costs are 10, 20, 30 and 50, the same thresholds that animate
							// the spell buttons.
							if (O_Gameplay.amountMana >= 10) {							
								EnableCursorMagicDevices(11);					
							}	
						break;
					}
				}	 //ENd SHORT MESSAGES
				O_Cursor.globalClickedObject = null;		
			break;
			case bSpell2Name:
				if (!O_Gameplay.shortMessages) {
					switch (O_Gameplay.cursorMagicDeviceTip) {
						case 5://Spelling Brush								
							O_ClickCoin(10);
						break;
						default:	
							if (O_Gameplay.amountMana >= 20) {							
								EnableCursorMagicDevices(12);					
							}						
						break;
					}
				}	 //ENd SHORT MESSAGES
				O_Cursor.globalClickedObject = null;		
			break;
			case bSpell3Name:
				if (!O_Gameplay.shortMessages) {
					switch (O_Gameplay.cursorMagicDeviceTip) {
						case 5://Spelling Brush								
							O_ClickCoin(10);
						break;
						default:
							if (O_Gameplay.amountMana >= 30) {							
								EnableCursorMagicDevices(13);					
							}
						break;
					}
				}	 //ENd SHORT MESSAGES
				O_Cursor.globalClickedObject = null;		
			break;
			case bSpell4Name:
				if (!O_Gameplay.shortMessages) {
					switch (O_Gameplay.cursorMagicDeviceTip) {
						case 5://Spelling Brush								
							O_ClickCoin(10);
						break;
						default:
							if (O_Gameplay.amountMana >= 50) {							
								EnableCursorMagicDevices(14);					
							}							
						break;
					}
				}	 //ENd SHORT MESSAGES
				O_Cursor.globalClickedObject = null;		
			break;
			case bCoinName:
				if (!O_Gameplay.shortMessages) {
					if (O_Gameplay.amountCouns >= 10) { // Только если у игрока есть как минимум 10 монет.
						EnableCursorMagicDevices(5);					
					}	
				}	 //ENd SHORT MESSAGES
				O_Cursor.globalClickedObject = null;		
			break;
			case timeBarDName: //если таймбар нажат, а в руках графическая взрывчатка
				switch (O_Gameplay.cursorMagicDeviceTip) {
					case 5://Spelling Brush								
						O_ClickCoin(5);
					break;
					default:
					break;
				}			
			break;
			default:
			break;
		}
	}
	void O_ClickCoin (int tip) {
		GameObject temMag = null;
		switch (tip) { // Решаем, какое именно оружие было использовано.
			// This removes 10 s of elapsed time. With timeLevel 120 and timeGameplay 90, the
			// remaining fraction rises from 0.25 to about 0.33.
			case 5: timeGameplay -= 10; temMag = timeBarD; break;
			case 1: //start case;
				// A full resource is refused with a sound. temMag stays null, so no coins are
				// charged.
				if (O_Gameplay.amountLeaf != 100) {O_Gameplay.amountLeaf += 10;temMag = bMagic1;}
				else {O_Audio.soundSource.PlayOneShot(O_Audio.menu_No);}
			break;			
			case 2:
				if (O_Gameplay.amountClover != 100) {O_Gameplay.amountClover += 10;temMag = bMagic2;}
				else {O_Audio.soundSource.PlayOneShot(O_Audio.menu_No);}
			break;
			case 3:
				if (O_Gameplay.amountFlower != 100) {O_Gameplay.amountFlower += 10;temMag = bMagic3;}
				else {O_Audio.soundSource.PlayOneShot(O_Audio.menu_No);}
			break; //end case;
			case 20:
				// This tops the hint charge up to 100 only if it was below 100.
				if (hintCharge < 100) {hintCharge = 100;temMag = bHint;} else {O_Audio.soundSource.PlayOneShot(O_Audio.menu_No);}
			break;
			case 10:
				if (O_Gameplay.amountMana < 100) {
					O_Audio.soundSource.PlayOneShot(O_Audio.bonusMana2);
					O_Gameplay.amountMana += 10;
					Create.FlyMana (mana, 10);temMag = mana;
				} else {O_Audio.soundSource.PlayOneShot(O_Audio.menu_No);}
			break;			
		}
		// Coins are charged only when something was applied. Every successful purchase costs 10
		// coins, drops the held coin device and sparks at the cursor.
		if (temMag != null) {
			Create.Sparks(O_Menu.cursor,100);
			D_CursorMagicDevices();
			O_Audio.soundSource.PlayOneShot(O_Audio.FX_Coin);
			O_Gameplay.amountCouns -= 10;
		}
	}
	void EnableCursorMagicDevices (int tip) {
		// This toggles the device. Clicking the held device clears it. For any other device, the
		// old one is destroyed first, because D_CursorMagicDevices resets cursorMagicDeviceTip to
		// 0 and would erase the new value if it ran after the assignment.
		if (O_Gameplay.cursorMagicDeviceTip == tip) {
			O_Gameplay.cursorMagicDeviceTip = 0;D_CursorMagicDevices();
		} else {
			D_CursorMagicDevices();O_Gameplay.cursorMagicDeviceTip = tip; Create.CursorMagicDevices(tip);
		}		
	}
	public static void D_CursorMagicDevices () {
		// The tip is cleared, and then every level child named curMagicDevice receives an
		// ApplyDamage message to remove itself.
		O_Gameplay.cursorMagicDeviceTip = 0;
		foreach (Transform child in O_Gameplay.level.transform) {
			GameObject ob = child.gameObject;
			if (ob.name == "curMagicDevice") { ob.SendMessage("ApplyDamage");}
		}	
	}
	public static void O_Coins () {
		int temTip = 0; string coi = "";
		// Coins are kept within 0..999 by FixValue.
		O_Gameplay.amountCouns = (int)(Utilites.FixValue(O_Gameplay.amountCouns,0,999));
		// The count is grouped into four frame offsets: up to 3, 4 to 6, 7 to 9, and 10 or more.
		// For example, 7 coins gives offset 2 and frame 188.
		if (O_Gameplay.amountCouns <=3) {temTip = 0;} else if (O_Gameplay.amountCouns <= 6) {temTip = 1;} else if (O_Gameplay.amountCouns <= 9) {temTip = 2;} else if (O_Gameplay.amountCouns > 9) {temTip = 3;}
		switch (O_Gameplay.amountCouns) { //В зависимости от кол-ва монет, выбираем нужную текстуру и формируем строку
			// With no coins the icon is hidden and the text is empty.
			case 0: coi = ""; bCoin.renderer.enabled = false; break;
			default: 
				bCoin.renderer.enabled = true;
				coi = "" + O_Gameplay.amountCouns; Utilites.SetTextureCadr (bCoin, 186 + temTip); 
			break;
		}		
		Utilites.U_Text (textCoins, coi, mat.fontConsole);
		float scaleUI;
		switch (O_Gameplay.gameType) {
			case 0:
				// In gameType 0 the coin text scale follows the product of the console and level
				// alpha values, so it shrinks as they fade. Its width is always half its height.
				scaleUI = globalAlpha * O_Level.globalAlpha;
				textCoins.transform.localScale = new Vector3(scaleUI*0.5f,scaleUI,scaleUI);
			break;
			case 1:
			case 4:
			case 5:
			case 6:
			case 7:
			case 8:
			case 9:
			case 11:
				scaleUI = 1f;
				textCoins.transform.localScale = new Vector3(scaleUI*0.5f,scaleUI,scaleUI);
				// bCoin uses mat.blocks as its shared material, which is set in Start. Changing
				// this colour therefore fades the coin icon and anything else sharing that
				// material.
				mat.blocks.color = new Color (1f,1f, 1f, globalAlpha);
			break;
		}

		float galoInc = 20 * Time.deltaTime;
		// The two coin rings show and counter-rotate only while device 5 is held.
		bCoin_Galo1.renderer.enabled = false;bCoin_Galo2.renderer.enabled = false;
		switch (O_Gameplay.cursorMagicDeviceTip) {
			case 5:
				bCoin_Galo1.renderer.enabled = true;
				bCoin_Galo2.renderer.enabled = true;
				bCoin_Galo1.transform.Rotate(0, 0, galoInc);
				bCoin_Galo2.transform.Rotate(0, 0, -galoInc);	
			break;
		}
	}
	public static void U_TaskHO () {
		// The task text is O_LevelHO.levelTask concatenated with O_LevelHO.amountNecHO.
		Utilites.U_Text (O_M_Console.textHOTask, O_LevelHO.levelTask + O_LevelHO.amountNecHO, mat.fontConsole);
	}
	
	public static void HS_ConsoleElements (bool h) {
		// true shows the gameType 0 widgets and hides the task text and hint parts, and false does
		// the reverse. HS_Match3Elements then narrows the true case by level.
		O_M_Console.textHOTask.active = !h;
		O_M_Console.bHintBody.active = !h;
		O_M_Console.bHintGold.active = !h;
		O_M_Console.bHint.active = !h;
		
		O_M_Console.bMagic1.active = h;
		O_M_Console.bMagic2.active = h;
		O_M_Console.bMagic3.active = h;
		O_M_Console.mana.active = h;
//Galos		
		O_M_Console.bMagic1_Galo1.active = h;
		O_M_Console.bMagic1_Galo2.active = h;
		O_M_Console.bMagic2_Galo1.active = h;
		O_M_Console.bMagic2_Galo2.active = h;
		O_M_Console.bMagic3_Galo1.active = h;
		O_M_Console.bMagic3_Galo2.active = h;
		O_M_Console.bSpell1_Galo.active = h;
		O_M_Console.bSpell2_Galo.active = h;
		O_M_Console.bSpell3_Galo.active = h;
		O_M_Console.bSpell4_Galo.active = h;
		O_M_Console.taskIconArtifact.active = h;
		O_M_Console.taskIcon1.active = h;
		O_M_Console.taskIcon1_Text.active = h;
		O_M_Console.taskIcon3_1.active = h;
		O_M_Console.taskIcon3_2.active = h;
		O_M_Console.taskIcon3_1_Text.active = h;
		O_M_Console.taskIcon3_2_Text.active = h;
		O_M_Console.demon.active = h;
		O_M_Console.border2.active = h;
		O_M_Console.scale.active = h;
		O_M_Console.scaleBody.active = h;
		O_M_Console.scaleLeft1.active = h;
		O_M_Console.scaleLeft2.active = h;
		O_M_Console.scaleLeft3.active = h;
		O_M_Console.scaleLeft4.active = h;
		O_M_Console.scaleRight1.active = h;
		O_M_Console.scaleRight2.active = h;
		O_M_Console.scaleRight3.active = h;
		O_M_Console.scaleRight4.active = h;
		O_M_Console.bookClosed.active = h;
		O_M_Console.bookOpen.active = h;
		O_M_Console.mana.active = h;
		O_M_Console.bSpell1.active = h;
		O_M_Console.bSpell2.active = h;
		O_M_Console.bSpell3.active = h;
		O_M_Console.bSpell4.active = h;
	}
	
	public static void HS_Match3Elements () {
		O_M_Console.bookClosed.active = false;
		O_M_Console.bookOpen.active = false;
		O_M_Console.mana.active = false;
		O_M_Console.bSpell1.active = false;
		O_M_Console.bSpell2.active = false;
		O_M_Console.bSpell3.active = false;
		O_M_Console.bSpell4.active = false;
		// Widgets unlock by level number. The closed book shows for levels 5 to 8, the open book
		// and mana from 9, the magic buttons from 3, 11 and 23, and the spells from 19, 27, 33 and
		// 45. The magic buttons are only switched on here. O_MD_Texture later hides any whose
		// amount is -1.
		if (O_Gameplay.currentLevel >= 5 && O_Gameplay.currentLevel < 9) {O_M_Console.bookClosed.active = true;}
		if (O_Gameplay.currentLevel >= 9) {
			O_M_Console.bookOpen.active = true;
			O_M_Console.mana.active = true;
		}
		if (O_Gameplay.currentLevel >= 3) {O_M_Console.bMagic1.active = true;}
		if (O_Gameplay.currentLevel >= 11) {O_M_Console.bMagic2.active = true;}
		if (O_Gameplay.currentLevel >= 23) {O_M_Console.bMagic3.active = true;}
		
		if (O_Gameplay.currentLevel >= 19) {O_M_Console.bSpell1.active = true;}
		if (O_Gameplay.currentLevel >= 27) {O_M_Console.bSpell2.active = true;}
		if (O_Gameplay.currentLevel >= 33) {O_M_Console.bSpell3.active = true;}
		if (O_Gameplay.currentLevel >= 45) {O_M_Console.bSpell4.active = true;}
	}
	
	public static void U_M_Console () {
		O_M_Console.O_Coins ();
		// The bar is set directly rather than eased, so it does not slide from its old value at
		// level start.
		scaleTimeBar = (O_M_Console.timeLevel - O_M_Console.timeGameplay)/O_M_Console.timeLevel;
		O_M_Console.bMagic1_Galo1.renderer.enabled = false;O_M_Console.bMagic1_Galo2.renderer.enabled = false;
		O_M_Console.bMagic2_Galo1.renderer.enabled = false;O_M_Console.bMagic2_Galo2.renderer.enabled = false;
		O_M_Console.bMagic3_Galo1.renderer.enabled = false;O_M_Console.bMagic3_Galo2.renderer.enabled = false;
		O_M_Console.bSpell1_Galo.renderer.enabled = false;
		O_M_Console.bSpell2_Galo.renderer.enabled = false;
		O_M_Console.bSpell3_Galo.renderer.enabled = false;
		O_M_Console.bSpell4_Galo.renderer.enabled = false;
		switch (O_Gameplay.gameType) {
			case 0:
				// HS_ConsoleElements must run before HS_Match3Elements, because the level gates
				// switch off parts that the first call enabled.
				O_M_Console.HS_ConsoleElements (true);
				O_M_Console.HS_Match3Elements ();
				O_M_Console.U_TaskIcon ();
				// Both angles start at 30, so the scale begins tilted fully and shows Left1 and
				// Right4 until the first O_Scale call eases it toward the real ratio.
				O_M_Console.scaleAngle = 30;
				O_M_Console.scaleAngleD = 30;
			break;
			case 1:
				O_M_Console.HS_ConsoleElements (false);
				O_M_Console.U_TaskHO ();
			break;
			case 4:
			case 5:
			case 6:
			case 7:
			case 8:
			case 9:
			case 11:
				O_M_Console.HS_ConsoleElements (false);
				O_M_Console.bHintBody.active = false;
				O_M_Console.bHintGold.active = false;
				O_M_Console.bHint.active = false;				
			break;

		}
		Utilites.U_Text (O_M_Console.textLevelNumber, "" + Mathf.Ceil(O_Gameplay.currentLevel), mat.fontConsole);		
		// No real score equals -999, so O_Score sees a change on the next frame and redraws the
		// score text.
		O_Gameplay.playerScoreOLD = -999;
		
		// The cheat buttons are shown only when O_Menu.cheats is set.
		if (O_Menu.cheats) {
			O_M_Console.bLevelNext.active = true;
			O_M_Console.bLevelPrev.active = true;
			O_M_Console.bTimePlus.active = true;
			O_M_Console.bTimeMinus.active = true;
			O_M_Console.bFinishLevel.active = true;
			O_M_Console.bFullAmmo.active = true;
		} else {
			O_M_Console.bLevelNext.active = false;
			O_M_Console.bLevelPrev.active = false;
			O_M_Console.bTimePlus.active = false;
			O_M_Console.bTimeMinus.active = false;
			O_M_Console.bFinishLevel.active = false;
			O_M_Console.bFullAmmo.active = false;
		}		
	}
	
	void AllText () { //Текст в сцене
		Utilites.SetText (bMenuName, this.gameObject, "buttonMenu", mat.fontConsole);
		Utilites.SetText (bHelpName, this.gameObject, "textbHelp", mat.fontConsole);
		Utilites.SetText ("textScore", this.gameObject, "textScore", mat.fontConsole);
		
		Utilites.SetText ("bHint", this.gameObject, "buttonHint", mat.fontConsole);
		// The hint label takes its scale from the localised tips table, with the width at half the
		// height like the other console text.
		float scaleUI = (float)(text.tips["buttonHintScale"]);
		this.gameObject.transform.Find("bHint").gameObject.transform.localScale = new Vector3(scaleUI*0.5f,scaleUI,scaleUI);
		Utilites.SetText ("textTime", this.gameObject, "textTime", mat.fontConsole);
		Utilites.SetText ("textLevel", this.gameObject, "textLevel", mat.fontConsole);
		
		// O_Score uses this prefix every time it rebuilds the score text.
		stringScore = (string)text.tips["textScore"];
	}
	void Start () {
		// The console is moved to local z -5.
		this.transform.localPosition = new Vector3(0, 0, - 5);
		AllText ();
		globalAlphaD = 1f;
		
		// These are defaults until a level sets them: 120 s of level time, no elapsed time, and
		// the bar half full.
		timeGameplay = 0f; timeLevel = 120f;scaleTimeBar = 0.5f;
		
		bMenu = UMenu.SetButton(this.gameObject,"", bMenuName);
		bHelp = UMenu.SetButton(this.gameObject,"", bHelpName);
		
		bMagic1 = UMenu.SetButton(this.gameObject,menuChildName, bMagic1Name);
		bMagic2 = UMenu.SetButton(this.gameObject,menuChildName, bMagic2Name);
		bMagic3 = UMenu.SetButton(this.gameObject,menuChildName, bMagic3Name);
		bMagic4 = UMenu.SetButton(this.gameObject,menuChildName, bMagic4Name);

		bSpell1 = UMenu.SetButton(this.gameObject,menuChildName, bSpell1Name);
		bSpell2 = UMenu.SetButton(this.gameObject,menuChildName, bSpell2Name);
		bSpell3 = UMenu.SetButton(this.gameObject,menuChildName, bSpell3Name);
		bSpell4 = UMenu.SetButton(this.gameObject,menuChildName, bSpell4Name);
		
		bCoin = UMenu.SetButton(this.gameObject,menuChildName, bCoinName);
		// The coin button is given mat.blocks as its shared material, which O_Coins later
		// recolours.
		bCoin.renderer.sharedMaterial = mat.blocks;
		
		bLevelNext = UMenu.SetCheatsButton(this.gameObject,"", bLevelNextName);
		bLevelPrev = UMenu.SetCheatsButton(this.gameObject,"", bLevelPrevName);
		bTimePlus = UMenu.SetCheatsButton(this.gameObject,"", bTimePlusName);
		bTimeMinus = UMenu.SetCheatsButton(this.gameObject,"", bTimeMinusName);
		bFinishLevel = UMenu.SetCheatsButton(this.gameObject,"", bFinishLevelName);
		bFullAmmo = UMenu.SetCheatsButton(this.gameObject,"", bFullAmmoName);
		
		// Each path must exist under this object. Find returns null for a missing path, and the
		// .gameObject access then throws, which stops Start.
		timeBar = this.gameObject.transform.Find(menuChildName + "TimeBar").gameObject;
		timeBarD = UMenu.SetButton(this.gameObject,menuChildName, timeBarDName);
		scorePivot = this.gameObject.transform.Find(menuChildName + "scorePivot").gameObject;
		scorePivot.renderer.enabled = false;
		timeBarDiam = this.gameObject.transform.Find(menuChildName + "TimeBarD/TimeBarDiam").gameObject;
		border2 = this.gameObject.transform.Find(menuChildName + "border2").gameObject;
		demon = this.gameObject.transform.Find(menuChildName + "demon").gameObject;
		mana = this.gameObject.transform.Find(menuChildName + "mana").gameObject;
		
		bHintBody = this.gameObject.transform.Find(menuChildName + "bHintBody").gameObject;
		bHintGold = this.gameObject.transform.Find(menuChildName + bHintName).gameObject;
		// A collider is added at runtime so the cursor can hit this child. Its name matches
		// bHintName, which O_Clicked handles.
		bHintGold.AddComponent ("BoxCollider");
		bHint = this.gameObject.transform.Find("bHint").gameObject;
		scale = this.gameObject.transform.Find(menuChildName + "scale").gameObject;
		scaleBody = this.gameObject.transform.Find(menuChildName +"scaleBody").gameObject;
		scaleLeft1 = this.gameObject.transform.Find(menuChildName +"scale/scaleLeft1").gameObject;
		scaleLeft2 = this.gameObject.transform.Find(menuChildName +"scale/scaleLeft2").gameObject;
		scaleLeft3 = this.gameObject.transform.Find(menuChildName +"scale/scaleLeft3").gameObject;
		scaleLeft4 = this.gameObject.transform.Find(menuChildName +"scale/scaleLeft4").gameObject;
		scaleRight1 = this.gameObject.transform.Find(menuChildName +"scale/scaleRight1").gameObject;
		scaleRight2 = this.gameObject.transform.Find(menuChildName +"scale/scaleRight2").gameObject;
		scaleRight3 = this.gameObject.transform.Find(menuChildName +"scale/scaleRight3").gameObject;
		scaleRight4 = this.gameObject.transform.Find(menuChildName +"scale/scaleRight4").gameObject;
		
		bookClosed = this.gameObject.transform.Find(menuChildName +"bookClosed").gameObject;
		bookOpen = this.gameObject.transform.Find(menuChildName +"bookOpen").gameObject;

		// The diamond on the time bar is given mat.animDiamRed, and O_TimeBar steps through its
		// frames.
		timeBarDiam.renderer.sharedMaterial = mat.animDiamRed;

		bMagic1_Galo1 = this.gameObject.transform.Find(menuChildName + "bMagic1_Galo1").gameObject;
		bMagic1_Galo2 = this.gameObject.transform.Find(menuChildName + "bMagic1_Galo2").gameObject;
		bMagic2_Galo1 = this.gameObject.transform.Find(menuChildName + "bMagic2_Galo1").gameObject;
		bMagic2_Galo2 = this.gameObject.transform.Find(menuChildName + "bMagic2_Galo2").gameObject;
		bMagic3_Galo1 = this.gameObject.transform.Find(menuChildName + "bMagic3_Galo1").gameObject;
		bMagic3_Galo2 = this.gameObject.transform.Find(menuChildName + "bMagic3_Galo2").gameObject;

		bSpell1_Galo = this.gameObject.transform.Find(menuChildName + "bSpell1_Galo").gameObject;
		bSpell2_Galo = this.gameObject.transform.Find(menuChildName + "bSpell2_Galo").gameObject;
		bSpell3_Galo = this.gameObject.transform.Find(menuChildName + "bSpell3_Galo").gameObject;
		bSpell4_Galo = this.gameObject.transform.Find(menuChildName + "bSpell4_Galo").gameObject;

		bCoin_Galo1 = this.gameObject.transform.Find(menuChildName + "bCoin_Galo1").gameObject;
		bCoin_Galo2 = this.gameObject.transform.Find(menuChildName + "bCoin_Galo2").gameObject;

		textCoins = this.gameObject.transform.Find("textCoins").gameObject;
		textTime = this.gameObject.transform.Find("textTime").gameObject;
		
		textHOTask = this.gameObject.transform.Find("textHOTask").gameObject;
		textScore = this.gameObject.transform.Find("textScore").gameObject;
		textLevelNumber = this.gameObject.transform.Find("textLevelNumber").gameObject;
		
		taskIconArtifact = this.gameObject.transform.Find(menuChildName + "TLartefact").gameObject;		

		taskIcon1 = this.gameObject.transform.Find(menuChildName + "TL1").gameObject;		
		taskIcon1_Text = this.gameObject.transform.Find("text_TL1").gameObject;

		taskIcon3_1 = this.gameObject.transform.Find(menuChildName + "TL3_1").gameObject;
		taskIcon3_2 = this.gameObject.transform.Find(menuChildName + "TL3_2").gameObject;
		taskIcon3_1_Text = this.gameObject.transform.Find("text_TL3_1").gameObject;
		taskIcon3_2_Text = this.gameObject.transform.Find("text_TL3_2").gameObject;
		// These SpriteTextMesh components are cached from the task text objects.
		taskIcon3_1_TextTM = taskIcon3_1_Text.GetComponent<SpriteTextMesh>();
		taskIcon3_2_TextTM = taskIcon3_2_Text.GetComponent<SpriteTextMesh>();
		// These are the initial frames for both task icons. U_TaskIcon replaces them for each
		// level.
		Utilites.SetTextureCadr (taskIcon3_1, 1);
		Utilites.SetTextureCadr (taskIcon3_2, 202);		
	}
}
