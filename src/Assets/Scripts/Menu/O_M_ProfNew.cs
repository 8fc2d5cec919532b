/*
 * Name-entry panel for a new profile in the slot that O_M_Profiles stored in newCurrentPlayer.
 * Each frame, Update reads typed text into the static newName (except on iPhone) and blinks a text
 * cursor. It also checks that the name is non-empty and unlike all four stored names, shows a
 * warning on a duplicate, and lights Ok accordingly. Ok or Enter creates the player only when that
 * check passed; Cancel returns to the profile list. U_M_ProfNew clears the name and warnings
 * before the panel is shown.
 */
using UnityEngine;

public class O_M_ProfNew : MonoBehaviour 
{  
	public	const string bCloseName = "bClose";
	public	const string bOkName = "bOk";

	public	static GameObject 	bClose;
	public	static GameObject 	bOk;
	
	public	static GameObject textAlreadyExist;
	public	static GameObject borderTitle;
	public	static GameObject borderButton;
	
	private	static GameObject playerNameM;
	
	private	string clickedName;
	
	public	bool namePermit = true;
		
	void OnGUI()
	{
	}
	
	private	float timeName;
	public	string textCursor;
	public	bool cursNameC;
	
	public	static bool iPhoneKeyboardWasStart; 
	
	string menuChildName = "M_ProfNew/";

	/// <summary>
	/// Static so U_M_ProfNew can reset it from the profile menu before this panel opens.
	/// </summary>
	public	static string newName = string.Empty; 
	public	static	string inputURL = string.Empty;
	
	void Update() 
	{	
		
		if ( O_Menu.ourPlatform != (int)platform.iPhone )
		{
			newName = Utilites.InputPlayerName( newName );
		}
		
		// Every 0.15 s the trailing character switches between | and a space; it is appended to
		// the displayed name.
		if ( Time.time - timeName > 0.15 )
		{
			timeName = Time.time;
			
			cursNameC = !cursNameC;
			
			if ( cursNameC ) 
			{
				textCursor = "|";
			}
			else
			{
				textCursor = " ";
			}
		}

		UMenu.ButtonLight( bClose, 1 );

		if ( Input.GetKeyDown( KeyCode.Escape ) )
		{		
			clickedName = bCloseName;
		}
		else if ( Input.GetKeyDown( KeyCode.KeypadEnter ) || Input.GetKeyDown( KeyCode.Return ) )
		{										
			clickedName = bOkName;
		}
		else if ( O_Cursor.globalClickedObject )
		{
			clickedName = O_Cursor.globalClickedObject.name;
		}
		else
		{
			clickedName = string.Empty;
		}
		
		if ( O_Cursor.globalClickedObject )	
		{	
			O_Clicked( O_Cursor.globalClickedObject.name ); 	
		}
		
		// Recomputed from scratch each frame. An empty name is refused without a warning, while a
		// name equal to any of slots 1 to 4 (exact, case-sensitive comparison) shows the warning
		// text and border.
		namePermit = false;
		
		if ( newName.Length > 0 )
		{
			if ( O_Menu.playerName[ 1 ] != newName && O_Menu.playerName[ 2 ] != newName && O_Menu.playerName[ 3 ] != newName && O_Menu.playerName[ 4 ] != newName )
			{
				namePermit = true;
					
				textAlreadyExist.transform.localScale = new Vector3( 0, 0, 0 );
				borderTitle.transform.localScale = new Vector3( 0, 0, 0 );
			}
			else
			{
				textAlreadyExist.transform.localScale = new Vector3( 0.5f, 1, 1 );
				borderTitle.transform.localScale = new Vector3( 1f, 1f, 1f );
			}
		}
		else
		{
			textAlreadyExist.transform.localScale = new Vector3( 0, 0, 0 );
			borderTitle.transform.localScale = new Vector3( 0, 0, 0 );
		}

		// Enter is handled after namePermit is set, so Ok acts on this frame's check.
		if ( Input.GetKeyDown( KeyCode.KeypadEnter ) || Input.GetKeyDown( KeyCode.Return ) )
		{										
			clickedName = bOkName;
			O_Clicked( clickedName );	
		}

		
		
		if ( namePermit )
		{
			UMenu.ButtonLight( bOk, 1 );			
		}
		else
		{
			// Ok is lit with -1 while the name is refused.
			UMenu.ButtonLight( bOk, -1 );				
		}
		
		
		Utilites.U_Text( playerNameM, newName + textCursor );
	}
	
