/*
 * Plays a time-out sound and animation. Once the animation stops while menuLevel is 97, it opens
 * the time-is-up table at most once per U_M_TimeIsUp call. That call rearms otherMenuInvite and
 * needs body, which Start finds.
 */
using UnityEngine;

public class O_M_TimeIsUp : MonoBehaviour
{
    public static GameObject body;
    public static bool otherMenuInvite;
    public static float timeCr;

    void Update()
    {
        if(!body.animation.isPlaying && !otherMenuInvite && O_Menu.menuLevel == 97)
        {
            otherMenuInvite = true;
            O_M_TimeIsUpTable.U_M_TimeIsUpTable();
            UMenu.MenuOb(null, O_Menu.M_TimeIsUpTable, "Down", 96);
        }
    }

    public static void U_M_TimeIsUp()
    {
        O_Audio.soundSource.PlayOneShot(O_Audio.TimeOut);
        timeCr = Time.time;
        body.animation.Play();
        otherMenuInvite = false;
    }

    void Start()
    {
		this.transform.localPosition = new Vector3(0, 0, 0);
        body = this.gameObject.transform.Find("M_TimeIsUp").gameObject;
		body.animation["idle"].speed = 0.3f;
    }
}
