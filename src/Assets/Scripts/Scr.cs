using UnityEngine;
using System.Collections;

public static class Scr {
	
	// Applied before the first yield: O_Menu.Update compares fullScreen with Screen.fullScreen every frame.
	public static IEnumerator ChangeRes(bool fullScreen){
		Screen.fullScreen = fullScreen;
		yield break;
	}
}
