using UnityEngine;
using System.Collections;

public static class Scr {
	
	// Set at once: O_Menu.Update compares it each frame
	public static IEnumerator ChangeRes(bool fullScreen){
		Screen.fullScreen = fullScreen;
		yield break;
	}
}
