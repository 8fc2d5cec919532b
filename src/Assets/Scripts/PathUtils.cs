using UnityEngine;
using System.IO;

// The game's folders, no trailing slash
public static class PathUtils {
	
	// Holds Load/
	public static string GetAppPath(){
		return Path.GetDirectoryName(Application.dataPath);
	}
	
	// The player's data
	public static string GetPathConfig(){
		return Application.persistentDataPath;
	}
	
	// The level being played
	public static string GetLevelFile(){
		return O_Menu.pathApplicationData + "/Load/Levels/" + O_Gameplay.gameMode + "/" + O_Gameplay.currentLevel + ".plist";
	}
}
