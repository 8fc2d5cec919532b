/*
 * Shows the table after an episode ends. U_M_CongratulationsTable shows only the princess and
 * artifact of BG.episode by scaling the rest to zero, picks that artifact as artif and sets the
 * text. FX animates artif and its pivots each frame. The done button saves the player, removes the
 * level and returns to the adventure, achievements or arcade menu by O_Gameplay.gameMode. Start
 * caches the static references the static method uses.
 */
using UnityEngine;

public class O_M_CongratulationsTable: MonoBehaviour
{
	public const string bCloseName = "bClose";
	public static GameObject bClose, 
	artif,
	go;
	string clickedName;
	
	public static GameObject[] princess = new GameObject[8];
	public static GameObject[] artifact = new GameObject[8];
	public static GameObject artifactPivot1;
	public static GameObject artifactPivot2;
	float artRoll;
	float artRollD;
	float artY;
	float artYD;
	float artScale;
	string menuChildName = "M_CongratulationsTable/";

	void Update()
	{
		UMenu.ButtonLight(bClose, 1);
		if(O_Cursor.globalClickedObject)
		{
			O_Clicked(O_Cursor.globalClickedObject.name);
		}
		FX();
	}
	
	void FX()
	{
		// The roll target swings between -6 and 6 degrees and is eased with factor 2.
		artRollD = 6 * Mathf.Sin(Time.time * 2.2f); 
		artRoll = Utilites.CurveValue(artRoll, artRollD, 2.0f);
		artif.transform.localEulerAngles = new Vector3(0, 0, artRoll);
		
		// Scale swings between about 1.017 and 1.183, that is 1.1 minus or plus 1/12.
		artScale = 1.1f - Mathf.Cos(Time.time * 1.8f) / 12; 
		artif.transform.localScale = new Vector3(artScale, artScale, artScale);
		
		// artYD runs from 0.85 to 1.35, so the pivot sits between 0.51 and 0.81 high.
		artYD = 1.1f - Mathf.Cos(Time.time * 1.8f) / 4; 
		artifactPivot2.transform.localPosition = new Vector3(0, artYD * 0.6f, 0);
		
		// The outer pivot spins at 260 degrees per second.
		artifactPivot1.transform.Rotate(0, 0, 260 * Time.deltaTime);		
		artifactPivot1.transform.localScale = new Vector3(1, 1, 1);
	}
	
	void O_Clicked(string name)
	{
		switch(name)
		{
		case bCloseName:
			// Player data is copied and saved before the level is deleted and the target menu
			// refreshed.
			Player.GameplayToPlayer();
			Player.Save(O_Menu.currentPlayer);
			Create.ScreenChange();
			Delete.Level();
			// Any other game mode refreshes no menu and leaves menuLevel unchanged.
			switch(O_Gameplay.gameMode)
			{
			case "Adventure":
				switch(BG.episode)
				{
				// Episodes other than 7 return to the adventure menu at level 12, and episode 7
				// goes to achievements at level 11.
				default:
					O_M_Adventure.U_M_Adventure();
					O_Menu.menuLevel = 12;
					break;
				case 7:
					O_M_Achievements.U_M_Achievements();
					O_Menu.menuLevel = 11;
					break;
				}
				break;
			case "Arcade":
				O_M_Arcade.U_M_Arcade();
				O_Menu.menuLevel = 14;
				break;
			}
			O_Cursor.globalClickedObject = null;
			break;
		}
	}
	
	public static void U_M_CongratulationsTable()
	{
		float scale = 1;
		// Example: with episode 3 only princess[3] and artifact[3] keep scale 1 and artif becomes
		// artifact[3]; an episode outside 1 to 7 hides all of them and leaves artif unchanged.
		for(int i=1; i <= 7; i++)
		{
			if(BG.episode == i)
			{
				scale = 1;
				artif = artifact[i];
			}
			else
			{
				scale = 0;
			}
			princess[i].transform.localScale = new Vector3(scale, scale, scale);
			artifact[i].transform.localScale = new Vector3(scale, scale, scale);
		}
		switch(BG.episode)
		{
		case 7:
			Utilites.SetText("text", go, "textCongratulations2", mat.fontTransparent);
			break;
		default:
			Utilites.SetText("text", go, "textCongratulations1", mat.fontTransparent);
			break;
		}
	}
	
	void AllText()
	{
		Utilites.SetText("text", this.gameObject, "textCongratulations1", mat.fontTransparent);
		Utilites.SetText(bCloseName, this.gameObject, "buttonDone", mat.fontTransparent);
		Utilites.SetText("textAchievementRetr", this.gameObject, "textAchievementRetr", mat.fontTransparent);
		Utilites.SetText("textWallPaperAvailable", this.gameObject, "textWallPaperAvailable", mat.fontTransparent);
	}
	
	void Start()
	{
		transform.localPosition = new Vector3(0, 0, 0);
		Utilites.SetAnimDiam(this.gameObject);
		AllText();
		go = this.gameObject;
		bClose = UMenu.SetButton(this.gameObject, "", bCloseName);
		for(int i=1; i <= 7; i++)
		{
			princess[i] = transform.Find(menuChildName + "Princ0" + i).gameObject;
			artifact[i] = transform.Find(menuChildName + "artefMG" + i).gameObject;
		}
		// A default artif lets FX run before the first U_M_CongratulationsTable call.
		artif = artifact[1];
		artifactPivot1 = transform.Find("artifactPivot1").gameObject;
		artifactPivot2 = transform.Find("artifactPivot1/artifactPivot2").gameObject;
	}	
}
