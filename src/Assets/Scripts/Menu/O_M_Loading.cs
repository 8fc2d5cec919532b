/*
 * Shows the start-up splash and loading screens and starts loading the game scene. Awake reads the
 * full-screen flag and the language from plist files and loads the texts. The Start coroutine then
 * loads the splash, loading and short-message images from disk. Meanwhile, Update runs the
 * levelBeh state machine: it fades the splash in and out, fades the loading image in, starts the
 * additive load of _Intro, fades out, and finally destroys this object. A click during the splash
 * jumps straight to the loading image.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
	
	public class O_M_Loading : MonoBehaviour
	{

		private float timeCr;
		
		private float alpha;
		private GameObject back;
		private GameObject plane;
		private GameObject plane2;
		
		public Texture2D splash1;
		public Texture2D loading;

		public string pathToTexFile;
		
		public string language;
		
		public string pathToSplash1;
		
		public WWW www;
		public string pathToFile;
		
		public int levelBeh;/* 0 - waiting for splash1
							 * 10 - splash1 fade in
							 * 20 - splash1 pause
							 * 30 - splash1 fade out
							 * 40 - waiting for loading
							 * 50 - loading fade in
							 * 60 - loading pause
							 * 70 - loading fade out
							 * 80 - destroy*/
		
		public static Texture2D ShortMessagesTex;
		/// <summary>
		/// Last full-screen state applied. Update compares it with Screen.fullScreen each frame and
		/// applies the resolution again when the player toggles it.
		/// </summary>
		public static bool fullScreen;

		
		void Update ()
		{
			float dt = Time.deltaTime;
			
			plane.transform.Rotate(0,0,20*dt);
			plane2.transform.Rotate(0,0,-20*dt);

			if (fullScreen != Screen.fullScreen) 
			{
				fullScreen = Screen.fullScreen;
				StartCoroutine(Scr.ChangeRes(fullScreen));
			}
			
			// State -1, set in Start on iPhone, holds everything until the native modules report
			// inactive; the splash sequence then starts at 0.
			if (!CallNativeCode.bfgModulesIsActive() && levelBeh == -1)
				levelBeh = 0;
			
			switch(levelBeh)
			{
			case 10:
			case 20:
			case 30:
				// A click during any splash state shows black and skips to waiting for the loading
				// image.
				if (Input.GetMouseButtonDown(0))
				{
					back.renderer.sharedMaterial.color = new Color(0,0,0,1);
					levelBeh = 40;
				}
				break;
			}
			
			switch(levelBeh)
			{
			case 0:
				// Start loads splash1 in a coroutine, so this state waits, frame after frame,
				// until the texture is assigned.
				if (splash1 != null)
				{
					back.renderer.sharedMaterial.mainTexture = splash1;	
					levelBeh = 10;
					
				}
				break;
				
			case 10:
				// Fades the colour from black toward white, which brightens the splash; the state
				// changes only once alpha equals exactly 1.
				alpha = Utilites.CurveValue3(alpha,1,0.5f);
				back.renderer.sharedMaterial.color = new Color(alpha,alpha,alpha,1);
	
				if (alpha == 1)
				{
					levelBeh = 20;
					timeCr = Time.time;
				}
				break;
				
			case 20:
				if (Time.time - timeCr > 1)
				{
					levelBeh = 30;
				}
				break;
				
			case 30:
				alpha = Utilites.CurveValue3(alpha,0,0.5f);
				back.renderer.sharedMaterial.color = new Color(alpha,alpha,alpha,1);
	
				if (alpha == 0)
				{
					levelBeh = 40;
					timeCr = Time.time;
				}
				break;
			
			
			case 40:
				if (loading != null)
				{
					back.renderer.sharedMaterial.mainTexture = loading;	
					if (splash1 != null)
					{
						UnityEngine.Object.Destroy(splash1);
					}
					levelBeh = 50;
                    CallNativeCode.ShowIndicatorView();
				}
				
				
				break;
				
			case 50:
				alpha = Utilites.CurveValue3(alpha,1,0.5f);
				back.renderer.sharedMaterial.color = new Color(alpha,alpha,alpha,1);
	
				if (alpha == 1)
				{
					levelBeh = 60;
					// The _Intro scene starts loading additively only after the loading image is
					// fully shown.
					StartCoroutine(LoadGame());
					timeCr = Time.time;
				}
				break;
				
			case 60:
				if (Time.time - timeCr > 1)
				{
					levelBeh = 70;
				}
				break;
				
			case 70:
			case 71:
				
				alpha = Utilites.CurveValue3(alpha,0,0.5f);
				// Fades the alpha channel rather than the brightness, so the loading image becomes
				// transparent instead of going black.
				back.renderer.sharedMaterial.color = new Color(1,1,1,alpha);
	
				if (alpha == 0)
				{
					levelBeh = 80;
					timeCr = Time.time;
				}
				// Moving to 71 keeps the native indicator from being hidden more than once while
				// the fade continues.
				if (alpha < 0.4f && levelBeh == 70) 
				{
					levelBeh = 71;
                    CallNativeCode.HideIndicatorView();
				}
				
				break;
			
			case 80:
				// The splash texture was already destroyed in state 40, so only the loading
				// texture and this screen remain to be destroyed.
				UnityEngine.Object.Destroy(loading);
				UnityEngine.Object.Destroy(gameObject);
				break;
			
			}
		}
		
		
	    /// <summary>
	    /// Yields once per frame until the additive scene load completes; nothing waits on this
	    /// coroutine.
	    /// </summary>
	    IEnumerator LoadGame()
	    {
	        AsyncOperation async = Application.LoadLevelAdditiveAsync("_Intro");
	        
	        while (!async.isDone)
	            yield return 0;
	    }
		
		
		void OnGUI ()
		{
		}		
		
		  IEnumerator LoadTexture(string url)
		  {
		    www = new WWW(url);
		     yield return www;
		  }
		
		IEnumerator Start()
		{
			timeCr = Time.time;
			alpha = 0;
			
			back = gameObject.transform.Find("M_Loading/Back").gameObject;
			plane = gameObject.transform.Find("M_Loading/plane").gameObject;
			plane2 = gameObject.transform.Find("M_Loading/plane2").gameObject;
			back.renderer.sharedMaterial.color = new Color(0,0,0,1);
			plane.renderer.sharedMaterial.color = new Color(1,1,1,0);
			plane2.renderer.sharedMaterial.color = new Color(1,1,1,0);
			
			//if file exists
		    pathToTexFile = PathUtils.GetAppPath() +"/"+ pathToSplash1;
		    // Without a splash file, the sequence starts at state 40, the loading image.
		    if (File.Exists(pathToTexFile))
			{
			  		yield return StartCoroutine(LoadTexture("file:///" + pathToTexFile));
			  		splash1 = www.texture;
			}
					
			else
			{
				levelBeh = 40;
			}
		  
			  // On iPhone this overrides either outcome above with state -1, so the splash waits
			  // for the native modules.
			  if (Application.platform == RuntimePlatform.IPhonePlayer)
			  	levelBeh = -1;

		    pathToTexFile = "file:///" + PathUtils.GetAppPath() +"/Load/Language/"+ language +"/Loading.jpg";
		  		yield return StartCoroutine(LoadTexture(pathToTexFile));
		  		loading = www.texture;
					
			back.renderer.sharedMaterial.color = new Color(0,0,0,1);
		  
		    pathToTexFile = "file:///" + PathUtils.GetAppPath() +"/Load/Language/"+ language +"/ShortMessages.png";
		  		yield return StartCoroutine(LoadTexture(pathToTexFile));
		  		// The short-message image is copied into a 512 × 1024 ARGB32 texture kept in a
		  		// static field.
		  		ShortMessagesTex = new Texture2D(512,1024,TextureFormat.ARGB32,false);
		  		www.LoadImageIntoTexture(ShortMessagesTex);



		}
		
		/// <summary>
		/// Runs before Start. Reads the full-screen flag from Config.plist, defaulting to true when
		/// the file is missing, and the language and splash path from Settings.plist, defaulting to
		/// English. It then sets the menu paths and language before calling text.Load.
		/// </summary>
		void Awake()
		{

			Application.targetFrameRate = 300;
			
			
			
            CallNativeCode.FA_StartGame();

			//Configurator Init
			String mFile = PathUtils.GetPathConfig () + "/Config.plist";	
			Hashtable mPList = new Hashtable ();
			if (File.Exists (mFile)) 
			{
				PListSerializer.LoadPlistFromFile (mFile, mPList); 
				
				fullScreen = (bool)mPList["FullScreen"];
			}
			else
			{
				fullScreen = true;
			}
			StartCoroutine(Scr.ChangeRes (fullScreen));
			
			CallNativeCode.ShowDashboard();			
			
			mFile = PathUtils.GetAppPath() + "/Load/Settings.plist";	
			Hashtable LPlist = new Hashtable ();
			if (File.Exists (mFile)) 
			{
				PListSerializer.LoadPlistFromFile (mFile, LPlist); 
				
				language = (String)LPlist["Language"];
				pathToSplash1 = (String)LPlist["pathToSplash1"];
			}
			else
			{
				language = "English";
			}
			O_Menu.SetPathes();
			O_Menu.language = language;

			text.Load();
		}
	}
