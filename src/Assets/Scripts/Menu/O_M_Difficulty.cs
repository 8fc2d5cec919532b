/*
 * Lets the player pick between two adventure difficulties. Start fills the labels, wires the Done,
 * Relax and Action buttons and stores the two marker objects in static fields. Update lights the
 * buttons, handles cursor clicks and rescales the markers from Player.adventureDifficulty every
 * frame, so a choice shows on the next pass. Done refreshes the adventure menu before sliding to
 * it.
 */
using UnityEngine;
using System.Collections.Generic;	


public class O_M_Difficulty : MonoBehaviour {

public const string bCloseName = "bClose";
public const string bActionName = "bAction";
public const string bRelaxName = "bRelax";
public GameObject bClose;
public GameObject bRelax;
public GameObject bAction;
public static GameObject diamAction;
public static GameObject diamRelax;

string menuChildName = "M_Difficulty/";
string clickedName;	

	static Dictionary< string, int > buttonTypes;
	
	void Update()
	{
		UMenu.ButtonLight(bClose,1);

		UMenu.ButtonLight(bRelax,0);
		UMenu.ButtonLight(bAction,0);

        if (O_Cursor.globalClickedObject) { O_Clicked(O_Cursor.globalClickedObject.name); }
		HS_Markers();
	}
	
	/// <summary>
	/// Static so U_M_Difficulty can refresh the markers from outside; it relies on Start having
	/// already assigned diamRelax and diamAction.
	/// </summary>
	public static void HS_Markers()
	{
		
		float relaxScale = 1;
		float actionScale = 1;
		
		// Value 1 keeps the Relax marker at full size and hides the Action one by scaling it to 0,
		// and value 2 does the reverse. Any other value leaves both at scale 1.
		switch( Player.adventureDifficulty )
		{
			case 1:
				relaxScale = 1; actionScale = 0;
				break;
			case 2:
				relaxScale = 0; actionScale = 1;
				break;
		}										
		
		diamRelax.transform.localScale = new Vector3(relaxScale,relaxScale,relaxScale);
		diamAction.transform.localScale = new Vector3(actionScale,actionScale,actionScale);
		
	}
	
	void O_Clicked(string name)
	{
		
		switch(name)
		{
			case bCloseName:
				O_M_Adventure.U_M_Adventure();
				UMenu.MenuOb(O_Menu.M_Difficulty,O_Menu.M_Adventure,"Left",12);
                O_Cursor.globalClickedObject = null;
				break;	
			
			case bRelaxName:	
				// Only the stored difficulty changes here; the markers follow when Update next
				// calls HS_Markers.
				Player.adventureDifficulty = 1;
                O_Cursor.globalClickedObject = null;
				break;	

			case bActionName:	
				Player.adventureDifficulty = 2;
                O_Cursor.globalClickedObject = null;
				break;	
		}
			
	}

	public static void U_M_Difficulty()
	{
		HS_Markers();
	}
	
	void AllText()
	{
		Utilites.SetText(bCloseName,gameObject,"buttonDone",null);
		
		Utilites.SetText(bActionName,gameObject,"textAction",null);
		Utilites.SetText(bRelaxName,gameObject,"textRelax",null);
		
		Utilites.SetText("textAction",gameObject,"describeAction",null);
		Utilites.SetText("textRelax",gameObject,"describeRelax",null);
		Utilites.SetText("textTitle",gameObject,"textTitleDifficulty",null);	
		Utilites.SetText("textDifficulty",gameObject,"textDifficulty",null);	
		
	}

    void Start () 
	{
		transform.localPosition = new Vector3(0,0,0);
        Utilites.SetAnimDiam(gameObject);

		AllText();

		bClose = UMenu.SetButton( gameObject, string.Empty, bCloseName);
		bRelax = UMenu.SetButton( gameObject, menuChildName, bRelaxName);
		bAction = UMenu.SetButton( gameObject, menuChildName, bActionName);		
		diamAction = gameObject.transform.Find( menuChildName+"diamAction").gameObject;
		diamRelax = gameObject.transform.Find( menuChildName+"diamRelax").gameObject;
	
	}


}
