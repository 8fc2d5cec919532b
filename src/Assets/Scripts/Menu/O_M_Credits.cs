/*
 * Shows the credits screen. Start centres the menu, wires the close button and finds page0 before
 * filling every label. Each frame Update highlights the close button, and a cursor click on it
 * slides back to the options menu.
 */
using UnityEngine;
using System.Collections.Generic;	


public class O_M_Credits : MonoBehaviour {

public const string bCloseName = "bClose";
public GameObject bClose;

public GameObject page0;

string menuChildName = "M_Credits/";
string clickedName;	

	static Dictionary< string, int > buttonTypes;
	
	void Update()
	{
		UMenu.ButtonLight(bClose,1);

        if (O_Cursor.globalClickedObject) { O_Clicked(O_Cursor.globalClickedObject.name); }
	}
	
	void O_Clicked(string name)
	{
		
		switch(name)
		{
			case bCloseName:
				UMenu.MenuOb(O_Menu.M_Credits,O_Menu.M_Options,"Down",5);
                O_Cursor.globalClickedObject = null;
				break;	
				

		}
			
	}
	
	void AllText()
	{
		Utilites.SetText(bCloseName,gameObject,"buttonClose",null);
		// The loop runs for i from 0 through 17 inclusive, so eighteen labels, text0 to text17,
		// get textCredits0 to textCredits17.
		for(int i=0;i<=17;i++)
		{
			Utilites.SetText("text"+i,page0,"textCredits"+i,null);
		}
		Utilites.SetText("textCopyright",page0,"textCopyright",null);
		
	}

    void Start () 
	{
		transform.localPosition = new Vector3(0,0,0);
        Utilites.SetAnimDiam(gameObject);

		bClose = UMenu.SetButton( gameObject, string.Empty, bCloseName);
		page0 = gameObject.transform.Find("page0").gameObject;
		
		AllText();
		
	}


}
