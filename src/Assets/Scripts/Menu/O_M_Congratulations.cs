/*
 * Plays the congratulations animation and then opens the table: U_M_Congratulations restarts it
 * and clears otherMenuInvite, and Update waits until the animation stops while menuLevel is 99,
 * then brings in the table once.
 */
using UnityEngine;

public class O_M_Congratulations: MonoBehaviour
{
	public static GameObject body;
	public static bool otherMenuInvite;
	public static float timeCr;
	
	void Update()
	{
		if((body.animation.isPlaying == false) && (otherMenuInvite == false) && (O_Menu.menuLevel == 99))
		{
			// Set first so the table is opened only once per animation play.
			otherMenuInvite = true;
			O_M_CongratulationsTable.U_M_CongratulationsTable();
			UMenu.MenuOb(null, O_Menu.M_CongratulationsTable, "Down", 98);
		}
	}
	
	public static void U_M_Congratulations()
	{
		timeCr = Time.time;
		body.animation.Play();
		otherMenuInvite = false;
	}
	
	void Start()
	{
		transform.localPosition = new Vector3(0, 0, 0);
		body = transform.Find("M_Congratulations").gameObject;
		body.animation["idle"].speed = 0.3f;
	}	
}
