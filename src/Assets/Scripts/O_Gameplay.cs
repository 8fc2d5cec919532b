/*
 * Drives the gameplay scene each frame and holds the static state other scripts share: scores,
 * inventory counts, mode, level numbers and flags. Update works out whether gameplay is active
 * from menu flags and sets the target fade. It shows the level tip once after a delay, and for
 * gameType 0 hides the level when the fade reaches zero. It then eases the global alpha and
 * applies it to shared materials. It also switches to menu 97 when the hardest difficulty runs out
 * of time, runs cheats, and calls NextLevel once endLevel is set. Awake builds 256 pooled planes
 * and loads bonus prefabs; Start resets flags and hides the editor.
 */
using System.Collections.Generic;
using UnityEngine;

public class O_Gameplay : MonoBehaviour {
    /// <summary>
    /// Set by the finish-level cheat. Update calls NextLevel every frame that endLevel holds, more
    /// than 1 s has passed since timeCrLevel, and menuLevel is 100.
    /// </summary>
    public static bool endLevel = false;

    public static GameObject editor;
    public static GameObject temp;
    public static GameObject level;

    public static bool gameplayIsActive;

    public static bool endAdventure = false;

    /// <summary>
    /// Mini-game hits add 80 here.
    /// </summary>
    public static float playerScoreTemp;
    public static float playerScoreOLD;
    public static float timeFreezeTime;
    public static float timeCrLevel;

    public static bool timeFreeze = false;

    public static int levelNumber;
    /// <summary>
    /// Selects the flow in NextLevel: 0 level, 1 relax, and 4 to 9 or 11 the mini-games.
    /// </summary>
    public static int gameType;
    public static int currentTips;
    /// <summary>
    /// Compared as text with "Adventure", "Arcade" and "TrophyWay".
    /// </summary>
    public static string gameMode;
    public static float tipTipsOnThisLevel;
    public static bool wasTips;
    public static bool shortMessages;
    public static int playerDifficulty;
    public static int progressLevels;
    public static int currentEpisode;
    public static int currentLevel;
    public static float playerScore;
    public static int amountMana;
    public static int amountClover;
    public static int amountDagger;
    public static int amountTorch;
    public static int amountMagicStick;
    public static int amountLeaf;
    public static int amountFlower;
    public static int amountCouns;

    /// <summary>
    /// 0 hides the editor and 1 shows it; the cheats apply this every frame.
    /// </summary>
    public static int itsEditor = 0;

    public static int cursorMagicDeviceTip = 0;
    public static int accuracyAmateurTrophy7 = 0;

    public static string unfinishedLevel = string.Empty;

    /// <summary>
    /// Remembers whether the level was last switched on, so the recursive activation runs once per
    /// fade-in rather than every frame.
    /// </summary>
    public bool levelSAR;
    public bool levelActive;
    public bool consoleActive;

    /// <summary>
    /// Slot 0 stays empty; Awake fills indices 1 through 256.
    /// </summary>
    public static GameObject[] stockFieldPlane = new GameObject[257];
    public static GameObject[] stockBonus = new GameObject[10];

    public static GameObject bonusPatron;
    public static GameObject bonusAll;

