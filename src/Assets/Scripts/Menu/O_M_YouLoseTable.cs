/*
 * A lose table with a single button: Start positions the table, fills its texts and builds the
 * button, and Update highlights it each frame. When the cursor reports a click on it, Update calls
 * Create.ScreenChange and Delete.Level and sends MenuLevel 100 to the menu.
 */
using UnityEngine;
using System.Collections.Generic;

public class O_M_YouLoseTable : MonoBehaviour 
{
	public const string bCloseName = "bClose";
	
	private string menuChildName = "M_YouLoseTable/";
	//Objects
	public GameObject bClose;
	
	private string clickedName;
	private static Dictionary<string, int> cv; 
	
	void Update ()
	{
		UMenu.ButtonLight(bClose,1);

		if(O_Cursor.globalClickedObject)
		{
			O_Clicked(O_Cursor.globalClickedObject.name);
		}
	}
	
	void O_Clicked(string name)
	{
		switch(name)
		{
			case bCloseName:
				O_Level.timeCr = Time.time;
				Create.ScreenChange();
				Delete.Level();
				
				O_Menu.menuLevel2 = 0;
				O_Menu.menu.SendMessage("MenuLevel",100);
				// Cleared so the same click is not handled again on the next frame.
				O_Cursor.globalClickedObject = null;
			break;
		}
	}
	
	
	public static void U_M_YouLoseTable() 
	{
	
	}
	
	private void AllText()
	{
		Utilites.SetText(bCloseName, gameObject, "buttonTryAgain", null);
		Utilites.SetText("textYouLose", gameObject, "textYouLose", null);
	}
	
	void Start ()
	{
		gameObject.transform.localPosition = new Vector3(0,0,0);
		
		Utilites.SetAnimDiam(gameObject);
		
		AllText();
		
		bClose = UMenu.SetButton(gameObject, "", O_M_YouLoseTable.bCloseName);
	}
}
