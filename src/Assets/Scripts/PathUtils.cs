using UnityEngine;
using System.IO;

// The game's two roots, no trailing slash (callers add "/Load/...", "/Config.plist").
public static class PathUtils {
	
	// The program's folder, which holds Load/ (Application.dataPath is its Game_Data folder).
	public static string GetAppPath(){
		return Path.GetDirectoryName(Application.dataPath);
	}
	
	// The player's writable folder: Config.plist, Scores.plist, Player_N_NAME/.
	public static string GetPathConfig(){
		return Application.persistentDataPath;
	}
	
	// The level being played, as Create.Level reads it: Load/Levels/<game mode>/<level>.plist.
	public static string GetLevelFile(){
		return O_Menu.pathApplicationData + "/Load/Levels/" + O_Gameplay.gameMode + "/" + O_Gameplay.currentLevel + ".plist";
	}
}