    void Update() {
        // Gameplay is active
        if (!O_Menu.findMenuObClonesVar && !O_Menu.otherMenu) {
            // Gameplay counts as active only when neither menu flag is set; globalAlphaD is the
            // fade target that the easing below follows.
            gameplayIsActive = true;
            O_M_Console.globalAlphaD = 1;
        }
        else {
            gameplayIsActive = false;
            O_M_Console.globalAlphaD = 0;
        }

        // Help
        if (Input.GetKeyDown(KeyCode.F1) && O_Menu.menuLevel == 100 && !O_Menu.findMenuObClonesVar && !O_Menu.findMenuObClones2Var) {
            // Setting the flag before opening help makes the condition false on later frames, so
            // one F1 press opens help once.
            O_Menu.findMenuObClonesVar = true;

            O_M_Help.U_M_Help();
            UMenu.MenuOb(null, O_Menu.M_Help, "Down", 95);
        }


        // Подсказка
        if (!wasTips) {
            // Copied on every frame until the tip appears.
            currentTips = (int) tipTipsOnThisLevel;
            switch (gameType) {
                case 0:
                    // Regular levels wait 7 s before the tip; every other game type waits 1 s.
                    if (Time.time - timeCrLevel > 7) {
                        wasTips = true;
                        Create.Tips((int) tipTipsOnThisLevel);
                    }
                    break;

                default:
                    if (Time.time - timeCrLevel > 1) {
                        wasTips = true;
                        Create.Tips((int) tipTipsOnThisLevel);
                    }
                    break;
            }
        }


        // Зачистка уровня
        if (gameType == 0) {
            if (O_M_Console.globalAlpha == 0) {
                if (levelSAR) {
                    levelSAR = false;
                    level.SetActiveRecursively(false);
                }

                // Repeats each frame while alpha is 0, guarded against a missing level.
                if (level != null) level.SetActiveRecursively(false);
            }
            else {
                if (!levelSAR) {
                    levelSAR = true;
                    level.SetActiveRecursively(true);
                }
            }
        }

        // Плавный переход Цели
        O_M_Console.globalAlpha = Utilites.CurveValue3(O_M_Console.globalAlpha, O_M_Console.globalAlphaD, 2.2f);
        // Clamps the eased alpha to 0 to 1 before it reaches the material colours.
        O_M_Console.globalAlpha = Utilites.FixValue(O_M_Console.globalAlpha, 0, 1);
        mat.animDiamRed.color = new Color(1f, 1f, 1f, O_M_Console.globalAlpha);
        mat.M_ConsoleTex.color = new Color(1f, 1f, 1f, O_M_Console.globalAlpha);
        mat.M_ConsoleDemon.color = new Color(1f, 1f, 1f, O_M_Console.globalAlpha);
        mat.M_ConsoleArtefact.color = new Color(1f, 1f, 1f, O_Level.globalAlpha);
        mat.fontConsole.color = new Color(1f, 1f, 1f, O_M_Console.globalAlpha);
        mat.animDiamRed.color = new Color(1f, 1f, 1f, O_M_Console.globalAlpha);
        mat.spells.color = new Color(1f, 1f, 1f, O_M_Console.globalAlpha);

        // NoTimePanel
        if (Time.time - O_Level.timeCr > 1 && playerDifficulty == 2 && !timeFreeze && O_Menu.menuLevel == 100 &&
            O_M_Console.scaleTimeBar == 0
            )
        {
            // After 1 s in the level, difficulty 2 with the clock running, menu 100 and an empty
            // time bar all switch the menu level to 97.
            O_Menu.menuLevel = 97;
        }

        // Cheats
        if (O_Menu.cheats) {
            O_Cheats();
        }

        // End level
        if (endLevel && Time.time - timeCrLevel > 1) {
            if (O_Menu.menuLevel == 100)
                NextLevel();
        }
    }

