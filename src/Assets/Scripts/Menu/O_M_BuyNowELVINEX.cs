/*
 * Shows a key-entry unlock screen. The buy button opens the address in O_Menu.monoUok, OnGUI draws
 * a text field bound to the static key, and the ok button compares key with O_Menu.monoKok. A
 * match sets O_Menu.resolutionValue and returns to the main menu; otherwise the field shows an
 * error text. U_M_BuyNowELVINEX puts a prompt into the field before the screen is shown.
 */
using UnityEngine;

public class O_M_BuyNowELVINEX: MonoBehaviour
{
	public const string bCloseName = "bClose";
	public const string bBuyName = "bBuy";
	public const string bOkName = "bOk";
	public const string bKeyName = "bKey";
	public GameObject bClose;
	public GameObject bBuy;
	public GameObject bOk;
	public GameObject bKey;
	float flashTime;
	int flashCount;
	string menuChildName = "M_BuyNowELVINEX/";
	/// <summary>
	/// Static so U_M_BuyNowELVINEX can reset it without an instance, and shared by OnGUI and
	/// O_Clicked.
	/// </summary>
	public static string key = "";
	public GUIStyle style;

	void Update()
	{
		UMenu.ButtonLight(bClose, 1);
		UMenu.ButtonLight(bBuy, 1);
		UMenu.ButtonLight(bOk, 1);
		if(O_Cursor.globalClickedObject)
		{
			O_Clicked(O_Cursor.globalClickedObject.name);
		}
	}

	void Flash()
	{
		if(Time.time - flashTime > 0.6f)
		{
			flashTime = Time.time;
			flashCount ++;
			
			// Same scheme as the purchase prompt with 31 positions; resetting at 32 to 0 leaves
			// one empty step in a cycle of about 19.2 s.
			if(flashCount >= 32)
			{
				flashCount = 0;
			}
			switch(flashCount)
			{
			case 1:
				Create.Flash(4.49f, -0.68f, 1f, 0, this.gameObject);
				break;
			case 2:
				Create.Flash(0.56f, -0.65f, 1f, 0, this.gameObject);
				break;
			case 3:
				Create.Flash(0.13f, -0.69f, 1f, 0, this.gameObject);
				break;
			case 4:
				Create.Flash(0.31f, -1.15f, 1f, 0, this.gameObject);
				break;
			case 5:
				Create.Flash(0.68f, -1.17f, 1f, 0, this.gameObject);
				break;
			case 6:
				Create.Flash(4.18f, -1.21f, 1f, 0, this.gameObject);
				break;
			case 7:
				Create.Flash(4.5f, -1.48f, 1f, 0, this.gameObject);
				break;
			case 8:
				Create.Flash(4.09f, -1.98f, 1f, 0, this.gameObject);
				break;
			case 9:
				Create.Flash(1.32f, -1.36f, 1f, 0, this.gameObject);
				break;
			case 10:
				Create.Flash(0.59f, -1.48f, 1f, 0, this.gameObject);
				break;
			case 11:
				Create.Flash(1f, -1.72f, 1f, 0, this.gameObject);
				break;
			case 12:
				Create.Flash(4.53f, -2.27f, 1f, 0, this.gameObject);
				break;
			case 13:
				Create.Flash(3.82f, -2.78f, 1f, 0, this.gameObject);
				break;
			case 14:
				Create.Flash(1.61f, -2.24f, 1f, 0, this.gameObject);
				break;
			case 15:
				Create.Flash(1.21f, -2.27f, 1f, 0, this.gameObject);
				break;
			case 16:
				Create.Flash(-1.26f, -2.09f, 1f, 0, this.gameObject);
				break;
			case 17:
				Create.Flash(-1.76f, -0.88f, 1f, 0, this.gameObject);
				break;
			case 18:
				Create.Flash(-3.4f, -1.01f, 1f, 0, this.gameObject);
				break;
			case 19:
				Create.Flash(-3.39f, -0.75f, 1f, 0, this.gameObject);
				break;
			case 20:
				Create.Flash(-5.03f, -0.84f, 1f, 0, this.gameObject);
				break;
			case 21:
				Create.Flash(-4.9f, -2.3f, 1f, 0, this.gameObject);
				break;
			case 22:
				Create.Flash(-4.36f, -2.01f, 1f, 0, this.gameObject);
				break;
			case 23:
				Create.Flash(-4.1f, -3.44f, 1f, 0, this.gameObject);
				break;
			case 24:
				Create.Flash(-2.18f, -3.12f, 1f, 0, this.gameObject);
				break;
			case 25:
				Create.Flash(-2.59f, -1.81f, 1f, 0, this.gameObject);
				break;
			case 26:
				Create.Flash(-1.29f, -2.11f, 1f, 0, this.gameObject);
				break;
			case 27:
				Create.Flash(-1.44f, 0.09f, 1f, 0, this.gameObject);
				break;
			case 28:
				Create.Flash(1.49f, -0.29f, 1f, 0, this.gameObject);
				break;
			case 29:
				Create.Flash(4.49f, 0.12f, 1f, 0, this.gameObject);
				break;
			case 30:
				Create.Flash(4.44f, 1.67f, 1f, 0, this.gameObject);
				break;
			case 31:
				Create.Flash(-1.37f, 1.63f, 1f, 0, this.gameObject);
				break;
			}
		}	
	}
	
