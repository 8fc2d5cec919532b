/*
 * Drives the options panel. Start finds its buttons, slider markers and toggle diamonds, removes
 * the fullscreen and cursor controls on iPhone, and then U_M_Options places the sliders from the
 * stored volumes. Each frame, Update lights the buttons and lets a held left mouse button drag the
 * sound or music marker, which writes O_Menu.soundVolume or musicVolume. It then passes the
 * clicked object's name to O_Clicked, which flips stored settings, moves to the reset, credits or
 * main menus, or advances a four-button hidden sequence that toggles O_Menu.cheats. The static
 * object fields let the static U_M_Options and O_Options run from other menus once Start has
 * filled them.
 */
using UnityEngine;

public class O_M_Options : MonoBehaviour 
{  
    public	const string bCloseName = "bClose";
	public	const string bSoundVolumeName = "bSoundVolume";
	public	const string bMusicVolumeName = "bMusicVolume";		
	public	const string bFullScreenName = "bFullScreen";		
	public	const string bCustomCursorName = "bCustomCursor";
	public	const string bShowTipsName = "bShowTips";
	public	const string bResetName = "bReset";
	public	const string bCreditsName = "bCredits";		
	public	const string bCh01Name = "bCh01";
	public	const string bCh02Name = "bCh02";
	public	const string bCh03Name = "bCh03";
	public	const string bCh04Name = "bCh04";
	
	public	static GameObject 	bClose;
	public	static GameObject 	bCredits;

	public	static GameObject 	bsoundVolume;
	public	static GameObject 	bmusicVolume;
	public	static GameObject 	bFullScreen;
	public	static GameObject 	bCustomCursor;
	public	static GameObject 	bShowTips;
	public	static GameObject 	bResolutionPrev;
	public	static GameObject 	bResolutionNext;
	public	static GameObject   bReset;
	
	/// <summary>
	/// Copies of O_Menu.soundVolume and musicVolume, refreshed at the end of every Update.
	/// </summary>
	public 	float 	s;
	public 	float 	m;
	
	/// <summary>
	/// Static because the static U_M_Options hides it when the panel is prepared.
	/// </summary>
	public	static GameObject	textCheatMode;
	public	GameObject textFullScreen;
	public	GameObject textCustomCursor;
	
	/// <summary>
	/// Slider markers and toggle diamonds found in Start; U_M_Options and O_Options use them
	/// directly, so calling either before Start has run on this panel hits null references.
	/// </summary>
	public	static GameObject 	msoundVolume;
	public	static GameObject 	mmusicVolume;
	public	static GameObject 	mFullScreen;
	public	static GameObject 	mCustomCursor;
	public	static GameObject 	mShowTips;
	
	/// <summary>
	/// Prefix for controls nested under the M_Options child; close, reset and credits are looked up
	/// at the panel's top level with an empty prefix instead.
	/// </summary>
	private	string menuChildName = "M_Options/";
	private	string clickedName;
	
	public	Resolution[] resolutions;
	/// <summary>
	/// This panel's copy of O_Menu.resolutionIndex, taken in Awake; on close, a difference between
	/// the two is applied through Scr.ChangeRes and written back.
	/// </summary>
	public	int resolutionIndexFalse;	
	public	int resolutionIndexMax;

	public	static 	GameObject 	bCh01;
	public	static 	GameObject 	bCh02;
	public	static 	GameObject 	bCh03;
	public	static 	GameObject 	bCh04;
	