    /// <summary>
    /// Copies gameplay state into Player, branches on mode and game type, then copies Player back
    /// into gameplay and calls O_Menu.S_Config. Adventure advances the level counter; Arcade only
    /// handles mini-games. TrophyWay and any other mode just get the two copies and the config
    /// call.
    /// </summary>
    void NextLevel() {
        Player.GameplayToPlayer();


        switch (gameMode) {
            // ----------------------------------------------------------------
            // --------------------------[Adventure]---------------------------
            // ----------------------------------------------------------------
            case "Adventure":
                endAdventure = false;
                Player.adventureCurrentLevel += 1;
                // The adventure counter wraps after 70: level 70 becomes 71, so endAdventure is
                // set and the counter returns to 1.
                if (Player.adventureCurrentLevel > 70) {
                    endAdventure = true;
                    Player.adventureCurrentLevel = 1;
                }

                switch (gameType) {
                    // Level
                    case 0:
                        // A normal level goes to menu 94. Relax opens M_Relax with code 93.
                        // Mini-game types map to tips 1 to 7 as 11→1, 9→2, 4→3, 5→4, 6→5, 7→6,
                        // 8→7.
                        O_Menu.menuLevel = 94;
                        break;

                    // Relax
                    case 1:
                        UMenu.MenuOb(null, O_Menu.M_Relax, "Up", 93);
                        break;

                        // Mini-Games
                    case 11:
                        MiniGameEnded(1);
                        break;
                    case 9:
                        MiniGameEnded(2);
                        break;
                    case 4:
                        MiniGameEnded(3);
                        break;
                    case 5:
                        MiniGameEnded(4);
                        break;
                    case 6:
                        MiniGameEnded(5);
                        break;
                    case 7:
                        MiniGameEnded(6);
                        break;
                    case 8:
                        MiniGameEnded(7);
                        break;
                }
                break;


            // ----------------------------------------------------------------
            // ----------------------------[Arcade]----------------------------
            // ----------------------------------------------------------------
            case "Arcade":
                switch (gameType) {
                    // Mini-Games
                    case 11:
                        MiniGameEnded(1);
                        break;
                    case 9:
                        MiniGameEnded(2);
                        break;
                    case 4:
                        MiniGameEnded(3);
                        break;
                    case 5:
                        MiniGameEnded(4);
                        break;
                    case 6:
                        MiniGameEnded(5);
                        break;
                    case 7:
                        MiniGameEnded(6);
                        break;
                    case 8:
                        MiniGameEnded(7);
                        break;
                }
                break;
        }

        Player.PlayerToGameplay();
        O_Menu.S_Config();
    }

    /// <summary>
    /// Sets the achievement flag and clears the wallpaper flag at the same index, sends
    /// achievements, and moves to menu 99.
    /// </summary>
    void MiniGameEnded(int tip) {
        Player.achMGV[tip] = 1;
        Player.wallpaperSetV[tip] = 0;
        O_M_Achievements.SendRetrievedAchievements();
        O_Menu.menuLevel = 99;
    }

    /// <summary>
    /// Cheat panel, run each frame while O_Menu.cheats is set. Buttons act on
    /// O_Cursor.globalClickedObject and keys act directly.
    /// </summary>
    void O_Cheats() {

        // Button lights
        UMenu.ButtonLight(O_M_Console.bLevelNext, 10);
        UMenu.ButtonLight(O_M_Console.bLevelPrev, 10);
        UMenu.ButtonLight(O_M_Console.bTimePlus, 10);
        UMenu.ButtonLight(O_M_Console.bTimeMinus, 10);
        UMenu.ButtonLight(O_M_Console.bFinishLevel, 10);
        UMenu.ButtonLight(O_M_Console.bFullAmmo, 10);


        string n = string.Empty;
        float dt = Time.deltaTime;
        // One-shot buttons clear the clicked object so they act once per click. The time buttons
        // leave it set and keep changing timeGameplay by 40.8 per second while it stays set.
        if (O_Cursor.globalClickedObject) {
            n = O_Cursor.globalClickedObject.name;

            if (n == "bLevelNext") {
                O_CheatsLevelChange(1);
                O_Cursor.globalClickedObject = null;
            }

            if (n == "bLevelPrev") {
                O_CheatsLevelChange(-1);
                O_Cursor.globalClickedObject = null;
            }

            if (n == "bTimePlus") O_M_Console.timeGameplay -= 40.8f*dt;
            if (n == "bTimeMinus") O_M_Console.timeGameplay += 40.8f*dt;

            if (n == "bFinishLevel") {
                endLevel = true;
                O_Cursor.globalClickedObject = null;
            }

            if (n == "bFullAmmo") {
                O_M_Console.hintCharge = 100; // Magic device
                amountLeaf += 101; //Scissors
                amountClover += 101; //Clover
                amountFlower += 101; //Flower
                amountCouns += 1; // Torch
                amountMana = 100; // Count
                O_Cursor.globalClickedObject = null;
            }
        }

        // GetKey repeats every held frame, so mana changes by one per frame, not per press.
        if (Input.GetKey(KeyCode.LeftArrow)) amountMana += 1; // Count
        if (Input.GetKey(KeyCode.RightArrow)) amountMana -= 1;


        // On/Off editor
        if (Input.GetKeyDown(KeyCode.F5)) itsEditor = 0;
        if (Input.GetKeyDown(KeyCode.F6)) itsEditor = 1;


        switch (itsEditor) {
            case 0:
                editor.SetActiveRecursively(false);
                break;

            case 1:
                editor.SetActiveRecursively(true);
                break;
        }

        // Flips from the field's current value and applies it to the whole O_Level.level
        // hierarchy.
        if (Input.GetKeyDown(KeyCode.F3)) {
            levelActive = !levelActive;
            O_Level.level.SetActiveRecursively(levelActive);
        }

        if (Input.GetKeyDown(KeyCode.F4)) {
            consoleActive = !consoleActive;
            O_Menu.M_Console.SetActiveRecursively(consoleActive);
        }
    }


