/*
 * U_M_YouLose plays a time-out sound and starts the lose animation; Update then waits for it to
 * stop at menu level 87 and opens the lose table.
 */
using UnityEngine;

public class O_M_YouLose : MonoBehaviour 
{
	
	public static GameObject body;
	
	public static bool otherMenuInvite;
	public static float timeCr;
	
	
		
	void Update () 
	{
		if(!body.animation.isPlaying && !otherMenuInvite && O_Menu.menuLevel == 87) 
		{
			// Latched so the table opens only once per U_M_YouLose call.
			otherMenuInvite = true;
			O_M_YouLoseTable.U_M_YouLoseTable();
			UMenu.MenuOb(null,O_Menu.M_YouLoseTable,"Down",86);
		}
	}
	
	public static void U_M_YouLose()
	{
		O_Audio.soundSource.PlayOneShot(O_Audio.TimeOut);
		timeCr = Time.time;
		body.animation.Play();
		otherMenuInvite = false;
	}
	
	
	void Start () 
	{
		gameObject.transform.localPosition = new Vector3(0,0,0);
		
		body = gameObject.transform.Find("M_YouLose").gameObject;
		body.animation["idle"].speed = 0.3f;
	}
}