	/// <summary>
	/// Progress through the hidden ch01..ch04 sequence: 0 means none, and 1 to 4 marks the last
	/// correct button; any press out of order returns it to 0.
	/// </summary>
	public	static int cheatStep;
	/// <summary>
	/// Time.time of the last test sound and of the last flip of each toggle, used to throttle
	/// repeats while a click or drag persists.
	/// </summary>
	private	float testSoundTime;
	private	float bFullScreenTime;
	private	float bCustomCursorTime;
	private	float bShowTipsTime;
	private	float scaleCheat;
	private	float scaleCheatD;

	
	/// <summary>
	/// Per-frame order is: highlight buttons, handle slider drags, handle clicks, update the cheat
	/// text, then redraw the toggle diamonds, so a flip made by O_Clicked shows in the same frame.
	/// </summary>
	void Update() 
	{			
		UMenu.ButtonLight( bClose, 1 );
		
		UMenu.ButtonLight( bShowTips, 0 );
		
		UMenu.ButtonLight( bCredits, 1 );
		
		UMenu.ButtonLight( bReset, 1 );	

		// On iPhone the fullscreen and cursor buttons were destroyed in Start, so only other
		// platforms highlight them.
		switch ( O_Menu.ourPlatform )
		{
		case (int)platform.iPhone:					
			UMenu.ButtonLight( bReset, 1 );	
			break;
			
		default:
			UMenu.ButtonLight( bFullScreen, 0 );
			UMenu.ButtonLight( bCustomCursor, 0 );	
			break;
		}
		
		O_ClickedCrawler();
		
		// O_Clicked runs on every frame while O_Cursor.globalClickedObject stays set; cases that
		// do not clear it rely on their own timers to avoid repeating.
		if ( O_Cursor.globalClickedObject )	
		{	
			O_Clicked( O_Cursor.globalClickedObject.name ); 	
		}
		
		if ( O_Menu.cheats )
		{
			// While cheats are on, scaleCheat is passed to Utilites.CurveValue with target 1 each
			// frame, and the text takes the result with x halved; when cheats are off, zero scale
			// hides the text.
			scaleCheatD = 1;
			scaleCheat = Utilites.CurveValue( scaleCheat, scaleCheatD, 1 );
			textCheatMode.transform.localScale = new Vector3( 0.5f*scaleCheat, scaleCheat, scaleCheat );
		}
		else
		{
			textCheatMode.transform.localScale = new Vector3( 0, 0, 0 );
		}
		
		s = O_Menu.soundVolume;
		m = O_Menu.musicVolume;
		
		O_Options();
	}

	/// <summary>
	/// Sets each toggle diamond from its O_Menu flag through Utilites.HS_Diam. The fullscreen and
	/// cursor diamonds are skipped on iPhone because Start destroys them there, while show-tips
	/// applies on every platform.
	/// </summary>
	public	static	void O_Options()
	{
		switch ( O_Menu.ourPlatform )
		{
		case (int)platform.iPhone:					
			break;
			
		default:
			Utilites.HS_Diam( mFullScreen, O_Menu.fullScreen );
			Utilites.HS_Diam( mCustomCursor, O_Menu.customCursor );
			break;
		}
		
		Utilites.HS_Diam( mShowTips, O_Menu.showTips );
	}	
	
	/// <summary>
	/// Runs before Start; records the current resolution index and the list from
	/// Screen.resolutions, with resolutionIndexMax set to its length.
	/// </summary>
	void Awake()
    {
		resolutionIndexFalse = O_Menu.resolutionIndex;
		resolutions = Screen.resolutions;      
		resolutionIndexMax = resolutions.Length;
    }
	
	/// <summary>
	/// Half-width of the slider track in local units: marker x is clamped to [-1.16, 1.16], where
	/// -1.16 means volume 1 and +1.16 means volume 0.
	/// </summary>
	public	static	float limitXCrawler = 1.16f;
	
