/*
 * Holds materials and textures in static fields so other scripts can reach them, and animates
 * several of them. Start builds the font materials, loads the rest from Resources and sets up the
 * particle parts. It assigns every material that Update touches before its only yield, and that
 * first stretch of Start runs before the first Update. Update then steps texture offsets and the
 * diamond frame counter on a timer of about 0.03 seconds, and counts frames for the on-screen FPS
 * label shown while O_Menu.cheats is on.
 */
using UnityEngine;
using System.Collections;

public class mat : MonoBehaviour {
	public static Material Butterfly;
	public static Material flash;	
	public static Material sparkleBomb;		
	public static GameObject[] particleSky = new GameObject[33];	
	public static Material AnimAdventurePart1;	
	public static Material AnimAdventurePart2;	
	public static Material ShortMessages;
	public static Material M_ConsoleTex;
	public static Material M_ConsoleDemon;	
	public static Material artifactIce;
	public static Material M_ConsoleArtefact;		
	public static Material blocks;		
	public static Material particleTex;
	public static Material mirrors;
	public static Material mirrorsV;
	public static Material blocksV;
	public static Material animDiamRed;
	public static Material fire1;
	public static Material Princ1;		// Princess
	public static Material Princ2;	
	public static Material Princ3;	
	public static Material Princ4;	
	public static Material Princ5;
	public static Material fontTransparent;
	public static Material fontPartAlphaBlend;
	public static Material fontConsole;
	public static Material mana;
	public static Material spells;
	public static Material diamBlue;
	public static Material spellsHelp;
	
	/// <summary>
	/// Shared frame number that cycles from 1 to 32; RotateAnimDiam in Utilites reads it to pick
	/// the diamond sprite frame.
	/// </summary>
	public static int  timeDiamCadr = 0;
	private float timeDiamCadrTime = 0;	
	private float offsetX = 0;
	private float offsetY = 0;
	private float sparkleBombOffsetX = 0;
	private Vector2 offset;
	private Vector2 sparkleBombOffset;
	
	public WWW www;
	public Texture2D ShortMessagesTex;
	public static Texture2D screenChangeTex;
	private float cadrDiamBlue		= 0;
	//FPS
	private float timeFPS = 0;
	private float countFPS = 0;
	private float count2FPS = 0;
	
	public static Texture fontTexture;
	
	void Update () {
		// Текстура диаманта
		if ( Time.time - timeDiamCadrTime > 0.03f ) {
			// All these steps advance once per tick rather than per frame, so their speed does not
			// depend on frame rate.
			timeDiamCadrTime = Time.time;	
			timeDiamCadr ++;
			if ( timeDiamCadr > 32 ) { timeDiamCadr = 1; }	
			//FOG
			offsetY = offsetY + 0.002f;
			offsetX = offsetX + 0.002f;
			Vector2 offsetFog = new Vector2(offsetX,offsetY);
			ShortMessages.SetTextureOffset ("_Clouds", offsetFog);
			//SparkleBomb text    				
			sparkleBombOffsetX = sparkleBombOffsetX + 0.125f;
			// The step of 0.125 wraps at 1, so the SparkleBomb texture cycles through 8 horizontal
			// positions.
			if ( sparkleBombOffsetX >= 1 ) { sparkleBombOffsetX = 0;}
			Vector2 sparkleBombOffset = new Vector2(sparkleBombOffsetX,0);
			sparkleBomb.SetTextureOffset ("_MainTex", sparkleBombOffset);
			///////////////////////////////////
			cadrDiamBlue ++;
			if (cadrDiamBlue > 32) {cadrDiamBlue = 1;}
			O_DiamBlue(cadrDiamBlue);
		}	
		
		FPS();
	}
	
	/// <summary>
	/// Turns a frame number into a texture offset, e.g. cadr 10 gives y = 1 and x = 10, so the
	/// offset is (0.25, 0.75).
	/// </summary>
	void O_DiamBlue(float cadr){
		float x,y;		
		float SizeX = 8;
		y = Mathf.Floor(cadr/SizeX);
		x = cadr - (y-1)*SizeX;
		Vector2 diamOffset = new Vector2( x*0.125f-1 , 1-y*0.25f );
		diamBlue.SetTextureOffset ("_MainTex", diamOffset);
	}
	
	/// <summary>
	/// Counts frames only while cheats are on; about once a second it stores the count for OnGUI to
	/// show and restarts it.
	/// </summary>
	void FPS(){
		if ( O_Menu.cheats  == true  ) {
			count2FPS ++;
			if ( Time.time - timeFPS >  1  ) {
				timeFPS = Time.time; countFPS = count2FPS ; 
				count2FPS = 0;
			}
		}
	}
	
