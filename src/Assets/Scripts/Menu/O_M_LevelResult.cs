/*
 * Runs the end-of-level results screen. ZeroVariable, called when a level starts, records the
 * score that the level score is later measured from. U_M_LevelResult then computes the time bonus,
 * the level and total scores, and the season and level captions. Each frame, Update turns the
 * escape key or the clicked object's name into an action through O_Clicked, advances the O_Steps
 * reveal that fills in one statistic at a time, and animates the artefact in FX. The reveal state
 * lives in the static level field, which O_Clicked also uses to skip to the final values before a
 * second close leaves the screen. Start must run first, since the static methods use the objects
 * it looks up.
 */
using UnityEngine;
using System;
	
	public class O_M_LevelResult : MonoBehaviour
	{
		/// <summary>
		/// These names are passed to UMenu.SetButton in Start and compared with the clicked
		/// object's name in O_Clicked, so the scene objects must carry them.
		/// </summary>
		public const String bCloseName = "bClose";
		public const String bRelaxName = "bRelax";
		
		/// <summary>
		/// Step of the results reveal run by O_Steps. Step 0 starts it, steps 1 to 9 show one
		/// statistic each, step 20 writes every final value at once, and step 21 leaves the screen
		/// idle until it is closed. Values 11 to 19 and above 21 match no case, so nothing advances
		/// from them.
		/// </summary>
		public static int level;
		
		/// <summary>
		/// Time of the last reveal step; O_StepVar2 and O_StepVar compare Time.time against it to
		/// space the steps apart.
		/// </summary>
		private float levelTime;
		/// <summary>
		/// Running value of the counter that O_StepVar is animating; it is reset to 0 whenever a
		/// counter finishes, so the next counter starts from zero.
		/// </summary>
		private float tempFloat;
		private float tempFloatD;
		
		public GameObject bClose;
		private String clickedName;
		/// <summary>
		/// Normal and highlighted versions of the relax button; Update shows exactly one of them,
		/// depending on whether the cursor is over bRelax.
		/// </summary>
		public static GameObject bRelax;
		public static GameObject bRelax2;
		private String menuChildName = "M_LevelResult/";
		
		public static GameObject textSeason;
		public static GameObject textLevel;
		public static GameObject textTopCollapse;
		public static GameObject textPiecesDestroyed;
		public static GameObject textCellsDestroyed;
		public static GameObject textBlocksDestroyed;
		public static GameObject textTimeSpent;
		public static GameObject textTimeBonus;
		public static GameObject textCoinsFound;
		public static GameObject textTotalCoins;
		public static GameObject textLevelScore;
		public static GameObject textTotalScore;
		
		/// <summary>
		/// Indexed by episode from 1 to 7; slot 0 is never filled or read here.
		/// </summary>
		public static GameObject[] princess = new GameObject[8];
		public static GameObject artefact;
		public static GameObject artifactPivot1;
		public static GameObject artifactPivot2;
		
		private float artRoll;
		private float artRollD;
		private float artY;
		private float artYD;
		/// <summary>
		/// Pulsing scale written by FX each frame, and reused by U_M_LevelResult to restore the
		/// artefact after the relax button shrinks it to zero.
		/// </summary>
		public static float artScale;
		
		public static Material artefactMat;
		
		/// <summary>
		/// Statistics shown on the screen; ZeroVariable clears them, and U_M_LevelResult fills in
		/// the bonus, scores and coin total.
		/// </summary>
		public static float topCollapse;
		public static float piecesDestroyed;
		public static float cellsDestroyed;
		public static float blocksDestroyed;
		public static float timeSpent;
		public static float timeBonus;
		public static float coinsFound;
		public static float totalCoins;
		/// <summary>
		/// Holds the score snapshot taken in ZeroVariable until U_M_LevelResult turns it into the
		/// score gained in this level.
		/// </summary>
		public static float levelScore;
		public static float totalScore;

		
		
		void Update()
		{
			UMenu.ButtonLight(bClose, 1);
			
			if (O_Cursor.globalPickedObject == bRelax)
			{
				bRelax2.renderer.enabled = true;
				bRelax.renderer.enabled = false;
			}
			else
			{
				bRelax2.renderer.enabled = false;
				bRelax.renderer.enabled = true;
			}
			
			// Escape acts like the close button. With no key and no click the name is empty, which
			// matches no case in O_Clicked.
			if ( Input.GetKeyDown("escape") )
			{
				clickedName = bCloseName;
			}
			else if (O_Cursor.globalClickedObject)
			{	
				clickedName = O_Cursor.globalClickedObject.name;				
			}
			else
			{
				clickedName = String.Empty;
			}
			O_Clicked(clickedName);
			
			
			// The reveal runs after the click is handled, so a close that jumps level to 20 has
			// its final values written in this same frame.
			O_Steps();
			FX();
			
		}
		
		public static void O_Clicked(String name)
		{
			
			switch(name)
			{
			
				case bCloseName:
			        // A first close during the reveal only jumps to step 20, which writes every
			        // final value. Once the reveal has reached 20 or beyond, close leaves the
			        // screen.
			        if (level < 20)
					{
						level = 20;
					}
					else
					{
			            O_M_LevelResult.GoNext(O_Menu.M_LevelResult);
					}					
				    // Clearing the clicked object keeps Update from handling the same click again
				    // on the next frame.
				    O_Cursor.globalClickedObject = null;
				  	break;

				case bRelaxName:
					// The artefact is hidden before the level is deleted; U_M_LevelResult restores
					// its scale the next time the results are shown.
					artefact.transform.localScale = new Vector3(0,0,0);
					Delete.Level();
					UMenu.MenuOb(O_Menu.M_LevelResult,O_Menu.M_Relax,"Up",93);
			        O_Cursor.globalClickedObject = null;
				  	break;
			}
		}
		
		/// <summary>
		/// Leaves the results screen for the next menu, chosen by game mode. Adventure goes to the
		/// adventure map, unless the adventure has ended, in which case the menu slides down with
		/// menu level 99. Arcade and TrophyWay go to menu level 100, and any other mode changes no
		/// menu. The level is deleted in every case.
		/// </summary>
		public static void GoNext(GameObject menuGo)
		{
			switch(O_Gameplay.gameMode)
			{
				case "Adventure":
					if (O_Gameplay.endAdventure)
					{
						UMenu.MenuOb(menuGo,null,"Down",99);
			            O_Menu.menuLevel = 99;
					}
					else
					{
						Create.ScreenChange();
						O_M_Adventure.U_M_Adventure();
			            O_Menu.menu.SendMessage("MenuLevel",12);
					}
				break;
			
				case "Arcade":
				case "TrophyWay":
					Create.ScreenChange();
			        O_Menu.menuLevel2 = 0;
			        O_Menu.menu.SendMessage("MenuLevel",100);
				break;				
			}
			
			Delete.Level();
		}
		
		/// <summary>
		/// Animates the artefact each frame. The roll eases toward a sine wave of ±6 degrees, and
		/// the scale pulses between about 1.017 and 1.183 (1.1 ± 1/12). The inner pivot bobs
		/// between 0.51 and 0.81 (0.6 × (1.1 ± 0.25)), while the outer pivot spins at 260 degrees
		/// per second.
		/// </summary>
		void FX()
		{
			
			artRollD = 6*Mathf.Sin(Time.time*2.2f);
			artRoll = Utilites.CurveValue(artRoll,artRollD,2);
			artefact.transform.localEulerAngles = new Vector3(0,0,artRoll);
			
			artScale = 1.1f - Mathf.Cos(Time.time*1.8f)/12;
			artefact.transform.localScale = new Vector3(artScale,artScale,artScale);
			
			artYD = 1.1f - Mathf.Cos(Time.time*1.8f)/4;
			artifactPivot2.transform.localPosition = new Vector3(0,artYD*0.6f,0);
			
			artifactPivot1.transform.Rotate(0,0,260*Time.deltaTime);
			// Setting the outer pivot to full size every frame undoes the zero scale that
			// U_M_LevelResult sets when the screen opens.
			artifactPivot1.transform.localScale = new Vector3(1,1,1);
		}
		/// <summary>
		/// Advances the reveal by at most one step per frame. Steps 1 to 7 pop in one statistic
		/// each, at least 0.2 s apart, and steps 8 and 9 count the scores up. Step 20 writes every
		/// value, including cells destroyed, which no earlier step shows, and then parks at 21.
		/// </summary>
		void O_Steps()
		{
			switch(level)
			{
				// Step 0 only moves to 1, so the reveal starts one frame after ZeroVariable resets
				// it.
				case 0:
					level = 1;					
				break;
				
				case 1:
					O_StepVar2(textTopCollapse,topCollapse);
				break;
				
				case 2:
					O_StepVar2(textPiecesDestroyed,piecesDestroyed);
				break;
				
				case 3:
					O_StepVar2(textBlocksDestroyed,blocksDestroyed);
				break;
				
				case 4:
					O_StepVarTime2(textTimeSpent,timeSpent);
				break;
				
				case 5:
					O_StepVar2(textTimeBonus,timeBonus);
				break;
				
				case 6:
					O_StepVar2(textCoinsFound,coinsFound);
				break;
				
				case 7:
					O_StepVar2(textTotalCoins,totalCoins);
				break;
				
				case 8:
					O_StepVar(textLevelScore,levelScore);
				break;
				
				case 9:
					O_StepVar(textTotalScore,totalScore);
				break;
				
				case 10:
					level = 20;
				break;
				
				case 20:
					Utilites.U_Text(textTopCollapse,String.Empty + topCollapse);
					Utilites.U_Text(textPiecesDestroyed,String.Empty + piecesDestroyed);
					Utilites.U_Text(textCellsDestroyed,String.Empty + cellsDestroyed);
					Utilites.U_Text(textBlocksDestroyed,String.Empty + blocksDestroyed);
					Utilites.U_Text(textTimeSpent, TimeToHumanTime(timeSpent));
					Utilites.U_Text(textTimeBonus,String.Empty + timeBonus);
					Utilites.U_Text(textCoinsFound,String.Empty + coinsFound);
					Utilites.U_Text(textTotalCoins,String.Empty + totalCoins);
					Utilites.U_Text(textLevelScore,String.Empty + levelScore);
					// Only the total is cast to int; the other values are floats, printed as they
					// are.
					Utilites.U_Text(textTotalScore,String.Empty + (int)totalScore);
					level = 21;
				break;
			}
			
		}
		
		/// <summary>
		/// Waits until more than 0.2 s have passed since the last step, then shows the whole value
		/// at once, floored, with a sound and sparks, and advances the reveal by one. The wait
		/// works only because O_Steps calls this every frame.
		/// </summary>
		void O_StepVar2(GameObject textObject, float destination)
		{
			if (Time.time - levelTime > 0.2f)
			{
				levelTime = Time.time;
				
				O_Audio.soundSource.PlayOneShot(O_Audio.Dev05_P);
				Create.Sparks(textObject,10);
				
				level++;
				Utilites.U_Text(textObject,String.Empty + Mathf.Floor(destination));
			}
		}
		
		/// <summary>
		/// Uses the same timing as O_StepVar2, but shows the value as minutes and seconds.
		/// </summary>
		void O_StepVarTime2(GameObject textObject, float destination)
		{
			if (Time.time - levelTime > 0.2f)
			{
				levelTime = Time.time;
				String destString = TimeToHumanTime(destination);
				
				O_Audio.soundSource.PlayOneShot(O_Audio.Dev05_P);
				Create.Sparks(textObject,10);
				
				level++;
				Utilites.U_Text(textObject,destString);
			}
		}
		
		/// <summary>
		/// Formats seconds as MM:SS, padding each part to two digits: 125 gives minutes 2 and
		/// seconds 5, so "02:05". Minutes of 100 or more print all their digits, and fractional
		/// seconds are dropped.
		/// </summary>
		String TimeToHumanTime(float destination)
		{
			float minutes = Mathf.Floor(destination/60);
			float seconds = Mathf.Floor(destination - minutes*60);	
		
			String s1 = String.Empty + minutes;
	        if (s1.Length == 1)
				s1 = "0" + s1;
            String s2 = String.Empty + seconds;
	        if (s2.Length == 1)
				s2 = "0" + s2;
			return s1 + ":" + s2;
		}
		
		/// <summary>
		/// Counts the value up in ticks at least 0.07 s apart. Each tick adds a tenth of the
		/// target, but never less than 1, and clamps at the target so the equality check below can
		/// end the count. A target of 250 adds 25 per tick and ends after 10 ticks; a target of 5
		/// adds 1 per tick and ends after 5; a target of 0 clamps on the first tick and ends at
		/// once.
		/// </summary>
		void O_StepVar(GameObject textObject, float destination)
		{
			if (Time.time - levelTime > 0.07f)
			{
				levelTime = Time.time;
				float add = destination/10;
				if (add < 1)
					add = 1;
				tempFloat += add;
				if (tempFloat > destination)
					tempFloat = destination;
				
				int tempInt = (int)Mathf.Floor(tempFloat);
				
				String s = String.Empty + tempInt;
				if (tempFloat == destination)
				{
					O_Audio.soundSource.PlayOneShot(O_Audio.Dev05_EN);
					Create.Sparks(textObject,10);
					// Resetting here lets the next counter in the sequence start from zero.
					tempFloat = 0;
					level++;
				}
				else
				{
					O_Audio.soundSource.PlayOneShot(O_Audio.menu_MC);
				}
				Utilites.U_Text(textObject,s);
			}
		}
		
		/// <summary>
		/// Counts a time value up like O_StepVar but formats it as MM:SS. It has no delay between
		/// ticks, so it advances once per call.
		/// </summary>
		void O_StepVarTime(GameObject textObject, float destination)
		{
			String s;
			float add = destination/10;
			if (add < 1)
				add = 1;
			tempFloat += add;
			if (tempFloat > destination)
				tempFloat = destination;

			float minutes = Mathf.Floor(tempFloat/60);
			float seconds = Mathf.Floor(tempFloat - minutes*60);	
		
			String s1 = String.Empty + minutes;
	        if (s1.Length == 1)
				s1 = "0" + s1;
            String s2 = String.Empty + seconds;
	        if (s2.Length == 1)
				s2 = "0" + s2;
			s = s1 + ":" + s2;
			
			if (tempFloat == destination)
			{
				O_Audio.soundSource.PlayOneShot(O_Audio.Dev05_EN);
				Create.Sparks(textObject,10);
				tempFloat = 0;
				level++;
			}
			else
			{
				O_Audio.soundSource.PlayOneShot(O_Audio.Piets01P);				
			}
			Utilites.U_Text(textObject,s);
		}
		
		/// <summary>
		/// Call when a level starts. Clears the statistics and their captions, restarts the reveal
		/// at step 0, and stores the current rounded-up player score in levelScore as the baseline
		/// that U_M_LevelResult subtracts.
		/// </summary>
		public static void ZeroVariable()
		{
			topCollapse = 0;
			piecesDestroyed = 0;
			cellsDestroyed = 0;
			blocksDestroyed = 0;
			timeSpent = 0;
			timeBonus = 0;
			coinsFound = 0;
			totalCoins = 0;
			levelScore = Mathf.Ceil(O_Gameplay.playerScore);
			totalScore = 0;
			
			level = 0;
			Utilites.U_Text(textTopCollapse,String.Empty);
			Utilites.U_Text(textPiecesDestroyed,String.Empty);
			Utilites.U_Text(textCellsDestroyed,String.Empty);
			Utilites.U_Text(textBlocksDestroyed,String.Empty);
			Utilites.U_Text(textTimeSpent,String.Empty);
			Utilites.U_Text(textTimeBonus,String.Empty);
			Utilites.U_Text(textCoinsFound,String.Empty);
			Utilites.U_Text(textTotalCoins,String.Empty);
			Utilites.U_Text(textLevelScore,String.Empty);
			Utilites.U_Text(textTotalScore,String.Empty);

		}		
		
		
		/// <summary>
		/// Call when the results screen opens, after ZeroVariable has run at level start. The time
		/// bonus is added to the player score, and the config saved, before the level and total
		/// scores are computed, so both include the bonus. Example: a score of 1200 at
		/// ZeroVariable, 1450.4 at the end and a time bar of 0.47 give a bonus of floor(4.7) × 100
		/// = 400. The total is then ceil(1850.4) = 1851, and the level score 1851 − 1200 = 651.
		/// </summary>
		public static void U_M_LevelResult()
		{
			
			if (O_Level.artefTexture != null)
				artefactMat.mainTexture = O_Level.artefTexture;
			
			timeBonus = Mathf.Floor(O_M_Console.scaleTimeBar*10)*100;
			O_Gameplay.playerScore += timeBonus;
			O_Gameplay.playerScoreTemp = O_Gameplay.playerScore;
			O_Menu.S_Config();
			
			levelScore = Mathf.Ceil(O_Gameplay.playerScore) - levelScore;
			totalScore = Mathf.Ceil(O_Gameplay.playerScore);
			totalCoins = O_Gameplay.amountCouns;
			
			// The outer pivot starts at zero scale; FX sets it back to 1 on the next frame.
			artifactPivot1.transform.localScale = new Vector3(0,0,0);
			bRelax2.renderer.enabled = false;
			bRelax.renderer.enabled = true;
			artefact.transform.localScale = new Vector3(artScale,artScale,artScale);
			
			// Episodes 1 to 7 pick the portrait with the same index; any other episode falls back
			// to portrait 1.
			int activePrincess = 0;
			switch(BG.episode)
			{
			case 1:	
				activePrincess = 1;	
				break;
				
			case 2:	
				activePrincess = 2;	
				break;
				
			case 3:	
				activePrincess = 3;	
				break;
				
			case 4:	
				activePrincess = 4;	
				break;
				
			case 5:	
				activePrincess = 5;	
				break;
				
			case 6:	
				activePrincess = 6;	
				break;
				
			case 7:	
				activePrincess = 7;	
				break;
				
			default:
				activePrincess = 1;
				break;
			}
			for (int i = 1; i <= 7; i++)
			{
				if (i == activePrincess)
				{
					Utilites.HS_Diam(princess[i], true);
					princess[i].renderer.material.color = new Color(1,1,1,1);
				}
				else
					Utilites.HS_Diam(princess[i], false);
			}
			
			// Episodes outside 1 to 7 leave the season caption empty.
			String tempStr = String.Empty;
			
			switch(BG.episode)
			{
			case 1:	
				tempStr = (String)text.tips["seasonPrincessAPRIL"];		
				break;
				
			case 2:	
				tempStr = (String)text.tips["seasonPrinceOCTOBER"];		
				break;
				
			case 3:	
				tempStr = (String)text.tips["seasonPrincessSPRINGTIME"];		
				break;
				
			case 4:	
				tempStr = (String)text.tips["seasonPrincessSUMMER"];		
				break;
				
			case 5:	
				tempStr = (String)text.tips["seasonPrincessAUTUMN"];		
				break;
				
			case 6:	
				tempStr = (String)text.tips["seasonPrinceJANUARY"];		
				break;
				
			case 7:	
				tempStr = (String)text.tips["seasonSnowQueen"];		
				break;
			}
			
			Utilites.U_Text(textSeason,tempStr);
 
			
			float curLevel = 0;
			
			// Converts the global level number to a number within the episode: Adventure episodes
			// hold 10 levels, Arcade and TrophyWay 20. For Adventure, level 23 in episode 3 gives
			// 23 − 20 = 3, so the caption ends in "3-3". Other modes show 0.
			switch(O_Gameplay.gameMode)
			{
			case "Adventure":	
				curLevel = O_Level.curLevel - (BG.episode - 1)*10;		
				break;
				
			case "Arcade":	
				curLevel = O_Level.curLevel - (BG.episode - 1)*20;		
				break;
			
			case "TrophyWay":	
				curLevel = O_Level.curLevel - (BG.episode - 1)*20;		
				break;
			}
			
			Utilites.U_Text(textLevel,(String)text.tips["textEpisode"] + BG.episode + "-" + curLevel);
		}
		
		/// <summary>
		/// Runs once from Start to set the screen's fixed captions through Utilites.SetText.
		/// </summary>
		void AllText()
		{
            Utilites.SetText(bCloseName,gameObject,"buttonDone");
            Utilites.SetText("textTopCollapse",gameObject,"textTopCollapse");
            Utilites.SetText("textGemsDestroyed",gameObject,"textGemsDestroyed");
            Utilites.SetText("textBlocksDestroyed",gameObject,"textBlocksDestroyed");
            Utilites.SetText("textTimeSpent",gameObject,"textTimeSpent");
            Utilites.SetText("textTimeBonus",gameObject,"textTimeBonus");
            Utilites.SetText("textCoinsFound",gameObject,"textCoinsFound");
            Utilites.SetText("textTotalCoins",gameObject,"textTotalCoins");
            Utilites.SetText("textArtifact",gameObject,"textArtifact"); 
            Utilites.SetText("textLevelScore",gameObject,"textLevelScore"); 
			Utilites.SetText("textTotalScore",gameObject,"textTotalScore"); 
		}
		
		/// <summary>
		/// Looks up every child that the static members use, so it must run before U_M_LevelResult
		/// or ZeroVariable. A missing child makes .gameObject throw on the null result of Find.
		/// </summary>
		void Start ()
		{
			transform.localPosition = new Vector3(0,0,0);
			Utilites.SetAnimDiam(gameObject);
			
			AllText();
           	bClose = UMenu.SetButton(gameObject, String.Empty, bCloseName);
			bRelax = UMenu.SetButton(gameObject, menuChildName, bRelaxName);
			for (int i = 1; i <= 7; i++)
			{
				princess[i] = gameObject.transform.Find(menuChildName + "Princ0" + i).gameObject;
			}
            textLevel = gameObject.transform.Find("textEpisode").gameObject;
            textSeason = gameObject.transform.Find("textSeason").gameObject;
            textTopCollapse = gameObject.transform.Find("textTopCollapse2").gameObject;
            textPiecesDestroyed = gameObject.transform.Find("textPiecesDestroyed2").gameObject;
            textCellsDestroyed = gameObject.transform.Find("textCellsDestroyed2").gameObject;
            textBlocksDestroyed = gameObject.transform.Find("textBlocksDestroyed2").gameObject;
            textTimeSpent = gameObject.transform.Find("textTimeSpent2").gameObject;
            textTimeBonus = gameObject.transform.Find("textTimeBonus2").gameObject;
            textCoinsFound = gameObject.transform.Find("textCoinsFound2").gameObject;
            textTotalCoins = gameObject.transform.Find("textTotalCoins2").gameObject;
            textLevelScore = gameObject.transform.Find("textLevelScore2").gameObject;
            textTotalScore = gameObject.transform.Find("textTotalScore2").gameObject;
			bRelax2 = gameObject.transform.Find(menuChildName + "bRelax2").gameObject;
            artefact = gameObject.transform.Find(menuChildName + "artefact").gameObject;	
			// U_M_LevelResult puts the artefact texture into the material created here, not into
			// the renderer's existing one.
			artefactMat = new Material(Shader.Find("Transparent/Diffuse"));
			artefactMat.color = new Color(1,1,1,1);
			artefact.renderer.material = artefactMat;
			artifactPivot1 = gameObject.transform.Find("artifactPivot1").gameObject;
			artifactPivot2 = gameObject.transform.Find("artifactPivot1/artifactPivot2").gameObject;
		}

	}