	/// <summary>
	/// Acts only while the left mouse button is held and O_Cursor.globalPickedObject is one of the
	/// two volume buttons; the matching marker then follows the cursor's local x. Any other picked
	/// object, or none, leaves the empty name, which matches no case.
	/// </summary>
	void O_ClickedCrawler()
	{
		float	_x;
		float	_y;
		float	_z;
		
		string pickedName = string.Empty;
		float _limit = limitXCrawler;
		
		GameObject goPicked = null;
		
		if ( Input.GetMouseButton( 0 ) )
		{
			goPicked	= O_Cursor.globalPickedObject;
		}
		
		if ( goPicked )
		{
			pickedName = goPicked.name;
		}	
		
		switch ( pickedName ) 
		{
		case bSoundVolumeName: //....................................................... sound
		
			_x = O_Menu.cursor.transform.localPosition.x;
			
			_y = msoundVolume.transform.localPosition.y;
			_z = msoundVolume.transform.localPosition.z;
			
			_x = Utilites.FixValue( _x, -_limit, _limit );
			msoundVolume.transform.localPosition = new Vector3( _x, _y, _z ); 
						
			// Example: x = -1.16 gives 1 - (-1 + 1) * 0.5 = 1, x = 0 gives 0.5, and x = 1.16 gives
			// 0; the outer FixValue keeps the result in [0, 1].
			O_Menu.soundVolume = Utilites.FixValue(1- ((_x/_limit + 1)*0.5f), 0, 1);
			
			// Only the sound slider plays feedback while dragging; music changes are silent here.
			TestSound();
		break;
		
		case bMusicVolumeName: //......................................................... music
			
			_x = O_Menu.cursor.transform.localPosition.x;
			
			_y = mmusicVolume.transform.localPosition.y;
			_z = mmusicVolume.transform.localPosition.z;
			
			_x = Utilites.FixValue( _x, -_limit, _limit );
			mmusicVolume.transform.localPosition = new Vector3( _x, _y, _z );

			O_Menu.musicVolume = Utilites.FixValue(1- ((_x/_limit + 1)*0.5f), 0, 1);
			
		break;

		}		
	}
	
	void TestSound()
	{
		// Plays the menu sound at most once per 0.2 seconds, so a drag held across many frames
		// does not fire it on every frame.
		if ( Time.time - testSoundTime > 0.2 )
		{
			testSoundTime = Time.time;
			O_Audio.soundSource.PlayOneShot( O_Audio.menu_MC );
		}
	}
	
	/// <summary>
	/// Inverse of the drag mapping: it places both markers from the stored volumes, refreshes the
	/// diamonds, and clears the cheat sequence and cheat text whenever the panel is prepared.
	/// </summary>
	public	static	void U_M_Options()
	{
		float	_x;
		float	_y;
		float	_z;
		
		float _limit = limitXCrawler;
		
		// x = ((1 - v) / 0.5 - 1) * limit; for example, v = 0.25 gives (1.5 - 1) * 1.16 = 0.58,
		// and dragging to 0.58 maps back to 0.25.
		_x = (1 - O_Menu.soundVolume) / 0.5f - 1;
		_x = _x*_limit;
					
		_y = msoundVolume.transform.localPosition.y;
		_z = msoundVolume.transform.localPosition.z;

		_x = Utilites.FixValue( _x, -_limit, _limit );				
		msoundVolume.transform.localPosition = new Vector3( _x, _y, _z );
	
		_x = (1 - O_Menu.musicVolume) / 0.5f - 1;
		_x = _x*_limit;
		
		_y = mmusicVolume.transform.localPosition.y;
		_z = mmusicVolume.transform.localPosition.z;
		
		_x = Utilites.FixValue( _x, -_limit, _limit );
		mmusicVolume.transform.localPosition = new Vector3( _x, _y, _z );	
					
		O_Options();
		
		cheatStep = 00;
		textCheatMode.transform.localScale = new Vector3( 0, 0, 0 );
	}
	
