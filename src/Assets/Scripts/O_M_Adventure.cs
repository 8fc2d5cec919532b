/*
 * Runs the adventure menu screen, where the player picks an episode's next level and then starts
 * it. Each frame, Update works out the episode from Player.adventureCurrentLevel, lights the
 * buttons, handles clicks, and fades the princess portrait, level table, episode map and path
 * particles toward target alphas kept in static fields. The static U_M_Adventure resets those
 * alphas, the buttons and the table before the screen is shown; it relies on the arrays and child
 * objects that Start allocates and finds. Pressing Next sets nextButton, which fades the table out
 * and the map, path and butterfly in; Play hands off to gameplay, possibly through a rate prompt
 * or pay wall.
 */
using System;// For String.
using System.Collections;// For IEnumerator.
using System.Collections.Generic;// For List.
using UnityEngine;// For UnityEngine.

public class O_M_Adventure : MonoBehaviour
{
public const string bCloseName="bClose";
public const string bNextName="bNext";
public const string bPlayName="bPlay";
/// <summary>
/// Path prefix for children found under an "M_Adventure" child of this object; Start joins it with
/// each child name before calling Find.
/// </summary>
string menuChildName="M_Adventure/";
public const string bLevelNextName="bLevelNext";
public const string bLevelPrevName="bLevelPrev";
public const string bReloadTextName="bReloadText";

public GameObject bClose;
public GameObject bMirror;

public GameObject title;

public GameObject diamL;
public GameObject diamR;
public GameObject butterfly;

public static GameObject bNext;
public static GameObject bPlay;

public static GameObject bLevelNext;
public static GameObject bLevelPrev;
public static GameObject bReloadText;

/// <summary>
/// Only indexes 1 to 10 are filled and used; slot 0 and slots 11 to 15 stay empty.
/// </summary>
public static GameObject[] particles=new GameObject[16];

/// <summary>
/// Size 7+1 so episodes 1 to 7 index the array directly; slot 0 is left unused, and the same holds
/// for map.
/// </summary>
public static GameObject[] princess=new GameObject[7+1];
public static GameObject[] map=new GameObject[7+1];

public static GameObject table;
public static GameObject textTable;

/// <summary>
/// This menu's own GameObject, stored in Start so that the static PositionTable can pass it to
/// Utilites.SetText.
/// </summary>
public static GameObject go;

string clickedName;

/// <summary>
/// Current alpha (no suffix) and target alpha (D suffix) for each episode's portrait and map,
/// indexed 1 to 7 and allocated in Start.
/// </summary>
public static float[] alphaPrinc; 
public static float[] alphaPrincD; 
public static float[] alphaMap; 
public static float[] alphaMapD; 
public static float alphaTable;
public static float alphaTableD;
public static float alphaPart;
public static float alphaPartD;
float alphaSpeed=0.8f;

/// <summary>
/// Position of the current level inside its episode, 1 to 10, set by SetEpisode.
/// </summary>
public static int episodeLevel;

float speed;
float scale, scaleD;
float pitch, pitchD;

string season;
string titleTextAdd;

/// <summary>
/// False shows the level table and the Next button; true shows the map, path particles and
/// butterfly, and the Play button.
/// </summary>
public static bool nextButton;

//=====================================================================================
void Update()
{	
	O_Gameplay.gameMode="Adventure";

	// Recomputed every frame so level changes made elsewhere, such as by the cheat buttons, show
	// up at once.
	SetEpisode();

	if(O_Menu.cheats)
	{
		O_Cheats();
	}

//Light.
	UMenu.ButtonLight(bClose,1);
	UMenu.ButtonLight(bNext,1);
	UMenu.ButtonLight(bPlay,1);
	
	O_ButtonNextPlay();
	
	// Clicks are consumed by clearing O_Cursor.globalClickedObject; O_Cheats runs first and clears
	// it for its own buttons, so O_Clicked never sees those.
	if(O_Cursor.globalClickedObject)
	{
		O_Clicked(O_Cursor.globalClickedObject.name);
	}
	
	O_Title();
	O_Princes();
}
//=====================================================================================
void O_Cheats()
{
	UMenu.ButtonLight(bLevelNext,10);
	UMenu.ButtonLight(bLevelPrev,10);
	UMenu.ButtonLight(bReloadText,10);
	
	if(O_Cursor.globalClickedObject)	
	{
		string name=O_Cursor.globalClickedObject.name;
		if(name==bReloadTextName)
		{
			text.Reload();
			PositionTable();
			O_Cursor.globalClickedObject=null;
		}
		if(name==bLevelNextName)
		{
			// Levels wrap within 1 to 70, which is seven episodes of ten levels each.
			Player.adventureCurrentLevel++;
			if(Player.adventureCurrentLevel>70)
			{
				Player.adventureCurrentLevel=1;
			}
			
			// Any value that differs from a real season string forces O_Title to rewrite the title
			// on the next frame, so the new debug suffix shows up.
			seasonOLD="for update";
			SetEpisode();
			PositionTable();
			// Returns the screen to the table view for the newly selected level.
			nextButton=false;
			
			O_Cursor.globalClickedObject=null;
		}
		if(name==bLevelPrevName)
		{
			Player.adventureCurrentLevel--;
			if(Player.adventureCurrentLevel<1)
			{
				Player.adventureCurrentLevel=70;
			}
			
			seasonOLD="for update";
			SetEpisode();
			PositionTable();
			nextButton=false;
			
			O_Cursor.globalClickedObject=null;
		}
	}
	
	
	// In cheat mode the path is re-placed every frame, so it follows episode changes made by the
	// level buttons.
	SetWayPartPosition();
	
	// Debug suffix appended to the title, e.g. " Episode:3/ EpLevel:3   Level-23"; it is only
	// redrawn when O_Title sees a changed season or the sentinel.
	string addDebug=" Episode:"+Player.adventureCurrentEpisode+"/ EpLevel:"+episodeLevel+"   Level-"+Player.adventureCurrentLevel;
	titleTextAdd=string.Empty;
	titleTextAdd+=addDebug;
}
//=====================================================================================
public static string seasonOLD;
void O_Title()
{
	// Episodes outside 1 to 7 match no case and leave season as it was.
	switch(Player.adventureCurrentEpisode)
	{
	case 1:season=(string)text.tips["seasonPrincessAPRIL"];break;
	case 2:season=(string)text.tips["seasonPrinceOCTOBER"];break;
	case 3:season=(string)text.tips["seasonPrincessSPRINGTIME"];break;
	case 4:season=(string)text.tips["seasonPrincessSUMMER"];break;
	case 5:season=(string)text.tips["seasonPrincessAUTUMN"];break;
	case 6:season=(string)text.tips["seasonPrinceJANUARY"];break;
	case 7:season=(string)text.tips["seasonSnowQueen"];break;
		
	}
	
	// The title text is rewritten only when the season string differs from the last one written.
	if(season!=seasonOLD)
	{
		seasonOLD=season;
		Utilites.U_Text(title,season+titleTextAdd);
	}
}
//=====================================================================================
void O_Princes()
{
	// All portrait targets drop to 0 and the current episode's target is set to 1, so the current
	// portrait fades in while any other fades out.
	for(int i=1;i<=7;i++)
	{
		alphaPrincD[i]=0;//alpha V for All.
	}
	
	alphaPrincD[Player.adventureCurrentEpisode]=1;//set V of current princesses.
	
// Set trnsparent V.
	for(int i=1;i<=7;i++)
	{
		// CurveValue3 moves the alpha toward its target; the renderer is switched off only when
		// the alpha equals 0 exactly.
		alphaPrinc[i]=Utilites.CurveValue3(alphaPrinc[i],alphaPrincD[i],alphaSpeed);
		princess[i].renderer.material.color=new Color (1, 1, 1, alphaPrinc[i]); 
		
		if(alphaPrinc[i]==0)
		{
			 princess[i].renderer.enabled=false;
		}
		else
		{
			 princess[i].renderer.enabled=true;
		}
	}

	// Target for the path materials defaults to hidden; only O_Map raises it, and only after Next
	// was pressed.
	alphaPartD=0;
	
	// Table and map only update once the current portrait has fully reached alpha 1; during its
	// fade they keep their last values.
	if(alphaPrinc[Player.adventureCurrentEpisode]==1)
	{
			O_Table();
			O_Map();
	}

}

//=====================================================================================
void O_Table()
{
		// The table is visible (target 1) until Next is pressed, then fades to 0.
		alphaTableD=0;
		if(!nextButton)
		{
			alphaTableD=1;
		}		
		alphaTable=Utilites.CurveValue3(alphaTable,alphaTableD,alphaSpeed);
		table.renderer.material.color=new Color (1, 1, 1, alphaTable); 
		textTable.renderer.material.color=new Color (1, 1, 1, alphaTable);
		
		// Table and its text share one alpha, so both renderers are switched on or off together.
		if(alphaTable==0)
		{
			 table.renderer.enabled=false;
			 textTable.renderer.enabled=false;
		}
		else
		{
			 table.renderer.enabled=true;
			 textTable.renderer.enabled=true;
		}
}
//=====================================================================================
public static void SetEpisode()
{
	// Episode is the level divided by 10, rounded up, and episodeLevel is what remains: level 23
	// gives ceil(2.3)=3 and 23-20=3; level 20 gives episode 2, episodeLevel 10.
	Player.adventureCurrentEpisode=(int)Mathf.Ceil(Player.adventureCurrentLevel/10f);
	episodeLevel=Player.adventureCurrentLevel-(Player.adventureCurrentEpisode-1)*10;
}
//=====================================================================================
public static void PositionTable()
{
	// Stays at the origin if the episode is outside 1 to 7.
	Vector3 tablePos=new Vector3(0,0,0);
	float pos=-2;
	switch(Player.adventureCurrentEpisode)
	{
	case 1:tablePos=new Vector3(-2.245f,0.005f,pos);break;
	case 2:tablePos=new Vector3(1.965f,0.005f,pos);break;
	case 3:tablePos=new Vector3(-2.005f,0.005f,pos);break;
	case 4:tablePos=new Vector3(2.005f,0.005f,pos);break;
	case 5:tablePos=new Vector3(-2.105f,0.005f,pos);break;
	case 6:tablePos=new Vector3(2.005f,0.005f,pos);break;
	case 7:tablePos=new Vector3(-2.105f,0.005f,pos);break;
	}
	
	table.transform.localPosition=tablePos;
	textTable.transform.localPosition=tablePos;
	// Moves the text one unit along its local -z from the table position, so the two do not share
	// the same depth.
	textTable.transform.Translate(0,0,-1);
	
	// The text key is built from the level number, e.g. "Adventure23" for level 23.
	Utilites.SetText("textTable",go,"Adventure"+Player.adventureCurrentLevel,mat.fontTransparent);
}
//=====================================================================================
void O_Map()
{
	for(int i=1;i<=7;i++)
	{
		alphaMapD[i]=0;//alpha V for All.
	}
	
	// Only the current episode's map and the path materials get a visible target, and only after
	// Next was pressed.
	if(nextButton)
	{
		alphaMapD[Player.adventureCurrentEpisode]=1;//set V of current map.
		alphaPartD=1;//render map way and particles.
	}
	
	for(int i=1;i<=7;i++)
	{
		alphaMap[i]=Utilites.CurveValue3(alphaMap[i],alphaMapD[i],alphaSpeed);
		map[i].renderer.material.color=new Color (1, 1, 1, alphaMap[i]);
		if(alphaMap[i]==0)
		{
			 map[i].renderer.enabled=false;
		}
		else
		{
			 map[i].renderer.enabled=true;
		}
	}
	
	// The path and butterfly materials are shared, so one alpha fades all ten particles and the
	// butterfly together.
	alphaPart=Utilites.CurveValue3(alphaPart,alphaPartD,alphaSpeed);
	mat.AnimAdventurePart1.color =new Color (1, 1, 1, alphaPart);
	mat.AnimAdventurePart2.color =new Color (1, 1, 1, alphaPart);
	mat.Butterfly.color =new Color (1, 1, 1, alphaPart);
		
///--------
	for(int i=1;i<=10;i++)
	{
		// Particles past the current episode level use the first material, the rest the second;
		// with episodeLevel 3, particles 1 to 3 use Part2 and 4 to 10 use Part1.
		if(i>episodeLevel)
		{
			particles[i].renderer.sharedMaterial=mat.AnimAdventurePart1;
		}
		else
		{
			particles[i].renderer.sharedMaterial=mat.AnimAdventurePart2;
		}
		
		if(i==episodeLevel)
		{
			// The butterfly sits on the current level's particle, one unit further along z.
			float x=particles[i].transform.localPosition.x;
			float y=particles[i].transform.localPosition.y;
			float z=particles[i].transform.localPosition.z;
			butterfly.transform.localPosition=new Vector3(x,y,z+1f);
		}
	}
	
///--------
	O_Butterfly();
}
//=====================================================================================
void O_Butterfly()
{
	float ratio=0.4f;
	// Target tilt is 60·sin(1.6t) clamped to ±30 degrees, so it holds at each limit for part of
	// every cycle; while clamped, speed drops from 1.001 to 1.
	pitchD=60*Mathf.Sin(Time.time*1.6f);
	speed=1.001f;
	if(pitchD>30)
	{
		pitchD=30;
		speed=1;
	}
	if(pitchD<-30)
	{
		pitchD=-30;
		speed=1;
	}
	
	// Target width is 0.4 plus |sin(speed·t/0.4)|/1.4, so it swings between 0.4 and about 1.11.
	float scaleTarget=ratio+Mathf.Abs(Mathf.Sin(speed*(Time.time/0.4f)))/1.4f;
	
	// Tilt and width are smoothed toward their targets with CurveValue rather than set directly.
	pitch=Utilites.CurveValue(pitch,pitchD,1.5f);
	scale=Utilites.CurveValue(scale,scaleTarget,1.5f);
	
	butterfly.transform.localEulerAngles=new Vector3(0,0,pitch);
	// Only the x scale changes, squashing the butterfly sideways.
	butterfly.transform.localScale=new Vector3(scale, 1,1);
}

//=====================================================================================
public static void O_ButtonNextPlay()
{
	if(!nextButton)
	{
		bNext.SetActiveRecursively(true);
		bPlay.SetActiveRecursively(false);
	}
	else
	{
		bNext.SetActiveRecursively(false);
		bPlay.SetActiveRecursively(true);
	}
}
//=====================================================================================
public static void U_M_Adventure()
{
	// Resets the screen to the table view; the Next button shows and Play hides.
	nextButton=false;
	
	O_Gameplay.gameMode="Adventure";
	
	// Sentinel that forces O_Title to rewrite the title on the first frame.
	seasonOLD="for update";
	
	alphaPart=0;
	alphaPartD=0;
	// Path and butterfly materials are hidden at once here rather than faded.
	mat.AnimAdventurePart1.color=new Color (1, 1, 1, alphaPart);
	mat.AnimAdventurePart2.color=new Color (1, 1, 1, alphaPart);
	mat.Butterfly.color=new Color (1, 1, 1, alphaPart);
	
	O_ButtonNextPlay();
	
	// Portraits and maps start fully transparent with hidden targets, so the current portrait
	// fades in from zero.
	for(int i=1;i<=7;i++)
	{
		alphaPrinc[i]=0;//alpha
		alphaPrincD[i]=0;
		
		alphaMap[i]=0;//alpha
		alphaMapD[i]=0;
	}
	
	Utilites.HS_Button(bNext,true);
	Utilites.HS_Button(bPlay,false);
	
	for(int i=1;i<=7;i++)
	{
		princess[i].renderer.material.color=new Color (1, 1, 1, 0);
		map[i].renderer.material.color=new Color (1, 1, 1, 0);
	}
	
	SetWayPartPosition();
	
	SetEpisode();
	// Places the table and sets its level text for the episode just computed.
	PositionTable();
	
//table.
	alphaTable=0;
	alphaTableD=0;
	table.renderer.material.color=new Color (1, 1, 1, alphaTable);
	textTable.renderer.material.color=new Color (1, 1, 1, alphaTable);
	
	// Without cheats, the three cheat buttons are hidden by scaling them to zero.
	if(!O_Menu.cheats)
	{
		bLevelNext.transform.localScale=new Vector3(0,0,0);
		bLevelPrev.transform.localScale=new Vector3(0,0,0);
		bReloadText.transform.localScale=new Vector3(0,0,0);
	}
}
//=====================================================================================
void O_Clicked(string name)
{
	switch (name)
	{
		// Goes back to the main menu, moving it in from the right.
		case bCloseName:
		O_M_Menu.U_M_Menu();
		UMenu.MenuOb(O_Menu.M_Adventure, O_Menu.M_Menu,"Right",1);
		O_Cursor.globalClickedObject=null;
		break;
		
		case bPlayName:
		// Runs Player.PlayerToGameplay before the level check below reads O_Gameplay.currentLevel.
		Player.PlayerToGameplay();
		if(!O_Menu.payWallDisable)
		{
			// Unless the pay wall is disabled, level 7 goes through RateItNow, level 12 goes
			// through PayWall, and any other level starts at once.
			switch(O_Gameplay.currentLevel)
			{
				case 7:
				RateItNow();
				break;
				case 12:
				PayWall();
				break;
				default:
				StartGameplay();
				break;
			}
		}
		else
		{
			StartGameplay();
		}
		// The click is cleared even when a rate or buy menu opened instead of gameplay.
		O_Cursor.globalClickedObject=null;
		break;

		case bNextName:
		nextButton=true;
		O_Cursor.globalClickedObject=null;
		break;
	
	} 
}
//=====================================================================================
 public static void RateItNow()
 {
 	// Desktop platforms start gameplay at once; platforms with no case here do nothing.
 	switch(O_Menu.ourPlatform)
	{
		case O_Const.Platform.window:
		StartGameplay();
		break;
		
		case O_Const.Platform.osx:
		StartGameplay();
		break;
		
		case O_Const.Platform.web:
		// On web the rate prompt appears only if the app is not rated and reminder2 is still 0;
		// reminder2 is then set to 1, so the prompt shows at most once, and gameplay does not
		// start on that click.
		if(!CallNativeCode.AppAlreadyRated() && O_M_RateItNow.reminder2==0)
		{
			O_M_RateItNow.reminder2=1;
			CallNativeCode.bRateIt();
		}
		else
		{
			StartGameplay();
		}
		break;
	}
 }
 //=====================================================================================
 public static void PayWall()
 {
 	switch(O_Menu.ourPlatform)
	{
		case O_Const.Platform.window:
		// On Windows the buy menu opens, coming in from the left, only when O_Menu.resolutionValue
		// is false; otherwise gameplay starts.
		if(!O_Menu.resolutionValue)
		{
			O_M_BuyNowELVINEX.U_M_BuyNowELVINEX();
			UMenu.MenuOb(O_Menu.M_Adventure,O_Menu.M_BuyNowELVINEX,"Left",19);
		}
		else
		{
			StartGameplay();
		}
		break;
		
		case O_Const.Platform.osx:
		StartGameplay();
		break;
		
		case O_Const.Platform.web:
		// On web the buy menu opens only if the purchase is not found; otherwise gameplay starts.
		if(!CallNativeCode.AppAlreadyPurchased())
		{
			UMenu.MenuOb(O_Menu.M_Adventure,O_Menu.M_BuyNow,"Left",17);
		}
		else
		{
			StartGameplay();
		}
		break;
	}
 }
 //=====================================================================================
 public static void StartGameplay()
 {
 	// Changes the screen, then sends "MenuLevel" with 100 to the menu object and clears the
 	// pending click.
 	Create.ScreenChange(1);
		
	O_Menu.menu.SendMessage("MenuLevel",100);
	O_Cursor.globalClickedObject=null;
 }
 //=====================================================================================
 public static void SetWayPartPosition()
 {
 	// Every particle sits at z = 1, which puts the butterfly at z = 2.
 	float z=1f;
 	// Each case holds ten fixed path points for one episode's map, in level order; episodes
 	// outside 1 to 7 leave the particles where they were.
 	switch(Player.adventureCurrentEpisode)
		{
			case 1:
			particles[1].transform.localPosition =new Vector3(0.01f, -1.06f, z);
			particles[2].transform.localPosition =new Vector3(-0.33f, -0.53f, z);
			particles[3].transform.localPosition =new Vector3(-0.76f, -0.09f, z);
			particles[4].transform.localPosition =new Vector3(-1.35f, 0.25f, z);
			particles[5].transform.localPosition =new Vector3(-1.95f, 0.40f, z);
			particles[6].transform.localPosition =new Vector3(-2.57f, 0.39f, z);
			particles[7].transform.localPosition =new Vector3(-3.19f, 0.25f, z);
			particles[8].transform.localPosition =new Vector3(-3.75f, -0.07f, z);
			particles[9].transform.localPosition =new Vector3(-4.20f, -0.53f, z);
			particles[10].transform.localPosition =new Vector3(-4.54f, -1.08f, z);
			break;
			
			case 2:
			particles[1].transform.localPosition =new Vector3(3.05f, -2.33f, z);
			particles[2].transform.localPosition =new Vector3(3.78f, -1.63f, z);
			particles[3].transform.localPosition =new Vector3(3.93f, -1.12f, z);
			particles[4].transform.localPosition =new Vector3(3.72f, -0.58f, z);
			particles[5].transform.localPosition =new Vector3(2.78f, 0.32f, z);
			particles[6].transform.localPosition =new Vector3(1.86f, 0.12f, z);
			particles[7].transform.localPosition =new Vector3(1.42f, -0.48f, z);
			particles[8].transform.localPosition =new Vector3(1.20f, -1.08f, z);
			particles[9].transform.localPosition =new Vector3(1.65f, -1.85f, z);
			particles[10].transform.localPosition =new Vector3(2.30f, -2.26f, z);
			break;
			
			case 3:
			particles[1].transform.localPosition =new Vector3(-1.53f, -2.29f, z);
			particles[2].transform.localPosition =new Vector3(-0.58f, -1.47f, z);
			particles[3].transform.localPosition =new Vector3(-0.55f, -1.00f, z);
			particles[4].transform.localPosition =new Vector3(-1.01f, 0.01f, z);
			particles[5].transform.localPosition =new Vector3(-2.28f, 0.62f, z);
			particles[6].transform.localPosition =new Vector3(-2.95f, 0.53f, z);
			particles[7].transform.localPosition =new Vector3(-3.52f, 0.01f, z);
			particles[8].transform.localPosition =new Vector3(-3.92f, -1.64f, z);
			particles[9].transform.localPosition =new Vector3(-3.16f, -2.43f, z);
			particles[10].transform.localPosition =new Vector3(-2.71f, -2.32f, z);
			break;
			
			case 4:
			particles[1].transform.localPosition =new Vector3(3.55f, -1.25f, z);
			particles[2].transform.localPosition =new Vector3(3.68f, -0.72f, z);
			particles[3].transform.localPosition =new Vector3(3.36f, -0.04f, z);
			particles[4].transform.localPosition =new Vector3(2.74f, 0.43f, z);
			particles[5].transform.localPosition =new Vector3(2.15f, 0.31f, z);
			particles[6].transform.localPosition =new Vector3(1.39f, 0.16f, z);
			particles[7].transform.localPosition =new Vector3(1.24f, -0.15f, z);
			particles[8].transform.localPosition =new Vector3(1.11f, -0.75f, z);
			particles[9].transform.localPosition =new Vector3(1.69f, -1.33f, z);
			particles[10].transform.localPosition =new Vector3(1.81f, -1.62f, z);
			break;
			
			case 5:
			particles[1].transform.localPosition =new Vector3(-1.59f, -1.89f, z);
			particles[2].transform.localPosition =new Vector3(-0.83f, -1.55f, z);
			particles[3].transform.localPosition =new Vector3(-1.01f, -0.79f, z);
			particles[4].transform.localPosition =new Vector3(-1.22f, 0.09f, z);
			particles[5].transform.localPosition =new Vector3(-1.86f, 0.01f, z);
			particles[6].transform.localPosition =new Vector3(-2.48f, 0.58f, z);
			particles[7].transform.localPosition =new Vector3(-2.95f, 0.25f, z);
			particles[8].transform.localPosition =new Vector3(-4.02f, -0.12f, z);
			particles[9].transform.localPosition =new Vector3(-3.98f, -0.91f, z);
			particles[10].transform.localPosition =new Vector3(-3.56f, -1.80f, z);
			break;
			
			case 6:
			particles[1].transform.localPosition =new Vector3(3.43f, -1.86f, z);
			particles[2].transform.localPosition =new Vector3(4.00f, -1.12f, z);
			particles[3].transform.localPosition =new Vector3(4.03f, -0.05f, z);
			particles[4].transform.localPosition =new Vector3(3.40f, 0.76f, z);
			particles[5].transform.localPosition =new Vector3(2.46f, 1.03f, z);
			particles[6].transform.localPosition =new Vector3(1.45f, 0.66f, z);
			particles[7].transform.localPosition =new Vector3(0.90f, -0.03f, z);
			particles[8].transform.localPosition =new Vector3(0.84f, -1.21f, z);
			particles[9].transform.localPosition =new Vector3(1.54f, -1.81f, z);
			particles[10].transform.localPosition =new Vector3(2.46f, -2.29f, z);
			break;
			
			case 7:
			particles[1].transform.localPosition =new Vector3(-1.97f, -1.99f, z);
			particles[2].transform.localPosition =new Vector3(-1.12f, -1.23f, z);
			particles[3].transform.localPosition =new Vector3(-0.97f, -0.57f, z);
			particles[4].transform.localPosition =new Vector3(-1.26f, 0.35f, z);
			particles[5].transform.localPosition =new Vector3(-1.95f, 0.83f, z);
			particles[6].transform.localPosition =new Vector3(-3.07f, 0.71f, z);
			particles[7].transform.localPosition =new Vector3(-3.59f, 0.34f, z);
			particles[8].transform.localPosition =new Vector3(-3.93f, -0.59f, z);
			particles[9].transform.localPosition =new Vector3(-3.69f, -1.41f, z);
			particles[10].transform.localPosition =new Vector3(-2.92f, -2.00f, z);
			break;
		}
 }
//=====================================================================================
void AllText()
{
	//textTable
	Utilites.SetText("textTable",this.gameObject,"Adventure1",mat.fontTransparent);
	
	// Button labels use keys only, with no font material given.
	Utilites.SetText(bCloseName,this.gameObject,"buttonBack",null);
	Utilites.SetText(bNextName,this.gameObject,"buttonNext",null);
	Utilites.SetText(bPlayName,this.gameObject,"buttonPlay",null);
}
//=====================================================================================
void Start()
{
	this.transform.localPosition=new Vector3(0,0,0);
	Utilites.SetAnimDiam(this.gameObject);
	titleTextAdd=string.Empty;
	
	AllText();
	
	// Must be set before PositionTable runs, since that method passes go to Utilites.SetText.
	go=this.gameObject;
	
	bClose=UMenu.SetButton(this.gameObject,string.Empty,bCloseName);
	bNext=UMenu.SetButton(this.gameObject,string.Empty,bNextName);
	bPlay=UMenu.SetButton(this.gameObject,string.Empty,bPlayName);
	
	bLevelNext=UMenu.SetCheatsButton(this.gameObject,string.Empty,bLevelNextName);
	bLevelPrev=UMenu.SetCheatsButton(this.gameObject,string.Empty,bLevelPrevName);
	bReloadText=UMenu.SetCheatsButton(this.gameObject,string.Empty,bReloadTextName);

	title=this.gameObject.transform.Find("title").gameObject;
	butterfly=this.gameObject.transform.Find(menuChildName+"butterfly").gameObject;

	table=this.gameObject.transform.Find(menuChildName+"Table01").gameObject;
	textTable=this.gameObject.transform.Find("textTable").gameObject;
	
	// Size 8 so episodes 1 to 7 index directly; slot 0 is unused.
	alphaPrinc=new float[8];
	alphaPrincD=new float[8];
	
	alphaMap=new float[8];
	alphaMapD=new float[8];
	
	for(int i=1;i<=7;i++)
	{
		// Child names are built as "Princ0"+i and "Map0"+i, giving Princ01 to Princ07 and Map01 to
		// Map07.
		princess[i]=this.gameObject.transform.Find(menuChildName+"Princ0"+i).gameObject;
		map[i]=this.gameObject.transform.Find(menuChildName+"Map0"+i).gameObject;
		// Maps start transparent so they stay hidden until O_Map fades one in.
		map[i].renderer.material.color=new Color (1, 1, 1, 0);
	}
	
	
	diamL=this.gameObject.transform.Find(menuChildName+"diamL").gameObject;
	diamR=this.gameObject.transform.Find(menuChildName+"diamR").gameObject;
	
	// Builds the ten path particles as copies of diamL, parented to this menu, named wayParticles1
	// to wayParticles10, scaled to 0.6, and all given the first path material.
	for(int i=1;i<=10;i++)
	{
		particles[i]=(GameObject)Instantiate(diamL);
		particles[i].transform.parent=this.gameObject.transform;
		particles[i].name="wayParticles"+i;
		particles[i].renderer.sharedMaterial=mat.AnimAdventurePart1;
		particles[i].transform.localScale=new Vector3(0.6f, 0.6f, 0.6f);
	}
}
}