	void O_Clicked(string name)
	{
		switch(name)
		{
		case bCloseName:
			GoToMainMenu();
			O_Cursor.globalClickedObject = null;
			break;
		case bKeyName:
			// Clicking the key field wipes the prompt or error text so the player types into an
			// empty field.
			key = "";
			O_Cursor.globalClickedObject = null;
			break;
		case bBuyName:
			Debug.Log("O_Menu.monoUok " + O_Menu.monoUok);
			Application.OpenURL(O_Menu.monoUok);
			O_Cursor.globalClickedObject = null;
			break;
		case bOkName:
			// The whole field text must equal the expected key exactly, with no trimming.
			if(key == O_Menu.monoKok)
			{
				O_Menu.resolutionValue = true;
				GoToMainMenu();
			}
			else
			{
				// The error text replaces the field content, so the player must clear it, for
				// example by clicking the key field, before typing again.
				key = "The key is wrong...";
			}
			O_Cursor.globalClickedObject = null;
			break;
		}	
	}
	
	void GoToMainMenu()
	{
		O_M_Menu.U_M_Menu();
		UMenu.MenuOb(O_Menu.M_BuyNowELVINEX, O_Menu.M_Menu, "Right", 1);	
	}
	
	void OnGUI() 
	{
		// The style is reapplied on every GUI pass, so the field always uses white centred
		// 20-point text.
		GUI.skin.textField = style;
		style.fontSize = 20;
		style.normal.textColor = new Color(1, 1, 1, 1);
		style.alignment = TextAnchor.MiddleCenter;
		// Drawn at a fixed pixel rectangle with input capped at 30 characters; the result is
		// written back to key each pass, so typing and changes from O_Clicked share one value.
		key = GUI.TextField(new Rect (200, 389, 336, 30), "" + key, 30);
	}	
	
	public static void U_M_BuyNowELVINEX()
	{
		key = "Enter your key here";
	}
	
	void AllText()
	{
		Utilites.SetText("text", this.gameObject, "textUnlockGame");
		Utilites.SetText(bBuyName, this.gameObject, "buttonGetKey");
		Utilites.SetText(bCloseName, this.gameObject, "buttonNotYet");
		Utilites.SetText(bOkName, this.gameObject, "buttonApply");
	}
	
	void Start()
	{
		transform.localPosition = new Vector3(0, 0, 0);
		Utilites.SetAnimDiam(this.gameObject);
		AllText();
		bClose = UMenu.SetButton(this.gameObject, "", bCloseName);
		bBuy = UMenu.SetButton(this.gameObject, "", bBuyName);
		bOk = UMenu.SetButton(this.gameObject, "", bOkName);
		bKey = UMenu.SetButton(this.gameObject, menuChildName, bKeyName);
	}	
}