	void O_Clicked( string name ) 
	{	
		switch ( name ) 
		{
		case bCloseName:
			{	
				// Scr.ChangeRes is started with the current fullscreen flag only when the panel's
				// copy of the index differs from O_Menu.resolutionIndex, and the copy is then
				// stored back.
				if ( resolutionIndexFalse != O_Menu.resolutionIndex )
				{
					StartCoroutine( Scr.ChangeRes( O_Menu.fullScreen ) );
					
					O_Menu.resolutionIndex = resolutionIndexFalse;
				}
				
				// The main menu is refreshed before UMenu.MenuOb moves to it; clearing
				// globalClickedObject stops the next Update from handling the same click again.
				O_M_Menu.U_M_Menu();
				UMenu.MenuOb( O_Menu.M_Options, O_Menu.M_Menu, "Down", 1 );			
				O_Cursor.globalClickedObject = null;
			}
			break;
			
		case bResetName:				
			{	
				UMenu.MenuOb( O_Menu.M_Options, O_Menu.M_ResetGame, "Up", 20 );
				O_Cursor.globalClickedObject = null;		
			}
			break;
			
		case bCreditsName:				
			{	
				UMenu.MenuOb( O_Menu.M_Options, O_Menu.M_Credits, "Up", 21 );
				O_Cursor.globalClickedObject = null;					
			}
			break;			
	
		// This case and the two toggles below leave globalClickedObject set, so the 0.25-second
		// gate is what keeps one click from flipping the flag on every frame. A fullscreen flip
		// also starts Scr.ChangeRes at once.
		case bFullScreenName: //........................................................... fullscreen
			{	
				if ( Time.time - bFullScreenTime > 0.25f )
				{	
					bFullScreenTime = Time.time; 
					
					O_Menu.fullScreen = !O_Menu.fullScreen;
							
					StartCoroutine( Scr.ChangeRes( O_Menu.fullScreen ) );
				}													
			}
			break;
			
		case bCustomCursorName: //........................................................ customCursor
			{			
				if ( Time.time - bCustomCursorTime > 0.25f )
				{	
					bCustomCursorTime = Time.time;
					
					O_Menu.customCursor = !O_Menu.customCursor;										
				}
			}
			break;
			
		case bShowTipsName: //............................................................ showTips
			{			
				if ( Time.time - bShowTipsTime > 0.25f )
				{	
					bShowTipsTime = Time.time;
					
					O_Menu.showTips = !O_Menu.showTips;		
				}

			}
			break;
			
			
			
		case bCh01Name:  //....................................................................... ch01
			{
				// The first step requires both volumes below 0.1 and tips switched off; otherwise
				// the sequence restarts at 0.
				if  ( O_Menu.soundVolume < 0.1f && O_Menu.musicVolume < 0.1f && !O_Menu.showTips )
				{
					cheatStep = 01;
				}
				else
				{
					cheatStep = 0;
				}
				O_Cursor.globalClickedObject = null;	
			}
			break;
			
		case bCh02Name:  //....................................................................... ch02
			{
				if ( cheatStep == 01 )
				{
					cheatStep = 02;
				}
				else
				{
					cheatStep = 0;
				}
				O_Cursor.globalClickedObject = null;	
			}
			break;
			
		case bCh03Name:  //....................................................................... ch03
			{
				if ( cheatStep == 02 )
				{
					cheatStep = 03;
				}
				else
				{
					cheatStep = 0;
				}
				O_Cursor.globalClickedObject = null;	
			}
			break;
			
		case bCh04Name:  //....................................................................... ch04
			{
				// Completing step 4 toggles O_Menu.cheats only if O_Menu.cheatsPermit is set.
				// cheatStep then stays at 4, so pressing ch04 again without starting over from
				// ch01 resets it to 0.
				if ( cheatStep == 03 )
				{
					cheatStep = 04;
					
					if ( O_Menu.cheatsPermit )
					{
						O_Menu.cheats = !O_Menu.cheats;
					}
				}
				else
				{
					cheatStep = 0;
				}
				O_Cursor.globalClickedObject = null;	
			}
			
			break;
				
		}
	}
	