    /// <summary>
    /// Shifts the level number for the current mode, passes it through Utilites.FixValue with
    /// bounds 1 to 70 (Adventure) or 1 to 100 (Arcade, TrophyWay), then reloads the level and
    /// refreshes the console. Other modes only reload.
    /// </summary>
    void O_CheatsLevelChange(int val) {
        switch (gameMode) {
            case "Adventure":
                Player.adventureCurrentLevel += val;
                Player.adventureCurrentLevel = (int) Utilites.FixValue(Player.adventureCurrentLevel, 1, 70);
                break;

            case "Arcade":
                Player.arcadeCurrentLevel += val;
                Player.arcadeCurrentLevel = (int) Utilites.FixValue(Player.arcadeCurrentLevel, 1, 100);
                break;

            case "TrophyWay":
                Player.trophywayCurrentLevel += val;
                Player.trophywayCurrentLevel = (int) Utilites.FixValue(Player.trophywayCurrentLevel, 1, 100);
                break;
        }
        currentLevel = levelNumber;
        O_Editor.ReloadLevel();
        O_M_Console.U_M_Console();
    }

    void EndLevel() {
    }

    /// <summary>
    /// Starts with the editor off and the level marked active. Full alpha keeps the level shown on
    /// the first frame.
    /// </summary>
    void Start() {
        itsEditor = 0;
        levelSAR = true;
        O_M_Console.globalAlpha = 1;
        endLevel = false;
        editor = GameObject.Find("_Gameplay/Editor");
        editor.SetActiveRecursively(false);
    }

    private static Dictionary<string, int> bg;
    private static Dictionary<string, int> bh;

    /// <summary>
    /// Awake runs before Start, so the pooled planes and bonus prefabs exist before any Update
    /// reads them.
    /// </summary>
    private void Awake() {
        mat.blocks = Resources.Load("Menu/Texture/Blocks", typeof (Material)) as Material;
        // FieldPlane
        temp = gameObject.transform.Find("Temporary").gameObject;
        // Creates planes 1 through 256, named stockFieldPlane1 to stockFieldPlane256, each under
        // the Temporary child at its local origin.
        for (int i = 1; i <= 256; i++) {
            stockFieldPlane[i] = Create.PlaneU(1, -1, i);
            stockFieldPlane[i].name = "stockFieldPlane" + i;
            stockFieldPlane[i].transform.parent = temp.transform;
            stockFieldPlane[i].transform.localPosition = new Vector3(0, 0, 0);
        }


        bonusAll = Resources.Load("Bonuses/Prefabs/BonusAll") as GameObject;
        bonusPatron = Resources.Load("Bonuses/Prefabs/BonusPatron") as GameObject;
    }
}
