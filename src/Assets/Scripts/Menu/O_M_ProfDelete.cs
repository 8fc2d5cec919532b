/*
 * Confirmation panel for deleting the current profile. Ok removes the profile's folder and name,
 * then switches to the first remaining profile or, when none is left, to the new-player panel;
 * Close returns to the profile list.
 */
using UnityEngine;

public class O_M_ProfDelete : MonoBehaviour 
{  
	public	const string bCloseName = "bClose";
	public	const string bOkName = "bOk";

	public	GameObject 	bClose;
	public	GameObject 	bOk;
	private	static GameObject playerNameM;
	
	private	string clickedName;
	
	void Update() 
	{			
		UMenu.ButtonLight( bClose, 1 );
		UMenu.ButtonLight( bOk, 1 );
		
		if ( O_Cursor.globalClickedObject )	
		{	
			O_Clicked( O_Cursor.globalClickedObject.name ); 	
		}
	}
	
	/// <summary>
	/// Shows the current player's name; playerNameM is static and set in Start, so this needs Start
	/// to have run.
	/// </summary>
	public	static	void U_M_ProfDelete()
	{
		Utilites.U_Text( playerNameM, O_Menu.playerName[ O_Menu.currentPlayer ] );
	}
	
	void O_Clicked( string name )
	{
		switch ( name ) 
		{
		case bCloseName:
			{	
				UMenu.MenuOb( O_Menu.M_ProfDelete, O_Menu.M_Profiles, "Left", 2 );
				O_Cursor.globalClickedObject = null;
			}
			
			break;
			
		case bOkName:
			{
				D_Player();
				O_Cursor.globalClickedObject = null;	
				
			}
			break;
		}
	}
	
	void D_Player()
	{
		bool playerFound = false;
		
		// Deletes the Player_<slot>_<name> folder under O_Menu.pathConfig together with its
		// contents, so the name must still be stored here; it is cleared only afterwards.
		System.IO.Directory.Delete( O_Menu.pathConfig + "/Player_" + O_Menu.currentPlayer + "_" + O_Menu.playerName[ O_Menu.currentPlayer ], true );
		O_Menu.playerName[ O_Menu.currentPlayer ] = string.Empty;
		
		// Scans slots 1 to 4 and loads the lowest-numbered filled one; for example, deleting slot
		// 1 with slots 2 and 4 filled selects 2.
		for ( int i = 1; i <= 4; i++ )
		{
			if ( O_Menu.playerName[ i ] != string.Empty )
			{
				playerFound = true;
				O_Menu.currentPlayer = i;
				Player.Load( i );
				Player.PlayerToGameplay();
				break;
			}
		}
		
		if ( playerFound )
		{
			O_M_Profiles.U_M_Profiles();
			UMenu.MenuOb( O_Menu.M_ProfDelete, O_Menu.M_Profiles, "Left", 2 );
		}
		else
		{					
			O_M_NewPlayer.U_M_NewPlayer();
			UMenu.MenuOb( O_Menu.M_ProfDelete, O_Menu.M_NewPlayer, "Left", 8 );
		}
	
	}
	
	void AllText()
	{
		Utilites.SetText( bOkName, gameObject, "buttonDelete" );
		Utilites.SetText( bCloseName, gameObject, "buttonNo" );
		Utilites.SetText( "textDeletePlayer", gameObject, "textDeletePlayer" );
	}	
	
	void Start()
	{		
		transform.localPosition = new Vector3( 0, 0, 0 );
		
		Utilites.SetAnimDiam( gameObject );
		
		AllText();
		
		bClose = UMenu.SetButton( gameObject, string.Empty, bCloseName );
		bOk = UMenu.SetButton( gameObject, string.Empty, bOkName );

		playerNameM = gameObject.transform.Find( "playerName" ).gameObject;
		Destroy( GameObject.Find( "/_Menu/M_Options/M_Options/Back" ) );
	}
}