	/// <summary>
	/// Fills labels through Utilites.SetText; the version line joins the localized text.tips entry
	/// with the native build version, or with O_Menu.version when CallNativeCode.GetBuildVersion
	/// returns an empty string.
	/// </summary>
	void AllText()
	{
		Utilites.SetText( bCloseName, gameObject, "buttonOk" );
		Utilites.SetText( "textOptions", gameObject, "textOptions" );
		
		Utilites.SetText( "textSoundVolume", gameObject, "textSoundVolume" );
		Utilites.SetText( "textMusicVolume", gameObject, "textMusicVolume" );
		Utilites.SetText( "textCustomCursor", gameObject, "textCustomCursor" );
		Utilites.SetText( "textShowTips", gameObject, "textShowTips" );
		Utilites.SetText( "textFullScreen", gameObject, "textFullScreen" );
		
		Utilites.SetText( bCreditsName, gameObject, "buttonCredits" );
		Utilites.SetText( bResetName, gameObject, "buttonResetGame" );
		
		GameObject goVersion = gameObject.transform.Find( "textVersion" ).gameObject;

		string buildVersion;

		if ( CallNativeCode.GetBuildVersion() != string.Empty )
		{
			buildVersion = CallNativeCode.GetBuildVersion();
		}
		else
		{
			buildVersion = O_Menu.version;
		}

		Utilites.U_Text( goVersion, (string)text.tips[ "textVersion" ] + buildVersion );
	}	
	
	void Start()
	{		
		transform.localPosition = new Vector3( 0, 0, 0 );

		Utilites.SetAnimDiam( gameObject );

		AllText();	

		// An empty prefix finds close, reset and credits at the panel's top level; the other
		// buttons sit under M_Options/.
		bClose = UMenu.SetButton( gameObject, string.Empty, bCloseName );
		bsoundVolume = UMenu.SetButton( gameObject, menuChildName, bSoundVolumeName );
		bmusicVolume = UMenu.SetButton( gameObject, menuChildName, bMusicVolumeName );
		bFullScreen = UMenu.SetButton( gameObject, menuChildName, bFullScreenName );
		bCustomCursor = UMenu.SetButton( gameObject, menuChildName, bCustomCursorName );
		bShowTips = UMenu.SetButton( gameObject, menuChildName, bShowTipsName );
		bReset = UMenu.SetButton( gameObject, string.Empty, bResetName );
		
		bCredits = UMenu.SetButton( gameObject, string.Empty, bCreditsName );
		
		bCh01 = UMenu.SetButton( gameObject, menuChildName, bCh01Name );
		bCh02 = UMenu.SetButton( gameObject, menuChildName, bCh02Name );
		bCh03 = UMenu.SetButton( gameObject, menuChildName, bCh03Name );
		bCh04 = UMenu.SetButton( gameObject, menuChildName, bCh04Name );

		msoundVolume = gameObject.transform.Find( menuChildName + "mSoundVolume" ).gameObject;
		mmusicVolume = gameObject.transform.Find( menuChildName + "mMusicVolume" ).gameObject;
		mFullScreen = gameObject.transform.Find( menuChildName + "diamFullScreen" ).gameObject;
		mCustomCursor = gameObject.transform.Find( menuChildName + "diamCustomCursor" ).gameObject;
		mShowTips = gameObject.transform.Find( menuChildName + "diamShowTips" ).gameObject;
		
		textFullScreen = gameObject.transform.Find( "textFullScreen" ).gameObject;
		textCustomCursor = gameObject.transform.Find( "textCustomCursor" ).gameObject;
		textCheatMode = gameObject.transform.Find( "textCheatMode" ).gameObject;
		
		// The cheat text starts hidden and only grows while O_Menu.cheats is set.
		textCheatMode.transform.localScale = new Vector3( 0, 0, 0 );

		// On iPhone the fullscreen and cursor controls and their labels are removed; borderBet is
		// removed on every platform.
		switch ( O_Menu.ourPlatform )
		{
		case (int)platform.iPhone: 
			Destroy( bCustomCursor );	
			Destroy( bFullScreen );	
			Destroy( mCustomCursor );	
			Destroy( mFullScreen );	
			Destroy( textCustomCursor );	
			Destroy( textFullScreen );
			Destroy( gameObject.transform.Find( menuChildName + "borderBet" ).gameObject );
			break;
			
		default:
			Destroy( gameObject.transform.Find( menuChildName + "borderBet" ).gameObject );
			break;
		}

		// Runs last because it needs the marker, diamond and cheat-text references found above.
		U_M_Options();
	}	
}
