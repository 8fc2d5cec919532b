/*
 * Holds one player profile in static fields: progress for the Arcade, Adventure and TrophyWay
 * modes, plus achievement counters, shared by every caller in the process. PlayerToGameplay copies
 * the block for O_Gameplay.gameMode into O_Gameplay, and GameplayToPlayer copies the running
 * values back into the same block. Save writes every field into the Hashtable for a slot and
 * serializes it to Player.plist in a folder named from the slot number and player name. Load reads
 * that file back. Reset and CreateNew set starting values, push them into O_Gameplay and then call
 * O_Menu.S_Config.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;
public class Player : MonoBehaviour {
	/// <summary>
	/// Indexed by player slot number; Awake fills slots 1 to 4 and leaves slot 0 null, and Save and
	/// Load index it with their argument n.
	/// </summary>
	public static Hashtable[] playerHash = new Hashtable[5];
	
	/// <summary>
	/// Arcade block; Reset and CreateNew set difficulty, progress, episode and level to 1, score
	/// and coins to 0, and the item counts to -1.
	/// </summary>
	public static int arcadeDifficulty = 0;
	public static int arcadeProgressLevels = 0;
	public static int arcadeCurrentEpisode = 0;
	public static int arcadeCurrentLevel = 0;
	public static int arcadeScore = 0;
	public static int arcadeAmountClover = 0;
	public static int arcadeAmountDagger = 0;
	public static int arcadeAmountTorch = 0;
	public static int arcadeAmountMagicStick = 0;
	public static int arcadeAmountCouns = 0;
	public static string arcadeUnfinishedLevel = string.Empty;

	/// <summary>
	/// Adventure block; it has two more item counts (leaf, flower) than the other modes and is the
	/// only block whose progress is raised automatically in PlayerToGameplay.
	/// </summary>
	public static int adventureDifficulty = 0;
	public static int adventureProgressLevels = 0;
	public static int adventureCurrentEpisode = 0;
	public static int adventureCurrentLevel = 0;
	public static int adventureScore = 0;
	public static int adventureAmountClover = 0;
	public static int adventureAmountDagger = 0;
	public static int adventureAmountTorch = 0;
	public static int adventureAmountLeaf = 0;
	public static int adventureAmountFlower = 0;
	public static int adventureAmountMagicStick = 0;
	public static int adventureAmountCouns = 0;
	public static string adventureUnfinishedLevel = string.Empty;
	/// <summary>
	/// Copied to and from O_Gameplay only in Adventure mode; CreateNew sets it to 0 but Reset
	/// leaves it as it is.
	/// </summary>
	public static int amountMana = 0;

	/// <summary>
	/// TrophyWay block; Reset does not touch these fields, so they are set only by CreateNew, Load
	/// and GameplayToPlayer.
	/// </summary>
	public static int trophywayDifficulty = 0;
	public static int trophywayProgressLevels = 0;
	public static int trophywayCurrentEpisode = 0;
	public static int trophywayCurrentLevel = 0;
	public static int trophywayScore = 0;
	public static int trophywayAmountClover = 0;
	public static int trophywayAmountDagger = 0;
	public static int trophywayAmountTorch = 0;
	public static int trophywayAmountMagicStick = 0;
	public static int trophywayAmountCouns = 0;
	public static string trophywayUnfinishedLevel = string.Empty;
	//AdvancedSaveFrWSParams
	public static int[] achMGV = new int[8];
	/// <summary>
	/// Used at indices 1 to 8 only, while the other three arrays are used at 1 to 7; index 0 of
	/// each array is never read or written here.
	/// </summary>
	public static int[] wallpaperSetV = new int[9];
	public static int[] accuracyAmateurV = new int[8];
	public static int[] wealthCollectorV = new int[8];
	public static int kingOfAccuracyV;
	public static int lotsOfZerosV;
	
	void Update () {
	}
	
	// INIT ======================================================================
	void Awake() {
		// Starts at 1, so playerHash[0] stays null; Save into a slot from 1 to 4 works before any
		// Load because its table already exists.
		for (int i = 1; i <= 4; i++) {
			playerHash[i] = new Hashtable();
		}
	}
	
	void Start () {
	}
	// ========================================================================================================
	// RESET /  CREATE / SET CURRENT PLAYER
	// ========================================================================================================
	// RESET
	public static void Reset(){
		// Restores Arcade and Adventure to their starting values; TrophyWay, mana, the achievement
		// arrays and the slot's name and folder are left unchanged.
		print("Reset player");
		arcadeDifficulty = 1;
		arcadeProgressLevels = 1;
		arcadeCurrentEpisode = 1;
		arcadeCurrentLevel = 1;
		arcadeScore = 0;
		arcadeAmountClover = -1;
		arcadeAmountDagger = -1;
		arcadeAmountTorch = -1;
		arcadeAmountMagicStick = -1;
		arcadeAmountCouns = 0;
		arcadeUnfinishedLevel = string.Empty;
		adventureDifficulty = 1;
		adventureProgressLevels = 1;
		adventureCurrentEpisode = 1;
		adventureCurrentLevel = 1;
		adventureScore = 0;
		adventureAmountClover = -1;
		adventureAmountDagger = -1;
		adventureAmountTorch = -1;
		adventureAmountLeaf = -1;
		adventureAmountFlower = -1;
		adventureAmountMagicStick = -1;
		adventureAmountCouns = 0;
		adventureUnfinishedLevel = string.Empty;

		// The new values reach O_Gameplay before O_Menu.S_Config is called.
		PlayerToGameplay();
		O_Menu.S_Config();
	}
	// SET
	public static void CreateNew(int number, string name){
		// Builds the same folder path that Save and Load use, e.g. slot 2 with name Hero gives
		// pathConfig/Player_2_Hero; this method itself writes no Player.plist into it.
		Directory.CreateDirectory(O_Menu.pathConfig + "/Player_" + number + "_" + name);
		// The slot gets its name and becomes current before the defaults are set.
		O_Menu.playerName[number] = name;
		O_Menu.currentPlayer = number;
		print("CreateNew");

		arcadeDifficulty = 1;
		arcadeProgressLevels = 1;
		arcadeCurrentEpisode = 1;
		arcadeCurrentLevel = 1;
		arcadeScore = 0;
		arcadeAmountClover = -1;
		arcadeAmountDagger = -1;
		arcadeAmountTorch = -1;
		arcadeAmountMagicStick = -1;
		arcadeAmountCouns = 0;
		arcadeUnfinishedLevel = string.Empty;
		adventureDifficulty = 1;
		adventureProgressLevels = 1;
		adventureCurrentEpisode = 1;
		adventureCurrentLevel = 1;
		adventureScore = 0;
		adventureAmountClover = -1;
		adventureAmountDagger = -1;
		adventureAmountTorch = -1;
		adventureAmountLeaf = -1;
		adventureAmountFlower = -1;
		adventureAmountMagicStick = -1;
		adventureAmountCouns = 0;
		adventureUnfinishedLevel = string.Empty;
		amountMana = 0;

		trophywayDifficulty = 1;
		trophywayProgressLevels = 1;
		trophywayCurrentEpisode = 1;
		trophywayCurrentLevel = 1;
		trophywayScore = 0;
		trophywayAmountClover = -1;
		trophywayAmountDagger = -1;
		trophywayAmountTorch = -1;
		trophywayAmountMagicStick = -1;
		trophywayAmountCouns = 0;
		trophywayUnfinishedLevel = string.Empty;
		// Clears indices 1 to 7, the same range that Save and Load use for these arrays; the two
		// single counters are also zeroed.
		for (int i = 1; i <= 7; i++) {
			achMGV[i] = 0;
			accuracyAmateurV[i] = 0;
			wealthCollectorV[i] = 0;
			kingOfAccuracyV = 0;
			lotsOfZerosV = 0;
		}
		// Wallpaper entries start at -1, not 0 like the other counters.
		for (int i = 1; i <= 8; i++) { wallpaperSetV[i] = -1; }

		PlayerToGameplay();
		O_Menu.S_Config();
	}

	/// <summary>
	/// Shows the welcome text followed by the current player's name only when the menu label
	/// exists, then loads that slot's profile from disk.
	/// </summary>
	public static void SetCurrent(){
		if(O_M_Menu.playerNameM != null){
			Utilites.U_Text(O_M_Menu.playerNameM, (O_M_Menu.stringWelcome + O_Menu.playerName[O_Menu.currentPlayer]));
		}
		Load(O_Menu.currentPlayer);
	}
	// ========================================================================================================
	// GameplayToPlayer / PlayerToGameplay
	// ========================================================================================================
	public static void PlayerToGameplay() {
		// Derives the episode from the level for the active mode: Adventure has 10 levels per
		// episode, and Arcade and TrophyWay have 20. For example, Adventure level 23 gives
		// Ceil(2.3) = 3 and level 20 gives 2. A gameMode that matches no case changes nothing,
		// here or in the copy below.
		switch(O_Gameplay.gameMode){
		case("Adventure"):
			adventureCurrentEpisode = (int)Mathf.Ceil(adventureCurrentLevel/10f);
			break;
		case("Arcade"):
			arcadeCurrentEpisode = (int)Mathf.Ceil(arcadeCurrentLevel/20f);
			break;
		case("TrophyWay"):
			trophywayCurrentEpisode = (int)Mathf.Ceil(trophywayCurrentLevel/20f);
			break;
		}

		// Keeps Adventure progress at least equal to its current level; this runs whatever the
		// mode is and affects only the Adventure fields.
		if (adventureCurrentLevel > adventureProgressLevels) {
			adventureProgressLevels = adventureCurrentLevel;
		}
		
		switch(O_Gameplay.gameMode){
		case("Adventure"):
			O_Gameplay.playerDifficulty = adventureDifficulty;
			O_Gameplay.progressLevels = adventureProgressLevels;
			O_Gameplay.currentEpisode = adventureCurrentEpisode;
			O_Gameplay.currentLevel = adventureCurrentLevel;
			O_Gameplay.playerScore = adventureScore;
			O_Gameplay.amountClover = adventureAmountClover;
			O_Gameplay.amountDagger = adventureAmountDagger;
			O_Gameplay.amountTorch = adventureAmountTorch;
			O_Gameplay.amountMagicStick = adventureAmountMagicStick;
			O_Gameplay.amountLeaf = adventureAmountLeaf;
			O_Gameplay.amountFlower = adventureAmountFlower;
			O_Gameplay.amountCouns = adventureAmountCouns;
			O_Gameplay.unfinishedLevel = adventureUnfinishedLevel;
			O_Gameplay.amountMana = amountMana;
			break;
		case("Arcade"):
			// The Arcade branch does not assign O_Gameplay.currentLevel, so that field keeps
			// whatever value it had before.
			O_Gameplay.playerDifficulty = arcadeDifficulty;
			O_Gameplay.progressLevels = arcadeProgressLevels;
			O_Gameplay.currentEpisode = arcadeCurrentEpisode;
			O_Gameplay.playerScore = arcadeScore;
			O_Gameplay.amountClover = arcadeAmountClover;
			O_Gameplay.amountDagger = arcadeAmountDagger;
			O_Gameplay.amountTorch = arcadeAmountTorch;
			O_Gameplay.amountMagicStick = arcadeAmountMagicStick;
			O_Gameplay.amountCouns = arcadeAmountCouns;
			O_Gameplay.unfinishedLevel = arcadeUnfinishedLevel;
			break;
		case("TrophyWay"):
			O_Gameplay.playerDifficulty = trophywayDifficulty;
			O_Gameplay.progressLevels = trophywayProgressLevels;
			O_Gameplay.currentEpisode = trophywayCurrentEpisode;
			O_Gameplay.currentLevel = trophywayCurrentLevel;
			O_Gameplay.playerScore = trophywayScore;
			O_Gameplay.amountClover = trophywayAmountClover;
			O_Gameplay.amountDagger = trophywayAmountDagger;
			O_Gameplay.amountTorch = trophywayAmountTorch;
			O_Gameplay.amountMagicStick = trophywayAmountMagicStick;
			O_Gameplay.amountCouns = trophywayAmountCouns;
			O_Gameplay.unfinishedLevel = trophywayUnfinishedLevel;
			break;
		}
		// The temporary score starts equal to the score just copied in.
		O_Gameplay.playerScoreTemp = O_Gameplay.playerScore;
	}
	
	public static void GameplayToPlayer () {
		// Nothing is copied back when the difficulty is 0, or when the episode is 0 inside any of
		// the mode branches.
		if (O_Gameplay.playerDifficulty != 0) {
			switch(O_Gameplay.gameMode){
			case("Adventure"):
				if(O_Gameplay.currentEpisode !=0){
					adventureDifficulty = O_Gameplay.playerDifficulty;
					adventureProgressLevels = O_Gameplay.progressLevels;
					adventureCurrentEpisode = O_Gameplay.currentEpisode;
					adventureCurrentLevel = O_Gameplay.currentLevel;
					// Mathf.Ceil rounds up, so a fractional score such as 12.2 is stored as 13.
					adventureScore = (int)Mathf.Ceil(O_Gameplay.playerScore);
					adventureAmountClover = O_Gameplay.amountClover;
					adventureAmountDagger = O_Gameplay.amountDagger;
					adventureAmountTorch = O_Gameplay.amountTorch;
					adventureAmountMagicStick = O_Gameplay.amountMagicStick;
					adventureAmountLeaf = O_Gameplay.amountLeaf;
					adventureAmountFlower = O_Gameplay.amountFlower;
					adventureAmountCouns = O_Gameplay.amountCouns;
					adventureUnfinishedLevel = O_Gameplay.unfinishedLevel;
					// Mana is copied back only in this Adventure branch.
					amountMana = O_Gameplay.amountMana;
				}
				break;
			case("Arcade"):
				if(O_Gameplay.currentEpisode !=0){
					arcadeDifficulty = O_Gameplay.playerDifficulty;
					arcadeProgressLevels = O_Gameplay.progressLevels;
					arcadeCurrentEpisode = O_Gameplay.currentEpisode;
					arcadeCurrentLevel = O_Gameplay.currentLevel;
					arcadeScore = (int)Mathf.Ceil(O_Gameplay.playerScore);
					arcadeAmountClover = O_Gameplay.amountClover;
					arcadeAmountDagger = O_Gameplay.amountDagger;
					arcadeAmountTorch = O_Gameplay.amountTorch;
					arcadeAmountMagicStick = O_Gameplay.amountMagicStick;
					arcadeAmountCouns = O_Gameplay.amountCouns;
					arcadeUnfinishedLevel = O_Gameplay.unfinishedLevel;
				}
				break;
			case("TrophyWay"):
				if(O_Gameplay.currentEpisode !=0){
					trophywayDifficulty = O_Gameplay.playerDifficulty;
					trophywayProgressLevels = O_Gameplay.progressLevels;
					trophywayCurrentEpisode = O_Gameplay.currentEpisode;
					trophywayCurrentLevel = O_Gameplay.currentLevel;
					trophywayScore = (int)Mathf.Ceil(O_Gameplay.playerScore);
					trophywayAmountClover = O_Gameplay.amountClover;
					trophywayAmountDagger = O_Gameplay.amountDagger;
					trophywayAmountTorch = O_Gameplay.amountTorch;
					trophywayAmountMagicStick = O_Gameplay.amountMagicStick;
					trophywayAmountCouns = O_Gameplay.amountCouns;
					trophywayUnfinishedLevel = O_Gameplay.unfinishedLevel;
				}
				break;
			}
		}
	}
	// ========================================================================================================
	// SAVE/ LOAD
	// ========================================================================================================
	public static void Save(int n) {
		// Writes nothing unless some player is current and slot n has a name. Each field is stored
		// under a key equal to its own name, which is the key set that Load reads back.
		if (O_Menu.currentPlayer !=0  && O_Menu.playerName[n] !=string.Empty) {
			Utilites.HashSet(playerHash[n], "arcadeDifficulty", arcadeDifficulty);
			Utilites.HashSet(playerHash[n], "arcadeProgressLevels", arcadeProgressLevels);
			Utilites.HashSet(playerHash[n], "arcadeCurrentEpisode", arcadeCurrentEpisode);
			Utilites.HashSet(playerHash[n], "arcadeCurrentLevel", arcadeCurrentLevel);
			Utilites.HashSet(playerHash[n], "arcadeScore", arcadeScore);
			Utilites.HashSet(playerHash[n], "arcadeAmountClover", arcadeAmountClover);
			Utilites.HashSet(playerHash[n], "arcadeAmountDagger", arcadeAmountDagger);
			Utilites.HashSet(playerHash[n], "arcadeAmountTorch", arcadeAmountTorch);
			Utilites.HashSet(playerHash[n], "arcadeAmountMagicStick", arcadeAmountMagicStick);
			Utilites.HashSet(playerHash[n], "arcadeAmountCouns", arcadeAmountCouns);
			Utilites.HashSet(playerHash[n], "arcadeUnfinishedLevel", arcadeUnfinishedLevel);
			
			Utilites.HashSet(playerHash[n], "adventureDifficulty", adventureDifficulty);
			Utilites.HashSet(playerHash[n], "adventureProgressLevels", adventureProgressLevels);
			Utilites.HashSet(playerHash[n], "adventureCurrentEpisode", adventureCurrentEpisode);
			Utilites.HashSet(playerHash[n], "adventureCurrentLevel", adventureCurrentLevel);
			Utilites.HashSet(playerHash[n], "adventureScore", adventureScore);
			Utilites.HashSet(playerHash[n], "adventureAmountClover", adventureAmountClover);
			Utilites.HashSet(playerHash[n], "adventureAmountDagger", adventureAmountDagger);
			Utilites.HashSet(playerHash[n], "adventureAmountTorch", adventureAmountTorch);
			Utilites.HashSet(playerHash[n], "adventureAmountMagicStick", adventureAmountMagicStick);
			Utilites.HashSet(playerHash[n], "adventureAmountLeaf", adventureAmountLeaf);
			Utilites.HashSet(playerHash[n], "adventureAmountFlower", adventureAmountFlower);
			Utilites.HashSet(playerHash[n], "adventureAmountCouns", adventureAmountCouns);
			Utilites.HashSet(playerHash[n], "adventureUnfinishedLevel", adventureUnfinishedLevel);
			Utilites.HashSet(playerHash[n], "amountMana", amountMana);

			Utilites.HashSet(playerHash[n], "trophywayDifficulty", trophywayDifficulty);
			Utilites.HashSet(playerHash[n], "trophywayProgressLevels", trophywayProgressLevels);
			Utilites.HashSet(playerHash[n], "trophywayCurrentEpisode", trophywayCurrentEpisode);
			Utilites.HashSet(playerHash[n], "trophywayCurrentLevel", trophywayCurrentLevel);
			Utilites.HashSet(playerHash[n], "trophywayScore", trophywayScore);
			Utilites.HashSet(playerHash[n], "trophywayAmountClover", trophywayAmountClover);
			Utilites.HashSet(playerHash[n], "trophywayAmountDagger", trophywayAmountDagger);
			Utilites.HashSet(playerHash[n], "trophywayAmountTorch", trophywayAmountTorch);
			Utilites.HashSet(playerHash[n], "trophywayAmountMagicStick", trophywayAmountMagicStick);
			Utilites.HashSet(playerHash[n], "trophywayAmountCouns", trophywayAmountCouns);
			Utilites.HashSet(playerHash[n], "trophywayUnfinishedLevel", trophywayUnfinishedLevel);
			// Only logs a message; the save continues even when the Adventure episode is 0.
			if (adventureCurrentEpisode == 0) { print ("BLAAAAAAAAAAAAA!!!!!!!!!!!!!!" ); }
			//AdvancedSaveFrWSParams
			for (int i = 1; i <= 7; i++) {
				Utilites.HashSet(playerHash[n], "achMGV_" +i, achMGV[i]);
				Utilites.HashSet(playerHash[n], "accuracyAmateurV_" +i, accuracyAmateurV[i]);
				Utilites.HashSet(playerHash[n], "wealthCollectorV_" +i, wealthCollectorV[i]);
			}
			for (int i = 1; i <= 8; i++) { Utilites.HashSet(playerHash[n], "wallpaperSetV_" +i, wallpaperSetV[i]); }
			Utilites.HashSet(playerHash[n], "kingOfAccuracyV", kingOfAccuracyV);
			Utilites.HashSet(playerHash[n], "lotsOfZerosV", lotsOfZerosV);

			// The path is the CreateNew folder for slot n plus Player.plist.
			string file = O_Menu.pathConfig + "/Player_" + n + "_" + O_Menu.playerName[n] + "/Player.plist";
			PListSerializer.SavePlistToFile(file, playerHash[n]);
		}
	}

	public static void Load(int n) {
		// Does nothing for a slot with an empty name. Otherwise it replaces the fields of all
		// three modes and the achievement data, not only those of the active mode. It does not
		// call PlayerToGameplay.
		if (O_Menu.playerName[n] !=string.Empty) {
			string file = O_Menu.pathConfig+"/Player_"+n+"_"+O_Menu.playerName[n]+"/Player.plist";
			
			// A fresh table means keys from an earlier load of this slot cannot linger if the file
			// lacks them.
			playerHash[n] = new Hashtable();
			PListSerializer.LoadPlistFromFile(file, playerHash[n]);
			
			// Each (int) cast unboxes the stored value: a missing key yields null and the cast
			// throws, and so does a value stored as another type.
			arcadeDifficulty = (int)playerHash[n]["arcadeDifficulty"];
			arcadeProgressLevels = (int)playerHash[n]["arcadeProgressLevels"];
			arcadeCurrentEpisode = (int)playerHash[n]["arcadeCurrentEpisode"];
			arcadeCurrentLevel = (int)playerHash[n]["arcadeCurrentLevel"];
			arcadeScore = (int)playerHash[n]["arcadeScore"];
			arcadeAmountClover = (int)playerHash[n]["arcadeAmountClover"];
			arcadeAmountDagger = (int)playerHash[n]["arcadeAmountDagger"];
			arcadeAmountTorch = (int)playerHash[n]["arcadeAmountTorch"];
			arcadeAmountMagicStick = (int)playerHash[n]["arcadeAmountMagicStick"];
			arcadeAmountCouns = (int)playerHash[n]["arcadeAmountCouns"];
			arcadeUnfinishedLevel = (string)playerHash[n]["arcadeUnfinishedLevel"];
			
			adventureDifficulty = (int)playerHash[n]["adventureDifficulty"];
			adventureProgressLevels = (int)playerHash[n]["adventureProgressLevels"];
			adventureCurrentEpisode = (int)playerHash[n]["adventureCurrentEpisode"];
			adventureCurrentLevel = (int)playerHash[n]["adventureCurrentLevel"];
			adventureScore = (int)playerHash[n]["adventureScore"];
			adventureAmountClover = (int)playerHash[n]["adventureAmountClover"];
			adventureAmountDagger = (int)playerHash[n]["adventureAmountDagger"];
			adventureAmountTorch = (int)playerHash[n]["adventureAmountTorch"];
			adventureAmountMagicStick = (int)playerHash[n]["adventureAmountMagicStick"];
			adventureAmountLeaf = (int)playerHash[n]["adventureAmountLeaf"];
			adventureAmountFlower = (int)playerHash[n]["adventureAmountFlower"];
			adventureAmountCouns = (int)playerHash[n]["adventureAmountCouns"];
			adventureUnfinishedLevel = (string)playerHash[n]["adventureUnfinishedLevel"];
			amountMana = (int)playerHash[n]["amountMana"];
			
			trophywayDifficulty = (int)playerHash[n]["trophywayDifficulty"];
			trophywayProgressLevels = (int)playerHash[n]["trophywayProgressLevels"];
			trophywayCurrentEpisode = (int)playerHash[n]["trophywayCurrentEpisode"];
			trophywayCurrentLevel = (int)playerHash[n]["trophywayCurrentLevel"];
			trophywayScore = (int)playerHash[n]["trophywayScore"];
			trophywayAmountClover = (int)playerHash[n]["trophywayAmountClover"];
			trophywayAmountDagger = (int)playerHash[n]["trophywayAmountDagger"];
			trophywayAmountTorch = (int)playerHash[n]["trophywayAmountTorch"];
			trophywayAmountMagicStick = (int)playerHash[n]["trophywayAmountMagicStick"];
			trophywayAmountCouns = (int)playerHash[n]["trophywayAmountCouns"];
			trophywayUnfinishedLevel = (string)playerHash[n]["trophywayUnfinishedLevel"];
			//AdvancedSaveFrWSParams
			for (int i = 1; i <= 7; i++) {
				achMGV[i] = (int)playerHash[n]["achMGV_"+i];
				accuracyAmateurV[i] = (int)playerHash[n]["accuracyAmateurV_"+i];
				wealthCollectorV[i] = (int)playerHash[n]["wealthCollectorV_"+i];
			}
			for (int i = 1; i <= 8; i++) { wallpaperSetV[i] = (int)playerHash[n]["wallpaperSetV_"+i]; }
			kingOfAccuracyV = (int)playerHash[n]["kingOfAccuracyV"];
			lotsOfZerosV = (int)playerHash[n]["lotsOfZerosV"];
		}
	}
}