	public	static	void U_M_ProfNew()
	{		
		newName = string.Empty;
		Utilites.U_Text( playerNameM, newName  );
		
		iPhoneKeyboardWasStart = false;
		
		textAlreadyExist.transform.localScale = new Vector3( 0, 0, 0 );
		borderTitle.transform.localScale = new Vector3( 0, 0, 0 );
		
		// On iPhone the buttons and their border are hidden by zero scale.
		if ( O_Menu.ourPlatform == (int)platform.iPhone )
		{
			bClose.transform.localScale = new Vector3( 0, 0, 0 );
			bOk.transform.localScale = new Vector3( 0, 0, 0 );
			borderButton.transform.localScale = new Vector3( 0, 0, 0 );
		}
	}
	
	void O_Clicked( string name )
	{
		switch ( name ) 
		{
		case bCloseName:
			{	
				UMenu.MenuOb( O_Menu.M_ProfNew, O_Menu.M_Profiles, "Right", 2 );
				O_Cursor.globalClickedObject = null;
			}
			
			break;
			
		case bOkName:
			{	
				if ( namePermit )
				{
					// Creates the player in the slot chosen in the profile list, makes it current,
					// and refreshes the main menu before moving to it.
					Player.CreateNew( O_M_Profiles.newCurrentPlayer, newName );	
					O_Menu.currentPlayer = O_M_Profiles.newCurrentPlayer;
					Player.SetCurrent();
					
					O_M_Menu.U_M_Menu();
					
					UMenu.MenuOb( O_Menu.M_ProfNew, O_Menu.M_Menu, "Up", 1 );
				}
				else
				{
					// A refused name only plays the menu_No sound and keeps the panel open.
					O_Audio.soundSource.PlayOneShot( O_Audio.menu_No );
				}
				O_Cursor.globalClickedObject = null;	
				
			}
			break;
		}
	}
	
	void AllText()
	{
		Utilites.SetText( bOkName, gameObject, "buttonOk" );
		Utilites.SetText( bCloseName, gameObject, "buttonCancel" );
		Utilites.SetText( "textEnterName", gameObject, "textEnterName" );
		Utilites.SetText( "textUpTo9Characters", gameObject, "textUpTo9Characters" );
		Utilites.SetText( "textAlreadyExist", gameObject, "textAlreadyExist" );
	}	
	
	void Start()
	{		
		transform.localPosition = new Vector3( 0, 0, 0 );
		
		Utilites.SetAnimDiam( gameObject );
		
		AllText();	

		iPhoneKeyboardWasStart = false;
		
		bClose = UMenu.SetButton( gameObject, string.Empty, bCloseName );
		bOk = UMenu.SetButton( gameObject, string.Empty, bOkName );


		playerNameM = gameObject.transform.Find( "playerName" ).gameObject;
		Utilites.U_Text( playerNameM, string.Empty );
		
		borderButton = gameObject.transform.Find( menuChildName + "borderButton" ).gameObject;
		borderTitle = gameObject.transform.Find( menuChildName + "borderTitle" ).gameObject;
		textAlreadyExist = gameObject.transform.Find( "textAlreadyExist" ).gameObject;
		textAlreadyExist.transform.localScale = new Vector3( 0, 0, 0 );
		Destroy( GameObject.Find( "/_Menu/M_Options/M_Options/Back" ) );
	}
}
