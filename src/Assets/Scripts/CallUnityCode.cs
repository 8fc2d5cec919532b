/*
 * Handles string callbacks from native code: a wallpaper-save result, and a dashboard return that
 * saves and clears a running level before showing menu level 1.
 */
using UnityEngine;

public class CallUnityCode : MonoBehaviour {
	
	public void _LoadWallPaperComplete(string with_error){		
		int wP = System.Convert.ToInt32(with_error);
		if(wP==0){
			Debug.Log("// Unity // Complete save!");
		}else{
			Debug.Log("// Unity // Error Save!");
			Player.wallpaperSetV[wP] = 1;
		}
		CallNativeCode.HideIndicatorView ();
	}
	
	public void _DashBoardReturnToMainMenu(string with_error){

		if(O_Menu.menuLevel > 80){
			Player.GameplayToPlayer();
			Player.Save(O_Menu.currentPlayer);
			Delete.Level();
			O_Menu.menu.SendMessage("MenuLevel",1);
		}else{
			O_Menu.menu.SendMessage("MenuLevel",1);
		}
		

	}		
	
}