	void OnGUI(){		
		if ( O_Menu.cheats  == true ) {
			GUI.Label(new Rect(10, 10, 80, 20), "FPS: " + countFPS);
			GUI.Label(new Rect(10, 50, 300, 20), "O_Menu.menuLevel: " + O_Menu.menuLevel);
		}
	}
	
	/// <summary>
	/// Yielding the WWW makes the caller wait until the download finishes; the result stays in the
	/// www field.
	/// </summary>
	IEnumerator LoadTexture(string url) {
	    www = new WWW(url);   
	    yield return www;	    
	}
	
	IEnumerator Start () {
		//FAINT		
		fontTexture = GameObject.Find("/_Menu/M_Menu/bOptions").renderer.sharedMaterial.mainTexture;
		
		//////// FONTS Material for formula and nomber   ///////////////////
		fontTransparent = new Material (Shader.Find ("Transparent/Diffuse"));
		// Both font materials share the texture taken from the scene's bOptions renderer, which
		// must exist when Start runs.
		fontTransparent.mainTexture = fontTexture;
		fontConsole = new Material (Shader.Find ("Transparent/Diffuse"));
		fontConsole.mainTexture = fontTexture;
		
		Butterfly = Resources.Load( "Menu/Texture/_MD/Butterfly", typeof(Material)) as Material;
		AnimAdventurePart1 = Resources.Load( "Menu/Texture/_FX/AnimAdventurePart1", typeof(Material)) as Material;
		AnimAdventurePart2 = Resources.Load( "Menu/Texture/_FX/AnimAdventurePart2", typeof(Material)) as Material;
		diamBlue = Resources.Load( "Menu/Texture/_FX/diamBlue", typeof(Material)) as Material;
		
		artifactIce = Resources.Load( "Menu/Texture/_MD/artifactIce", typeof(Material)) as Material;
		mana = Resources.Load( "Menu/Texture/_MD/mana", typeof(Material)) as Material;
				
		sparkleBomb = Resources.Load( "Menu/Texture/_FX/SparkleBomb", typeof(Material)) as Material;				
		spells = Resources.Load( "Menu/Texture/_FX/Spells", typeof(Material)) as Material;
		spellsHelp = Resources.Load( "Menu/Texture/_FX/SpellsHelp", typeof(Material)) as Material;

		fire1 = Resources.Load( "Menu/Texture/_FX/Fire1", typeof(Material)) as Material;
		flash = Resources.Load( "Menu/Texture/_FX/flash", typeof(Material)) as Material;
		
		//MENU
		M_ConsoleTex = Resources.Load( "Menu/Texture/M_ConsoleTex", typeof(Material)) as Material;
		M_ConsoleDemon = Resources.Load( "Menu/Texture/M_ConsoleDemon", typeof(Material)) as Material;
		M_ConsoleArtefact = Resources.Load( "Menu/Texture/M_ConsoleArtefact", typeof(Material)) as Material;
		
		// PARTICLES	particleSky
		particleTex = Resources.Load( "Menu/Texture/ParticleTex", typeof(Material)) as Material;
		
		// DIAMOND M_MenuGame
		animDiamRed = Resources.Load( "Menu/Texture/_FX/AnimDiamRed", typeof(Material)) as Material;		
		blocks = Resources.Load( "Menu/Texture/Blocks", typeof(Material)) as Material;	
		blocksV = Resources.Load( "Menu/Texture/BlocksV", typeof(Material)) as Material;			
		mirrors = Resources.Load( "Menu/Texture/Mirrors", typeof(Material)) as Material;
		mirrorsV = Resources.Load( "Menu/Texture/MirrorsV", typeof(Material)) as Material;	
		
		GameObject obj = Resources.Load( "Menu/M_Particles") as GameObject;
		// Only indices 1 through 32 are filled, from prefab children named "Part1" to "Part32",
		// each set to share particleTex.
		for (int i = 1; i <= 32; i++ ){
			particleSky[i] = obj.transform.Find("Part"+i).gameObject;
			particleSky[i].renderer.sharedMaterial = particleTex;
		}
		
		ShortMessages = Resources.Load( "Menu/Texture/ShortMessages", typeof(Material)) as Material;		
		// A texture already loaded by O_M_Loading is reused; otherwise the language's PNG is read
		// from disk and Start waits on that download.
		ShortMessagesTex = O_M_Loading.ShortMessagesTex;
		if ( ShortMessagesTex == null ) {
		    string pathToTexFile = "file:///" + O_Menu.pathApplicationData+"/Load/Language/"+O_Menu.language+"/ShortMessages.png";			
			yield return StartCoroutine( LoadTexture(pathToTexFile) );
			// The texture is created with a fixed format, and the downloaded image data is then
			// loaded into it.
			ShortMessagesTex = new Texture2D(512, 1024, TextureFormat.ARGB4444, false);
			www.LoadImageIntoTexture(ShortMessagesTex);
		}			
		ShortMessages.mainTexture = ShortMessagesTex;
	}
}
