/*
 * Shows a rate-the-game panel. The Later button slides back left to the extras menu, and the Rate
 * button opens O_Menu.moreGames01 through Application.OpenURL. Each frame, Update handles the
 * shared cursor click and then runs FX, which steps a star counter and a swaying roll value. Unity
 * runs Start before the first Update, so bClose and bRate are already resolved and the texts set
 * when ButtonLight first uses them.
 */
using UnityEngine;

public class O_M_RateItNow : MonoBehaviour
{
	public const string bCloseName = "bClose";
	public const string bRateName = "bRate";
    string clickedName;
    public GameObject bClose;
    public GameObject bRate;
    private string menuChildName = "M_RateItNow/";
    public Transform[] star = new Transform[6];
    public float[] starX = new float[6];
    public float[] starY = new float[6];
    public float[] starZ = new float[6];
    public float[] starYD = new float[6];
    public static int reminder;
    public static int reminder2;
    float starRoll;
    float starTime;
    float starNumber;

    void Update()
    {
        UMenu.ButtonLight(bClose, 1);
        UMenu.ButtonLight(bRate, 1);
        if(O_Cursor.globalClickedObject) O_Clicked(O_Cursor.globalClickedObject.name);
        FX();
    }

    void O_Clicked(string name)
    {
        switch(name)
        {
            case bCloseName:
                UMenu.MenuOb(O_Menu.M_RateItNow, O_Menu.M_Extras, "Left", 16);
                O_Cursor.globalClickedObject = null;
                break;
            case bRateName:
                // The panel stays open after the URL opens; only Later navigates away.
                Application.OpenURL(O_Menu.moreGames01);
				O_Cursor.globalClickedObject = null;
                break;
        }
    }

    void FX()
    {
        if(Time.time - starTime > 0.4f)
        {
            starTime = Time.time;
            starNumber++;
            // The counter starts at 0, then runs 1, 2, 3, 4, 5 and wraps: on reaching 6 it is
            // reset to 1, so the value 6 is never kept.
            if(starNumber == 6) starNumber = 1;
        }
        // The target swings between -40 and 40, one full cycle every 2π/2.4 ≈ 2.6 seconds, and is
        // fed with starRoll into CurveValue3.
        float targetRoll = 40 * Mathf.Sin(Time.time * 2.4f);
        starRoll = Utilites.CurveValue3(starRoll, targetRoll, 80);
    }

	void AllText()
	{
        Utilites.SetText(bCloseName, this.gameObject, "buttonLater", null);
        Utilites.SetText(bRateName, this.gameObject, "buttonRate", null);
		Utilites.SetText("text", this.gameObject, "textRateItNow", null);
	}

    void Start()
    {
        this.transform.localPosition = new Vector3(0, 0, 0);
        Utilites.SetAnimDiam(this.gameObject);
		AllText();
        bClose = UMenu.SetButton(this.gameObject, string.Empty, bCloseName);
        bRate = UMenu.SetButton(this.gameObject, string.Empty, bRateName);
    }
}
