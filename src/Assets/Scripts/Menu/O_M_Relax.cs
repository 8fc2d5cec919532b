/*
 * Shows a click-anywhere screen: each left mouse press hands control to O_M_LevelResult.GoNext,
 * passing this menu.
 */
using UnityEngine;

public class O_M_Relax : MonoBehaviour
{
    void Update()
    {
        if(Input.GetMouseButtonDown(0)) O_M_LevelResult.GoNext(O_Menu.M_Relax);
    }

	void AllText()
	{
		Utilites.SetText("textClickAnywhere", this.gameObject, "textClickAnywhere", null);
	}

    void Start()
    {
        this.transform.localPosition = new Vector3(0, 0, 0);
		AllText();
    }
}
