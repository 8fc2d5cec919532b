/*
 * Profile list with four slots at indices 1 to 4; index 0 of each array is unused. Update
 * refreshes names and the current-slot marker every frame, then handles clicks. A filled slot
 * saves the current player and loads the clicked one, while an empty slot is handed to O_M_ProfNew
 * as newCurrentPlayer. Delete opens O_M_ProfDelete, and Close commits the current player and
 * returns to the main menu.
 */
using UnityEngine;

public class O_M_Profiles : MonoBehaviour 
{  
	public	const string bCloseName = "bClose";
	public	const string bDeleteName = "bDelete";
	public	static GameObject[] 	mPlayer = new GameObject[ 5 ];	
	public	static GameObject[] playerNameM = new GameObject[ 5 ];

	public	GameObject 	bClose;
	public	GameObject 	bDelete;
	
	public	GameObject[] 	bPlayer = new GameObject[ 5 ];

	string menuChildName = "M_Profiles/";
	
	public 	static int newCurrentPlayer;
	public	string clickedName;
	public 	static string stringCreateNew;
	
	void Update() 
	{			
		U_M_Profiles();
		
		UMenu.ButtonLight( bClose, 1 );
		UMenu.ButtonLight( bDelete, 1 );

		for ( int i = 1; i <= 4; i++ )
		{			
			UMenu.ButtonLight( bPlayer[ i ], 0 );
		}	
		
		if ( O_Cursor.globalClickedObject )	
		{	
			O_Clicked( O_Cursor.globalClickedObject.name ); 	
		}
	}
	
	void O_Clicked( string name ) 
	{
		for ( int i = 1; i <= 4; i++ )
		{			
			if ( bPlayer[ i ].name == name)
			{
				if ( O_Menu.playerName[ i ] != string.Empty )
				{
					// The outgoing player is saved before currentPlayer changes, so Save writes
					// the old slot and Load reads the new one.
					Player.Save( O_Menu.currentPlayer );

					O_Menu.currentPlayer = i;
					
					Player.Load( O_Menu.currentPlayer );
					Player.PlayerToGameplay();
				}
				else
				{
					// For an empty slot, remember it for O_M_ProfNew, reset that panel, then slide
					// to it.
					newCurrentPlayer = i;
					
					O_M_ProfNew.U_M_ProfNew();
					UMenu.MenuOb( O_Menu.M_Profiles, O_Menu.M_ProfNew, "Left", 4 );
				}
				O_Cursor.globalClickedObject = null;
			}
		}
		
		switch ( name ) 
		{
		case bCloseName:
			{			
				Player.SetCurrent();
				O_M_Menu.U_M_Menu();
				UMenu.MenuOb( O_Menu.M_Profiles, O_Menu.M_Menu, "Up", 1 );
				O_Cursor.globalClickedObject = null;
			}
			break;			

		case bDeleteName:
			{
				// Refreshes the delete panel's name before it appears, so it shows the player that
				// will be removed.
				O_M_ProfDelete.U_M_ProfDelete();
				
				UMenu.MenuOb( O_Menu.M_Profiles, O_Menu.M_ProfDelete, "Right", 3 );
				O_Cursor.globalClickedObject = null;				
			}
			break;
		}
	}
	
	/// <summary>
	/// Static so other panels can refresh the list. Slots without a name show stringCreateNew, and
	/// only the current slot's marker keeps scale 1 while the others shrink to 0.
	/// </summary>
	public	static	void U_M_Profiles()
	{
		for ( int i = 1; i <= 4; i++ )
		{			
			if ( O_Menu.playerName[ i ] != string.Empty )
			{
				Utilites.U_Text( playerNameM[ i ], O_Menu.playerName[ i ] );
			}
			else
			{
				Utilites.U_Text( playerNameM[ i ], stringCreateNew );
			}
			
			if ( i == O_Menu.currentPlayer )
			{
				mPlayer[ i ].transform.localScale = new Vector3( 1, 1, 1 );
			}
			else
			{
				mPlayer[ i ].transform.localScale = new Vector3( 0, 0, 0 );
			}
		}
	}
	
	void AllText()
	{
		Utilites.SetText( bDeleteName, gameObject, "buttonDelete" );
		Utilites.SetText( bCloseName, gameObject, "buttonDone" );
		Utilites.SetText( "textProfiles", gameObject, "textProfiles" );
		
		stringCreateNew = (string)text.tips[ "buttonCreateNew" ];
	}	
	
	void Start()
	{		
		transform.localPosition = new Vector3( 0, 0, 0 );
		
		Utilites.SetAnimDiam( gameObject );
		
		AllText();

		bClose = UMenu.SetButton( gameObject, string.Empty, bCloseName );
		bDelete = UMenu.SetButton( gameObject, string.Empty, bDeleteName );
		
		for ( int i = 1; i <= 4; i++ )
		{			
			string buttonName = "bPlayer" + i;
			bPlayer[ i ] = UMenu.SetButton( gameObject, menuChildName, buttonName );
			mPlayer[ i ]= gameObject.transform.Find( "M_Profiles/diamL_Player" + i ).gameObject;
		}
		
		for ( int i = 1; i <= 4; i++ )
		{
			playerNameM[ i ] = gameObject.transform.Find( "playerName_" + i ).gameObject;
			
			if ( O_Menu.playerName[ i ] != string.Empty )
			{				
				Utilites.U_Text( playerNameM[ i ], O_Menu.playerName[ i ] );
			}
			else
			{			
				// This placeholder is replaced on the next Update by the localized stringCreateNew
				// that AllText loaded.
				Utilites.U_Text( playerNameM[ i ], "...Create New..." );
			}	
		}
		Destroy( GameObject.Find( "/_Menu/M_Profiles/M_Profiles/Back" ) );
	}
}
