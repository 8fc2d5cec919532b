/*
 * Shows the purchase prompt: each frame it lights three buttons, handles clicks, polls purchase
 * status and spawns decorative flashes. Once a second CheckBuy asks
 * CallNativeCode.AppAlreadyPurchased, and when that returns true it runs the same close path as
 * the close button, sliding back to the main menu. The buy and already-paid buttons only start
 * native calls, so the screen stays until either the poll sees the purchase or the player closes
 * it.
 */
using UnityEngine;

public class O_M_BuyNow: MonoBehaviour
{
	float timeCheckBuy;
	public const string bCloseName = "bClose";
	public const string bBuyName = "bBuy";
	public const string bAlreadyPaidName = "bAlreadyPaid";
	public GameObject bClose;
	public GameObject bAlreadyPaid;
	public GameObject bBuy;
	public GameObject diamL;
	public GameObject diamR;
	public GameObject diamL2;
	public GameObject diamR2;
	string clickedName;
	float flashTime;
	int flashCount;
	string menuChildName = "M_BuyNow/";

	void Update()
	{
		UMenu.ButtonLight(bClose, 1);
		UMenu.ButtonLight(bBuy, 1);
		UMenu.ButtonLight(bAlreadyPaid, 1);
		if(O_Cursor.globalClickedObject)
		{
			O_Clicked(O_Cursor.globalClickedObject.name);
		}
		CheckBuy();
		Flash();
	}
	
	void CheckBuy()
	{
			// timeCheckBuy limits the native query to once per second rather than once per frame.
			if(Time.time - timeCheckBuy > 1.0f)
			{
				timeCheckBuy = Time.time;
				if(CallNativeCode.AppAlreadyPurchased())
				{
					// Reusing the close case makes an automatic return identical to pressing the
					// close button.
					O_Clicked(bCloseName);
				}
			}	
	}
	
	void Flash()
	{
		if(Time.time - flashTime > 0.6f)
		{
			flashTime = Time.time;
			flashCount ++;
			
			// Cases 1 to 15 each spawn a flash at a fixed spot; the counter then resets to 0,
			// which has no case, so each 16-step cycle of about 9.6 s has one empty step.
			if(flashCount >= 16)
			{
				flashCount = 0;
			}
			switch(flashCount)
			{
			case 1:
				Create.Flash(4.6f, 0.98f, 1f, 0, this.gameObject);
				break;
			case 2:
				Create.Flash(-1.65f, 0.98f, 1f, 0, this.gameObject);
				break;
			case 3:
				Create.Flash(4.63f, 0.06f, 1f, 0, this.gameObject);
				break;
			case 4:
				Create.Flash(-1.63f, 0.05f, 1f, 0, this.gameObject);
				break;
			case 5:
				Create.Flash(-1.8f, -0.31f, 1f, 0, this.gameObject);
				break;
			case 6:
				Create.Flash(4.76f, -0.6f, 1f, 0, this.gameObject);
				break;
			case 7:
				Create.Flash(4.41f, -1.66f, 1f, 0, this.gameObject);
				break;
			case 8:
				Create.Flash(1.46f, -2.5f, 1f, 0, this.gameObject);
				break;
			case 9:
				Create.Flash(0.56f, -1.86f, 1f, 0, this.gameObject);
				break;
			case 10:
				Create.Flash(0.21f, -1.08f, 1f, 0, this.gameObject);
				break;
			case 11:
				Create.Flash(3.97f, -0.97f, 1f, 0, this.gameObject);
				break;
			case 12:
				Create.Flash(4.47f, 0.84f, 1f, 0, this.gameObject);
				break;
			case 13:
				Create.Flash(4.66f, -2.42f, 1f, 0, this.gameObject);
				break;
			case 14:
				Create.Flash(1.22f, -2.18f, 1f, 0, this.gameObject);
				break;
			case 15:
				Create.Flash(1.5f, -0.59f, 1f, 0, this.gameObject);
				break;
			}
		}	
	}
	
	void RotateDiam(GameObject obj, float roll)
	{
		Utilites.SetTextureCadr(obj, mat.timeDiamCadr);
		obj.transform.Rotate(0, 0, roll * Time.deltaTime);
	}
	
	void O_Clicked(string name)
	{
		switch(name)
		{
		case bCloseName:
			O_M_Menu.U_M_Menu();
			UMenu.MenuOb(O_Menu.M_BuyNow, O_Menu.M_Menu, "Right", 1);
			// Clearing the global clicked object stops the same click from being handled again
			// next frame.
			O_Cursor.globalClickedObject = null;
			break;
		case bBuyName:
			CallNativeCode.bBuyNow();
			O_Cursor.globalClickedObject = null;
			break;
		case bAlreadyPaidName:
			CallNativeCode.bAlreadyPaid();
			O_Cursor.globalClickedObject = null;
			break;
		}
	}
	void AllText()
	{
		Utilites.SetText("text", this.gameObject, "textUnlockGame");
		Utilites.SetText(bBuyName, this.gameObject, "buttonUnlockGame");
		Utilites.SetText(bAlreadyPaidName, this.gameObject, "buttonAlreadyPaid");
		Utilites.SetText(bCloseName, this.gameObject, "buttonNotYet");
	}
	
	void Start()
	{
		transform.localPosition = new Vector3(0, 0, 0);
		Utilites.SetAnimDiam(this.gameObject);
		AllText();
		bClose = UMenu.SetButton(this.gameObject, "", bCloseName);
		bBuy = UMenu.SetButton(this.gameObject, "", bBuyName);
		bAlreadyPaid = UMenu.SetButton(this.gameObject, "", bAlreadyPaidName);
	}	
}
