/*
 * Static factory helpers that build gameplay scene objects. Level() reads the current level's
 * plist, picks a standard, HO or mini-game object from its GameType, parents it under
 * O_Menu.gameplay and publishes it in O_Gameplay.level. Most other methods instantiate a prefab or
 * a generated plane under O_Gameplay.level or O_Level.level, set its local transform and pass
 * start values to a behaviour that is found or added by string name. They share state only through
 * statics of O_Gameplay, O_Level, O_Menu, O_M_Console and Player. Calls that parent to
 * O_Gameplay.level read that field, so Level() must run first. gameType values are matched in both
 * Level() and SetAchievements with the same mini-game numbering.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;

#endregion

/// <summary>
/// Create.
/// </summary>
public class Create : MonoBehaviour {
    // Словарь игровых уровней
    private static Dictionary<string, int> cx;

    /// <summary>
    /// Создать уровень
    /// </summary>
    public static void Level() {
        // Per-level state is reset before anything is built, so flags from the previous level do
        // not carry over. O_Menu.tipsHave becomes true again only when TipsCreate spawns a tip.
        BG.stopAnim = 0;

        O_Menu.tipsHave = false;
        O_Gameplay.shortMessages = false;
        O_Gameplay.endLevel = false;

        GameObject level = null;
        GameObject levelPrefab = null;
        var gameType = 0;

        // Resetting these here gives a retried level the same freeze flag, tip count, timer and
        // tip flag as a first attempt.
        O_Gameplay.timeFreeze = false;
        O_Gameplay.currentTips = 0;
        O_M_Console.timeGameplay = 0; // Таймер для просветления после первого неудачного прохождения
        O_Gameplay.wasTips = false; // Были ли подскаки на уровне

        // Stays empty when the plist is missing; case 0 then still hands this empty table to
        // O_Level as levelHashReal.
        var levelHash = new Hashtable();

        // These calls run before the level file is read, so they happen even when the file is
        // missing. Episode and level are cast to uint for the native start call.
        Player.PlayerToGameplay();
        CallNativeCode.FA_StartLevel(O_Gameplay.gameMode, (uint)BG.episode, (uint)O_Gameplay.currentLevel);

        // Example: if gameMode prints as "A" and currentLevel is 3, levelName is "A/3" and the
        // file checked below is pathApplicationData + "/Load/Levels/A/3.plist".
        var levelName = O_Gameplay.gameMode + "/" + O_Gameplay.currentLevel;

        print("Create.Level(): levelName " + levelName);

        var pathToLevelFile = O_Menu.pathApplicationData + "/Load/Levels/" + levelName + ".plist";

        // A missing file is not treated as an error: gameType stays 0 and the standard O_Level
        // path below is taken with an empty hash.
        if (File.Exists(pathToLevelFile)) {
            PListSerializer.LoadPlistFromFile(pathToLevelFile, levelHash);
            // These are unboxing casts, so GameType must be stored as an int and
            // tipTipsOnThisLevel as a float. A missing key gives null and the cast throws, as does
            // a number stored under another numeric type.
            gameType = (int)levelHash["GameType"];
            O_Gameplay.tipTipsOnThisLevel = (float)levelHash["tipTipsOnThisLevel"];
            print("Create.Level(): gameType " + gameType);
        }
        else {
            print("Create.Level(): Level file not found! (" + pathToLevelFile + ")");
        }

        O_Gameplay.gameType = gameType;
        // gameType picks the level object. Mini-game numbers do not follow the type values (11→1,
        // 9→2, 4→3, 5→4, 6→5, 7→6, 8→7). SetAchievements uses the same mapping, so a new type has
        // to be added to both switches.
        switch (O_Gameplay.gameType) {
            case 0: // Level.cs
                // The standard level is a prefab whose O_Level component gets the already parsed
                // plist, so that component is not given the file path.
                level = (GameObject)Instantiate(res.level);
                level.gameObject.name = "Level";
                var oLevel = level.GetComponent("O_Level") as O_Level;
                oLevel.levelHashReal = levelHash;
                break;
            case 1: // LevelHO.cs
                // The HO level is an empty object. O_LevelHO is only given the file path, and
                // hintCharge starts at 100; HintHO sets it to 0 when it spawns a hint.
                O_M_Console.hintCharge = 100;
                level = new GameObject();
                level.AddComponent("O_LevelHO");
                var oLevelHO = level.GetComponent("O_LevelHO") as O_LevelHO;
                oLevelHO.pathToLevelFile = pathToLevelFile;
                level.gameObject.name = "LevelHO";
                // stopAnim is 1 only for this type; every other type keeps the 0 set at the top of
                // the method.
                BG.stopAnim = 1;
                break;
            case 11: // MiniGame1.cs    
                // Each mini-game loads its prefab by path from Resources, instantiates it and
                // unloads unused assets before the behaviour is added by name. A missing prefab
                // makes Load return null, and Instantiate then fails.
                levelPrefab = Resources.Load("Menu/miniGame1") as GameObject;
                level = (GameObject)Instantiate(levelPrefab);
                Resources.UnloadUnusedAssets();
                level.AddComponent("O_MiniGame1");
                level.gameObject.name = "MiniGame1";
                break;
            case 9: // MiniGame2.cs    
                levelPrefab = Resources.Load("Menu/miniGame2") as GameObject;
                level = (GameObject)Instantiate(levelPrefab);
                Resources.UnloadUnusedAssets();
                level.AddComponent("O_MiniGame2");
                level.gameObject.name = "MiniGame2";
                break;
            case 4: // MiniGame3.cs
                levelPrefab = Resources.Load("Menu/miniGame3") as GameObject;
                level = (GameObject)Instantiate(levelPrefab);
                Resources.UnloadUnusedAssets();
                level.AddComponent("O_MiniGame3");
                level.gameObject.name = "MiniGame3";
                break;
            case 5: // MiniGame4.cs
                levelPrefab = Resources.Load("Menu/miniGame4") as GameObject;
                level = (GameObject)Instantiate(levelPrefab);
                Resources.UnloadUnusedAssets();
                level.AddComponent("O_MiniGame4");
                level.gameObject.name = "MiniGame4";
                break;
            case 6: // MiniGame5.cs
                levelPrefab = Resources.Load("Menu/miniGame5") as GameObject;
                level = (GameObject)Instantiate(levelPrefab);
                Resources.UnloadUnusedAssets();
                level.AddComponent("O_MiniGame5");
                level.gameObject.name = "MiniGame5";
                break;
            case 7: // MiniGame6.cs
                levelPrefab = Resources.Load("Menu/miniGame6") as GameObject;
                level = (GameObject)Instantiate(levelPrefab);
                Resources.UnloadUnusedAssets();
                level.AddComponent("O_MiniGame6");
                level.gameObject.name = "MiniGame6";
                break;
            case 8: // MiniGame7.cs
                levelPrefab = Resources.Load("Menu/miniGame7") as GameObject;
                level = (GameObject)Instantiate(levelPrefab);
                Resources.UnloadUnusedAssets();
                level.AddComponent("O_MiniGame7");
                level.gameObject.name = "MiniGame7";
                break;
            default:
                // Unknown types still get an empty placeholder object, so the parenting below and
                // O_Gameplay.level get a valid object.
                level = new GameObject();
                level.gameObject.name = "Level-H-Z";
                break;
        }

        // Every branch ends here. The level is parented under O_Menu.gameplay with zero local
        // position and identity rotation and activated with all its children. It is then published
        // in O_Gameplay.level, which the other factories here read as their parent.
        level.transform.parent = O_Menu.gameplay.transform;
        level.transform.localPosition = new Vector3(0, 0, 0);
        level.transform.localRotation = Quaternion.identity;
        level.SetActiveRecursively(true);

        O_Gameplay.level = level;

        // timeCrLevel is Time.time at the end of creation, in seconds since startup, so later code
        // can measure time spent in this level from it.
        O_Gameplay.timeCrLevel = Time.time;
    }

    /// <summary>
    /// Создать снимок экрана и наложить его на страницу
    /// </summary>
    public static void ScreenChange() {
        // The parameterless form is the ordinary page change, tip 1.
        ScreenChange(1);
    }

    /// <summary>
    /// Создать снимок экрана и наложить его на страницу
    /// </summary>
    /// <param name="tip">Тип. 1- смена страницы 2- исчезание страницы</param>
    public static void ScreenChange(int tip) {
        // The capture texture is square and power-of-two: 1024 when the screen is at most 1024
        // pixels wide and 2048 otherwise. The screen area is copied into its lower-left corner.
        var size = Screen.width > 1024 ? 2048 : 1024;

        var tex = new Texture2D(size, size, TextureFormat.RGB24, false);
        var areaToRead = new Rect(0, 0, Screen.width, Screen.height);

        // ReadPixels copies the current render target into the texture at (0, 0). Apply then
        // uploads the change so the page material shows the captured pixels.
        tex.ReadPixels(areaToRead, 0, 0, false);
        tex.Apply();

        // The cached res.mPage prefab is preferred; Resources.Load is only the fallback when it is
        // null.
        var creator = res.mPage != null ? res.mPage : Resources.Load("Prefabs/M_Page") as GameObject;
        var page = (GameObject)Instantiate(creator);
        // The page has no parent, so these local positions are world positions: z 10.8 for tip 2
        // and z 1 for every other tip.
        switch (tip) {
            case 2:
                page.transform.localPosition = new Vector3(0.005f, 0.005f, 10.8f);
                break; // Исчезание страницы
            default:
                page.transform.localPosition = new Vector3(0.005f, 0.005f, 1);
                break; // Обычная страница
        }

        // The page mesh must be an 11 by 11 vertex grid with at least 121 UVs, stored row by row.
        // Otherwise the index writes below go out of range.
        var plane = page.transform.Find("M_Page/Page").gameObject;
        var skinnedMeshRenderer = plane.GetComponent<SkinnedMeshRenderer>();
        var meshUv = skinnedMeshRenderer.sharedMesh.uv;

        // Each step is a tenth of the captured area, as a fraction of the texture. Example: a
        // 960×640 screen gives size 1024, widthCadr = 960/10/1024 = 0.09375 and heightCadr =
        // 0.0625. Vertex 120 (row 10, column 10) then gets UV (0.9375, 0.625), the top-right
        // corner of the captured area.
        float heightCadr = Screen.height / 10f / size;
        float widthCadr = Screen.width / 10f / size;

        for (var nFor = 0; nFor < 11; nFor++) {
            var yF = heightCadr * nFor;
            for (var nFor2 = 0; nFor2 < 11; nFor2++) {
                // Index is row*11 + column; for example, row 2, column 3 is vertex 25.
                var nCadr = nFor * 11 + nFor2;
                var xF = widthCadr * nFor2;
                meshUv[nCadr] = new Vector2(xF, yF);
            }
        }

        // The UVs are written back to sharedMesh, so every object that uses that mesh sees the new
        // mapping.
        skinnedMeshRenderer.sharedMesh.uv = meshUv;

        plane.renderer.material.mainTexture = tex;
        page.gameObject.name = "M_Page_z";

        var oMPage = page.GetComponent("O_M_Page") as O_M_Page;
        // O_M_Page must already be on the prefab, because GetComponent does not add it. It
        // receives the same tip that chose the z position above.
        oMPage.tip = tip;
    }

    /// <summary>
    /// Переименовать контейнер объекта на'z_" + name
    /// </summary>
    /// <param name="obj">объект</param>
    public static void NamedDown(GameObject obj) {
        // Applying this twice gives "z_z_" + name.
        obj.gameObject.name = "z_" + obj.gameObject.name;
    }

    /// <summary>
    /// Создать исчезающую сцену
    /// </summary>
    public static void DisappearingBG(GameObject back, int tip) {
        // удалить старый скрипт
        Destroy(back.GetComponent("BGa"));
        // Destroy only takes effect at the end of the frame, so BGa still exists for the rest of
        // this call. The object is renamed and moved to z -180 before O_DisappearingBG is added
        // with the given tip.
        back.name = "backOLD";

        back.transform.localPosition = new Vector3(0, 0, -180);
        back.AddComponent("O_DisappearingBG");
        var oDB = back.GetComponent("O_DisappearingBG") as O_DisappearingBG;
        oDB.tip = tip;
    }

    /// <summary>
    /// Создать блеск для бенуса
    /// </summary>
    public static void Flash(float x, float y, float z, int tip, GameObject parent) {
        // The flash is parented to the given object at local (x, y, z) and starts at zero scale,
        // so any later size comes from O_Flash. The "particle" tag lets tag lookups find it.
        var tFlash = (GameObject)Instantiate(res.plane);
        tFlash.renderer.sharedMaterial = mat.flash;
        tFlash.transform.parent = parent.transform;
        tFlash.transform.localPosition = new Vector3(x, y, z);
        tFlash.transform.localScale = new Vector3(0f, 0f, 0f);
        tFlash.AddComponent("O_Flash");
        tFlash.tag = "particle";
        tFlash.gameObject.name = "flash";
    }

    /// <summary>
    /// Создать цветок
    /// </summary>
    public static void Flower(GameObject creator) {
        // Placed 10 units further along z than the creator in O_Gameplay.level space. The
        // creator's local coordinates are reused, so the two line up only when the creator has the
        // same parent.
        var level = Instantiate(res.plane) as GameObject;
        level.transform.parent = O_Gameplay.level.transform;

        var x = creator.transform.localPosition.x;
        var y = creator.transform.localPosition.y;
        var z = creator.transform.localPosition.z;

        level.transform.localPosition = new Vector3(x, y, z + 10);

        // Random.Range with two ints returns an int from 0 to 359, so the spin is always a whole
        // number of degrees.
        float sizeRol = UnityEngine.Random.Range(0, 360);
        level.transform.localEulerAngles = new Vector3(0f, 0, sizeRol);
        float scale = 0.9f;
        level.transform.localScale = new Vector3(scale, scale, scale);
        level.gameObject.name = "HO_Flower";
    }

    /// <summary>
    /// Создать объект бабочка HELP на сборе первого элемента цветка 
    /// </summary>
    public static void Butterfly_Hint(GameObject creator) {
        // Same pattern as Flower with a 2-unit z offset and no random spin; HintHO calls it when
        // it finds an "HO1" child.
        var level = Instantiate(res.butterflyHint) as GameObject;
        level.transform.parent = O_Gameplay.level.transform;

        var x = creator.transform.localPosition.x;
        var y = creator.transform.localPosition.y;
        var z = creator.transform.localPosition.z;

        level.transform.localPosition = new Vector3(x, y, z + 2);
        level.gameObject.name = "_Butterfly_Hint";
    }

    /// <summary>
    /// Получить помощь для сбора цветка.
    /// </summary>
    public static void HintHO() {
        // создать бабочку, если на уровне есть цветок
        string tName;
        GameObject tObj, creator = null;
        // Only direct children are scanned, and the first one whose name starts with "HO1" is
        // used. Substring(0, 3) throws for any child name shorter than three characters.
        foreach (Transform child in O_Gameplay.level.transform) {
            tObj = child.gameObject;
            tName = tObj.name;
            tName = tName.Substring(0, 3);
            if (tName == "HO1") {
                creator = tObj;
                break;
            }
        }

        // When no matching child exists nothing is created and hintCharge keeps its value.
        if (creator != null) {
            O_M_Console.hintCharge = 0;
            Butterfly_Hint(creator);
        }
    }

    /// <summary>
    /// Создать бабочку
    /// </summary>
    public static void Butterfly_Artifact(GameObject creator) {
        var level = Instantiate(res.butterflyArtifact) as GameObject;
        // Unlike Butterfly_Hint, this parents to O_Level.level rather than O_Gameplay.level. The
        // creator's local coordinates are read as if in that space.
        level.transform.parent = O_Level.level.transform;

        var x = creator.transform.localPosition.x;
        var y = creator.transform.localPosition.y;
        var z = creator.transform.localPosition.z;

        level.transform.localPosition = new Vector3(x, y, z + 2);
        level.gameObject.name = "_Butterfly_Artifact";
    }

    /// <summary>
    /// Создать подсказку Не передвигайте бабочку 
    /// </summary>
    public static void NoMoved() {
        var level = (GameObject)Instantiate(res.mNoMoved);
        level.transform.parent = O_Level.level.transform;
        // The position is fixed rather than taken from an object, so where the hint appears
        // depends only on the O_Level.level transform.
        level.transform.localPosition = new Vector3(-9.8f, -6.8f, 10);
        level.gameObject.name = "_NoMoved";
    }

    /// <summary>
    /// Создать клевер
    /// </summary>
    public static GameObject Clover(float x, float y, int tip, Material mat) {
        // The same material goes to the renderer and to O_Clever.mat. isClever4 is true only for
        // tip 4. The object is returned so the caller can keep a reference to it.
        var level = Instantiate(res.plane) as GameObject;
        level.transform.parent = O_Gameplay.level.transform;
        level.transform.localPosition = new Vector3(x, y, 0);

        level.renderer.material = mat;

        level.AddComponent("O_Clever");
        var oClever = level.GetComponent("O_Clever") as O_Clever;
        oClever.mat = mat;
        oClever.isClever4 = tip == 4;
        return level;
    }

    /// <summary>
    ///  Короткое сообщение
    /// </summary>
    /// <param name="tip">Тип.</param>
    public static void ShortMessage(int tip, float x, float y, float xT, float yT) {
        // tip must be 1 to 6. Any other value leaves creator null, and Instantiate then fails.
        GameObject child = null, message = null, creator = null;
        var tachivment = 0;

        switch (tip) {
            case 1:
                creator = res.sm_ReadyGo;
                break;
            case 2:
                creator = res.sm_ArtifactFound;
                break;
            case 3:
                creator = res.sm_Perfect;
                break;
            case 4:
                creator = res.sm_FlyTime;
                break;
            case 5: // Ачивка. Заработка вся позолота
                // Tips 5 and 6 also record an achievement for the current gameType through
                // SetAchievements before the message is created.
                SetAchievements(1);
                creator = res.sm_AllCoinsFound;
                tachivment = 15;
                break;
            case 6: // Ачивка. Точность
                SetAchievements(2);
                creator = res.sm_AccuracyAmateur;
                tachivment = 16;
                break;
        }

        // The message sits at z 10 in O_Gameplay.level space. O_ShortMessage, which must already
        // be on the prefab, gets the start point (x, y) and the target (xT, yT).
        message = (GameObject)Instantiate(creator);
        message.transform.parent = O_Gameplay.level.transform;
        message.transform.localPosition = new Vector3(x, y, 10);
        message.gameObject.name = "_shortMessage";

        var oSM = message.GetComponent("O_ShortMessage") as O_ShortMessage;
        oSM.tip = tip;
        oSM.x = x;
        oSM.y = y;
        oSM.xTarget = xT;
        oSM.yTarget = yT;
    }

    /// <summary>
    /// Marks a mini-game achievement: tip 1 writes 1 into Player.wealthCollectorV and tip 2 into
    /// Player.accuracyAmateurV, at the mini-game's number. Example: gameType 4 is mini-game 3, so
    /// tip 2 sets accuracyAmateurV[3] = 1. Types 0 and 1, any unlisted type and any other tip
    /// change nothing. Both arrays need at least eight entries, since index 7 is written.
    /// </summary>
    static public void SetAchievements (int tip) {
        switch (O_Gameplay.gameType) {
            case 0:
                // Achievements (Артефакты)
                // есть записи в игровом цикле Achievements

                // Achievements (Богачи) ==> O_Level.cs
                // есть записи в Achievements

                // Achievements (На Скорости)
                // Запись ачивки в функции Flower
                break;
            case 1: // Хэпи?
                    // если был покинут уровень
                break;
            case 11: // mini 1
                switch (tip) {
                    case 1:
                        Player.wealthCollectorV[1] = 1;
                        break;
                    case 2:
                        Player.accuracyAmateurV[1] = 1;
                        break;
                }
                break;
            case 9: // mini 2
                switch (tip) {
                    case 1:
                        Player.wealthCollectorV[2] = 1;
                        break;
                    case 2:
                        Player.accuracyAmateurV[2] = 1;
                        break;
                }
                break;
            case 4: // mini 3
                switch (tip) {
                    case 1:
                        Player.wealthCollectorV[3] = 1;
                        break;
                    case 2:
                        Player.accuracyAmateurV[3] = 1;
                        break;
                }
                break;
            case 5: // mini 4
                switch (tip) {
                    case 1:
                        Player.wealthCollectorV[4] = 1;
                        break;
                    case 2:
                        Player.accuracyAmateurV[4] = 1;
                        break;
                }
                break;
            case 6: // mini 5
                switch (tip) {
                    case 1:
                        Player.wealthCollectorV[5] = 1;
                        break;
                    case 2:
                        Player.accuracyAmateurV[5] = 1;
                        break;
                }
                break;
            case 7: // mini 6
                switch (tip) {
                    case 1:
                        Player.wealthCollectorV[6] = 1;
                        break;
                    case 2:
                        Player.accuracyAmateurV[6] = 1;
                        break;
                }
                break;
            case 8: // mini 7
                switch (tip) {
                    case 1:
                        Player.wealthCollectorV[7] = 1;
                        break;
                    case 2:
                        Player.accuracyAmateurV[7] = 1;
                        break;
                }
                break;
        }
    }
    /// <summary>
    /// Создать плоскость из оригинального объекта
    /// </summary>
    /// <returns>The plane u.</returns>
    /// <param name="width">Width.</param>
    /// <param name="height">Height.</param>
    /// <param name="cadr">Cadr.</param>
    public static GameObject PlaneU(int width, int height, int cadr) {
        // Builds a width × height quad centred on the origin in the XY plane, with offSet holding
        // half the size. With width 2 and height 4, the vertices in x-then-y order are (-1,-2),
        // (1,-2), (-1,2), (1,2), with UVs (0,0), (1,0), (0,1), (1,1).
        var gameObject = new GameObject("Plane");
        var offSet = new Vector3(width * 0.5f, -height * 0.5f, 0);

        var mesh_filter = (MeshFilter)gameObject.AddComponent(typeof(MeshFilter));
        gameObject.AddComponent(typeof(MeshRenderer));
        var mesh = new Mesh();
        mesh.name = gameObject.name;
        var i = 0;
        int ua, ub, uc, ud;
        var vertices = new Vector3[4];
        var uv = new Vector2[4];
        for (var y = 0; y < 2; y++) {
            for (var x = 0; x < 2; x++) {
                vertices[i] = new Vector3((x * width) - offSet.x, (y * height) + offSet.y, 0);
                var u = 1.0f * x;
                var v = 1.0f * y;
                uv[i] = new Vector2(u, v);
                i++;
            }
        }

        var triangles = new int[6];
        i = 0;
        // Both loops run once and produce triangles 0,2,1 and 2,3,1: the two halves of the quad,
        // sharing the edge between vertices 2 and 1.
        for (var x = 0; x < 1; x++) {
            for (var y = 0; y < 1; y++) {
                triangles[i] = (x * 2) + y;
                triangles[i + 1] = ((x + 1) * 2) + y;
                triangles[i + 2] = (x * 2) + y + 1;

                triangles[i + 3] = ((x + 1) * 2) + y;
                triangles[i + 4] = ((x + 1) * 2) + y + 1;
                triangles[i + 5] = (x * 2) + y + 1;
                i += 6;
            }
        }

        // Vertices are assigned before triangles because Unity checks triangle indices against the
        // current vertex count. Normals and bounds are recalculated from the finished data.
        mesh.vertices = vertices;
        mesh.uv = uv;
        mesh.triangles = triangles;
        mesh.RecalculateNormals();
        mesh.RecalculateBounds();
        mesh_filter.sharedMesh = mesh;
        // The quad gets the shared blocks material. Utilites.SetTextureCadrM is then called with
        // cadr and this new mesh.
        gameObject.renderer.sharedMaterial = mat.blocks;

        Utilites.SetTextureCadrM(gameObject, cadr, mesh);

        return gameObject;
    }

    #region Подсказки
    /// <summary>
    /// Создать окошко подсказки для модуля Achivments
    /// </summary>
    public static void TipsTrophyWay(int tip) {
        // Unlike TipsCreate, this window has no parent, so its position is in world space.
        // maxScale is a plain 1 because there is no level scale to cancel.
        var tips = Instantiate(res.mTips) as GameObject;
        tips.gameObject.name = "_Tips";
        tips.transform.localPosition = new Vector3(0, 0, 4);
        tips.transform.localScale = new Vector3(0, 0, 0);
        var oTI = tips.GetComponent("O_M_Tips") as O_M_Tips;
        oTI.tip = tip;
        oTI.maxScale = 1.0f;
    }

    /// <summary>
    /// Создание подсказки с необходимостью
    /// </summary>
    /// <param name="tip">Tip.</param>
    public static void Tips(int tip, bool necessary) {
        // tip 0 means no tip. necessary forces the window even when O_Menu.showTips is false.
        if (tip != 0) {
            if (O_Menu.showTips || necessary) {
                TipsCreate(tip);
            }
        }
    }

    /// <summary>
    /// Создать окошко подсказки tip- id подсказки
    /// </summary>
    /// <param name="tip">Tip.</param>
    public static void Tips(int tip) {
        // Behaves like Tips(tip, false).
        if (tip != 0) {
            if (O_Menu.showTips) {
                TipsCreate(tip);
            }
        }
    }

    /// <summary>
    /// Создать блок окошка подсказки.
    /// </summary>
    /// <param name="tip">Tip.</param>
    public static void TipsCreate(int tip) {
        // tipsHave is set here and reset to false by Level(), so it tells whether the current
        // level has spawned a tip.
        O_Menu.tipsHave = true;
        var tips = Instantiate(res.mTips) as GameObject;
        tips.gameObject.name = "_Tips_Tip=" + tip;
        tips.transform.parent = O_Gameplay.level.transform;

        // The tip is placed at minus twice the level's world x and y. Example: a level at world
        // (1.5, -0.5) gives local (-3, 1, 10).
        float x = O_Gameplay.level.transform.position.x;
        float y = O_Gameplay.level.transform.position.y;
        float max = O_Gameplay.level.transform.localScale.x;

        var lX = -x * 2;
        var lY = -y * 2;

        tips.transform.localPosition = new Vector3(lX, lY, 10);
        tips.transform.localScale = new Vector3(0, 0, 0);

        var oTI = tips.GetComponent("O_M_Tips") as O_M_Tips;
        oTI.tip = tip;
        // maxScale is the inverse of the level's x scale, so a window at maxScale has world scale
        // 1. For example, level scale 0.5 gives maxScale 2, and a level scale of 0 gives infinity.
        // The window starts at zero scale.
        oTI.maxScale = 1.0f / max;
        oTI.globalX = lX;
        oTI.globalY = lY;
    }

    #endregion

    /// <summary>
    /// Создать бабочку на передачу
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="rolz"></param>
    public static void flyButterfly(float x, float y, float rolz, GameObject but) {
        // The butterfly is parented to O_Gameplay.level at (x, y, 0) and turned rolz + 180 degrees
        // about z.
        var ins = (GameObject)Instantiate(res.butterfly);
        ins.gameObject.name = "butterfly";
        ins.transform.parent = O_Gameplay.level.transform;
        ins.transform.localPosition = new Vector3(x, y, 0);
        ins.transform.localEulerAngles = new Vector3(0, 0, rolz + 180f);

        // A copy of but is hung on the butterfly's Sphere01 node, 5 units out on z, turned -90
        // degrees and at unit scale, so it moves with that node. The butterfly prefab must contain
        // a child named Sphere01, or Find returns null.
        var tTarget = Instantiate(but) as GameObject;
        tTarget.gameObject.name = "flytarget";
        var headNode = ins.transform.Find("Sphere01").gameObject;
        tTarget.transform.parent = headNode.transform;

        tTarget.transform.localPosition = new Vector3(0, 0, 5);
        tTarget.transform.localEulerAngles = new Vector3(0, 0, -90);
        tTarget.transform.localScale = Vector3.one;

        ins.AddComponent("O_FlyButterfly");
    }

    /// <summary>
    /// Создать лёд для артефакта
    /// </summary>
    /// <param name="ix"></param>
    /// <param name="iy"></param>
    public static void ArtifactIce(int ix, int iy) {
        var level = (GameObject)(Instantiate(res.plane));
        level.gameObject.name = "artifactIce";
        level.transform.parent = O_Gameplay.level.transform;
        // Grid cell to local coordinates with an extra half-cell shift: ix 2, iy 2 gives (-1.5,
        // -1.5, 2), while Piece puts the same cell at (-1, -1).
        level.transform.localPosition = new Vector3(-(ix - 1) - 0.5f, -(iy - 1) - 0.5f, 2);
        level.AddComponent("O_ArtifactIce");
    }

    /// <summary>
    /// Создать кубик уровня
    /// </summary>
    /// <param name="tip"></param>
    /// <param name="ix"></param>
    /// <param name="iy"></param>
    public static void Piece(int ix, int iy, int tip) {
        // The prefab comes from O_Gameplay.stockFieldPlane at the index that O_Level.SetTipPieces
        // returns for tip.
        var level = (GameObject)(Instantiate(O_Gameplay.stockFieldPlane[O_Level.SetTipPieces(tip)]));
        level.gameObject.name = "piece";
        level.transform.parent = O_Level.level.transform;

        // Cell (ix, iy) maps to (-(ix-1), -(iy-1)), so cell (1,1) is the origin and cell (4,3) is
        // (-3,-2). The piece starts at z -999 and zero scale with levelBehaviour 0, and timeCr
        // records Time.time.
        level.transform.localPosition = new Vector3(-(ix - 1), -(iy - 1), -999f);
        level.transform.localScale = new Vector3(0f, 0f, 0f);

        level.AddComponent("O_Piece");
        var oP = level.GetComponent("O_Piece") as O_Piece;

        oP.tip = tip;
        oP.ix = ix;
        oP.iy = iy;
        oP.timeCr = Time.time;
        oP.levelBehaviour = 0;

        // The logical grid is updated last, so O_Level.fieldDim2 holds tip for this cell. The
        // array must cover both ix and iy.
        O_Level.fieldDim2[ix, iy] = tip;
    }

    /// <summary>
    /// Создать лёд
    /// </summary>
    public static void FieldIce(int tip, int ix, int iy) {
        // Stock index 254 is also used by ParticlePieceSplinter for gtip 3. The ice sits at z 0.2
        // and is tagged fieldObject so tag lookups can find it.
        var level = (GameObject)(Instantiate(O_Gameplay.stockFieldPlane[254]));
        level.transform.parent = O_Level.level.transform;
        level.gameObject.name = "ice";

        level.transform.localScale = new Vector3(1, 1, 1);
        level.transform.localPosition = new Vector3(-(ix - 1), -(iy - 1), 0.2f);
        level.tag = "fieldObject";
        level.AddComponent("O_FieldIce");
        var oP = level.GetComponent("O_FieldIce") as O_FieldIce;
        oP.tip = tip;
        oP.ix = ix;
        oP.iy = iy;
    }

    /// <summary>
    /// Создать горящую свечу
    /// </summary>
    public static void BurningingPiece(int ix, int iy) {
        // The template is the piece child under O_Menu.M_Console, not a res prefab. The copy gets
        // the fire1 material and Utilites.EntityColor with all four values at 1 before
        // O_BurningingPiece is told its cell.
        var piecePrefab = O_Menu.M_Console.transform.Find("M_Console/piece").gameObject;
        var level = (GameObject)Instantiate(piecePrefab);
        level.transform.parent = O_Level.level.transform;
        level.gameObject.name = "burningingPiece";

        level.renderer.sharedMaterial = mat.fire1;
        Utilites.EntityColor(level, 1, 1, 1, 1);

        level.transform.localScale = new Vector3(1, 1, 1);
        level.transform.localPosition = new Vector3(-(ix - 1), -(iy - 1), 0.4f);
        level.AddComponent("O_BurningingPiece");
        var oP = level.GetComponent("O_BurningingPiece") as O_BurningingPiece;
        oP.ix = ix;
        oP.iy = iy;
    }

    /// <summary>
    /// Бонусы Кинжал с траекторией
    /// </summary>
    public static void BonusDaggerTrail(int ix, int iy) {
        // The cell is shifted before placement. Example: ix 3 and iy 2 become 8 and -3, giving
        // local (-7, 4, 0.4).
        ix = ix + 5;
        iy = iy - 5;

        var piecePrefab = O_Menu.M_Console.transform.Find("M_Console/piece").gameObject;
        var level = (GameObject)Instantiate(piecePrefab);
        level.transform.parent = O_Level.level.transform;
        level.gameObject.name = "daggerTrail";

        // An empty child named "child" is added under the bonus before the material and texture
        // calls.
        var child = new GameObject();
        child.gameObject.name = "child";
        child.transform.parent = level.transform;

        level.renderer.sharedMaterial = mat.mirrors;
        Utilites.SetTextureCadr(level, 30);
        Utilites.EntityColor(level, 1, 1, 1, 1);

        level.transform.localScale = new Vector3(1, 1, 1);
        level.transform.localPosition = new Vector3(-(ix - 1), -(iy - 1), 0.4f);
        level.AddComponent("O_Bonus");
        var oB = level.GetComponent("O_Bonus") as O_Bonus;
        // tip 150 and levelBehaviour 81 are passed to O_Bonus; BonusWind uses the same
        // levelBehaviour.
        oB.tip = 150;
        oB.levelBehaviour = 81;
    }

    /// <summary>
    /// Создать Бонус WIND направление
    /// </summary>
    public static void BonusWind(int ix, int iy, string direction) {
        var level = (GameObject)Instantiate(res.plane);
        level.transform.parent = O_Level.level.transform;
        level.active = true;

        // tip defaults to 103 with no texture call. "Left" gives tip 121 with SetTextureCadr 255,
        // and "Right" gives tip 122 with 256. The string match is exact and case-sensitive.
        var tip = 103;
        level.renderer.sharedMaterial = mat.blocks;
        switch (direction) {
            case "Left":
                Utilites.SetTextureCadr(level, 255);
                tip = 121;
                break;
            case "Right":
                Utilites.SetTextureCadr(level, 256);
                tip = 122;
                break;
        }
        level.transform.localScale = new Vector3(1, 1, 1);
        level.transform.localPosition = new Vector3(-(ix - 1), -(iy - 1), 0.4f);

        level.AddComponent("O_Bonus");
        var oB = level.GetComponent("O_Bonus") as O_Bonus;
        oB.tip = tip;
        oB.levelBehaviour = 81;
        level.gameObject.name = "_wind";
    }

    /// <summary>
    /// Создать бонус на курсоре
    /// </summary>
    /// <param name="tip">Tip.</param>
    public static void CursorMagicDevices(int tip) {
        GameObject tBonus = null;

        // tip 1–4 pick bMagic1–4, 11–14 pick bSpell1–4, and 5 picks the coin. Any other value
        // leaves tBonus null, and Instantiate then fails.
        switch (tip) {
            case 1:
                tBonus = O_M_Console.bMagic1;
                break;
            case 2:
                tBonus = O_M_Console.bMagic2;
                break;
            case 3:
                tBonus = O_M_Console.bMagic3;
                break;
            case 4:
                tBonus = O_M_Console.bMagic4;
                break;
            case 11:
                tBonus = O_M_Console.bSpell1;
                break;
            case 12:
                tBonus = O_M_Console.bSpell2;
                break;
            case 13:
                tBonus = O_M_Console.bSpell3;
                break;
            case 14:
                tBonus = O_M_Console.bSpell4;
                break;
            case 5: // Монетка
                tBonus = O_M_Console.bCoin;
                break;
        }

        var ins = (GameObject)Instantiate(tBonus);
        // The copy loses its BoxCollider at the end of the frame. Its local scale is the inverse
        // of the level's x scale, so its world scale is 1; for example, level scale 0.8 gives
        // 1.25.
        Destroy(ins.GetComponent("BoxCollider"));
        ins.transform.parent = O_Gameplay.level.transform;
        var gameScale = 1f / O_Gameplay.level.transform.localScale.x;
        ins.transform.localScale = new Vector3(gameScale, gameScale, gameScale);
        ins.AddComponent("O_CursorMagicDevices");
        var oS = ins.GetComponent("O_CursorMagicDevices") as O_CursorMagicDevices;
        oS.tip = tip;
        ins.gameObject.name = "curMagicDevice";
    }

    /// <summary>
    /// Создать облако частиц в небе.
    /// </summary>
    public static void ParticleSky(float x, float y, float z, int tip) {
        // The prefab comes from mat.particleSky at index tip and is placed under O_Menu.menu
        // rather than under the level.
        var level = (GameObject)Instantiate(mat.particleSky[tip]);
        var lParent = level.transform;
        lParent.parent = O_Menu.menu.transform;
        lParent.localPosition = new Vector3(x, y, z);
        level.AddComponent("O_ParticleSky");
    }

    /// <summary>
    ///  Инстанцировать петарду.
    /// </summary>
    /// <param name="tip">Тип.</param>
    public static void PetardTrail(GameObject creator, int tip) {
        // The trail becomes a child of creator, so it follows the creator's transform.
        var ins = (GameObject)Instantiate(res.petardTrail);
        ins.transform.parent = creator.transform;

        var x = 0f;
        switch (tip) {
            case 1:
                x = -0.5f;
                break;
            case 0:
                x = 0.5f;
                break;
        }

        x = -0.5f;
        ins.transform.localPosition = new Vector3(x, 0, 0);
    }

    /// <summary>
    /// Attaches a wind trail as a child of creator so it moves with it. tip 1 puts it at local x
    /// -0.5, tip 0 at +0.5, and any other tip leaves it at the centre.
    /// </summary>
    public static void WindTrail(GameObject creator, int tip) {
        var ins = (GameObject)Instantiate(res.windTrail);
        ins.transform.parent = creator.transform;

        var x = 0f;
        switch (tip) {
            case 1:
                x = -0.5f;
                break;
            case 0:
                x = 0.5f;
                break;
        }

        ins.transform.localPosition = new Vector3(x, 0, 0);
    }

    /// <summary>
    /// Uses the same offsets as WindTrail for the sparkle prefab; the name "Sparkle" lets it be
    /// found by name under the creator.
    /// </summary>
    public static void SparkleTrail(GameObject creator, int tip) {
        var ins = (GameObject)Instantiate(res.sparkle);
        ins.transform.parent = creator.transform;

        var x = 0f;
        switch (tip) {
            case 1:
                x = -0.5f;
                break;
            case 0:
                x = 0.5f;
                break;
        }

        ins.transform.localPosition = new Vector3(x, 0, 0);
        ins.gameObject.name = "Sparkle";
    }

    /// <summary>
    /// Only the creator's x is used. The lighting sits at y -4, z 2 in O_Level.level space, with
    /// O_Particles set to tip 6.
    /// </summary>
    public static void Lighting(GameObject creator, int tip) {
        var ins = (GameObject)Instantiate(res.lighting);
        ins.transform.parent = O_Level.level.transform;
        var x = creator.transform.localPosition.x;
        ins.transform.localPosition = new Vector3(x, -4f, 2);
        ins.AddComponent("O_Particles");
        ins.gameObject.name = "lighting";

        var oP = ins.GetComponent("O_Particles") as O_Particles;
        oP.tip = 6;
    }

    /// <summary>
    /// Создание плоского объекта 
    /// </summary>
    public static GameObject PlaneSimple() {
        // Unit quad like PlaneU but with width -1, so offSet is (-0.5, -0.5) and the vertices are
        // (0.5,-0.5), (-0.5,-0.5), (0.5,0.5), (-0.5,0.5). The x axis is mirrored, so u = 0 lies at
        // x +0.5, and the triangles wind the opposite way to PlaneU. No material is set here.
        var width = -1;
        var height = 1;
        var gameObject = new GameObject("Plane");

        var offSet = new Vector3(width * 0.5f, -height * 0.5f, 0);

        var mesh_filter = (MeshFilter)gameObject.AddComponent(typeof(MeshFilter));
        gameObject.AddComponent(typeof(MeshRenderer));
        var mesh = new Mesh();
        mesh.name = gameObject.name;
        var i = 0;
        int ua, ub, uc, ud;
        var vertices = new Vector3[4];
        var uv = new Vector2[4];
        for (var y = 0; y < 2; y++) {
            for (var x = 0; x < 2; x++) {
                vertices[i] = new Vector3((x * width) - offSet.x, (y * height) + offSet.y, 0);
                var u = 1.0f * x;
                var v = 1.0f * y;
                uv[i] = new Vector2(u, v);
                i++;
            }
        }

        var triangles = new int[6];
        i = 0;
        for (var x = 0; x < 1; x++) {
            for (var y = 0; y < 1; y++) {
                triangles[i] = (x * 2) + y;
                triangles[i + 1] = ((x + 1) * 2) + y;
                triangles[i + 2] = (x * 2) + y + 1;

                triangles[i + 3] = ((x + 1) * 2) + y;
                triangles[i + 4] = ((x + 1) * 2) + y + 1;
                triangles[i + 5] = (x * 2) + y + 1;
                i += 6;
            }
        }

        mesh.vertices = vertices;
        mesh.uv = uv;
        mesh.triangles = triangles;
        mesh.RecalculateNormals();
        mesh.RecalculateBounds();
        mesh_filter.sharedMesh = mesh;

        return gameObject;
    }

    /// <summary>
    /// Материал должен иметь вид плоскости Create.PlaneSimple
    /// </summary>
    /// <returns>The help.</returns>
    /// <param name="mat">Mat.</param>
    /// <param name="cadr">Cadr.</param>
    public static GameObject PlaneHelp(Material mat, int cadr) {
        // Built on PlaneSimple, so the mirrored UV layout described there applies. SetTextureCadr
        // is called with cadr and false.
        var helpPlane = PlaneSimple();
        helpPlane.renderer.material = mat;
        Utilites.SetTextureCadr(helpPlane, cadr, false);

        return helpPlane;
    }

    /// <summary>
    /// Создать блик для передачи очков сцабберу
    /// </summary>
    /// <param name="creator"></param>
    /// <param name="tip"></param>
    public static void FlyScore(GameObject creator, int tip) {
        GameObject level = null;

        switch (tip) {
            case 1: // 200 очков
                level = (GameObject)Instantiate(O_Gameplay.stockFieldPlane[93]);
                break;
            case 2: // 1000 очков
                level = (GameObject)Instantiate(O_Gameplay.stockFieldPlane[94]);
                break;
            case 3: // монеты
                level = (GameObject)Instantiate(O_Gameplay.stockFieldPlane[95]);
                break;
            default: // сверкание
                level = (GameObject)Instantiate(O_Gameplay.stockFieldPlane[96]);
                break;
        }
        // Placed under O_Level.levelTransform at the creator's local position, so the two coincide
        // only when the creator is in that same parent space.
        level.transform.parent = O_Level.levelTransform;

        level.transform.localPosition = creator.transform.localPosition;
        level.AddComponent("O_ParticleFlyScore");
    }

    /// <summary>
    /// Полёт маны
    /// </summary>
    /// <param name="creator"></param>
    /// <param name="tip"></param>
    public static void FlyMana(GameObject creator, int tip) {
        // Mana sparks (Sparks tip 6) are spawned at the creator before the flying mana object.
        Sparks(creator, 6);

        GameObject level = null;

        // tip must be 10–14; other values leave level null and the next line throws. The copy gets
        // no parent, so the creator's local coordinates become its world position.
        switch (tip) {
            case 10: // бирюзовая мана
                level = (GameObject)Instantiate(O_Gameplay.stockFieldPlane[140]);
                break;
            case 11: // жёлтая мана
                level = (GameObject)Instantiate(O_Gameplay.stockFieldPlane[141]);
                break;
            case 12: // красная мана
                level = (GameObject)Instantiate(O_Gameplay.stockFieldPlane[142]);
                break;
            case 13: // синяя мана
                level = (GameObject)Instantiate(O_Gameplay.stockFieldPlane[143]);
                break;
            case 14: // фиолетова мана
                level = (GameObject)Instantiate(O_Gameplay.stockFieldPlane[144]);
                break;
        }
        level.transform.localPosition = creator.transform.localPosition;
        level.AddComponent("O_Particles");
        var oP = level.GetComponent("O_Particles") as O_Particles;
        oP.tip = 1;
    }

    /// <summary>
    /// Блик с объектом
    /// </summary>
    /// <param name="creator"></param>
    /// <param name="tip"></param>
    public static void PieceFly(GameObject creator, int tip) {
        var level = new GameObject();

        // The piece is a child of an empty holder at the holder's origin, so moving the holder
        // moves the piece.
        var child = (GameObject)Instantiate(O_Gameplay.stockFieldPlane[O_Level.SetTipPieces(tip)]);
        child.transform.parent = level.transform;
        child.transform.localPosition = new Vector3(0f, 0f, 0f);
        child.gameObject.name = "child";

        GameObject creatorTarget = null;
        // Target button per candle: tip 2 → bMagic3, 3 → bMagic1, 4 → bMagic2. Any other tip
        // leaves creatorTarget null, and reading its transform throws.
        switch (tip) {
            case 2: // Синяя свеча при подборе синей маны
                creatorTarget = O_M_Console.bMagic3;
                break;
            case 3: // Желтая свеча при подборе желтой маны
                creatorTarget = O_M_Console.bMagic1;
                break;
            case 4: // Красная свеча при подборе красной маны
                creatorTarget = O_M_Console.bMagic2;
                break;
        }

        var tX = creatorTarget.transform.localPosition.x;
        var tY = creatorTarget.transform.localPosition.y;
        level.transform.parent = O_Level.level.transform;
        level.transform.localScale = new Vector3(1, 1, 1);

        level.transform.localPosition = creator.transform.localPosition;
        level.AddComponent("O_PieceFly");
        // O_PieceFly receives the tip, the target's local y and the target's transform. The holder
        // sits at the creator's local position under O_Level.level at unit scale.
        var oP = level.GetComponent("O_PieceFly") as O_PieceFly;
        oP.tip = tip;
        oP.targetY = tY;
        oP.targetTr = creatorTarget.transform;
        level.gameObject.name = "_pieceFly";
    }

    /// <summary>
    /// Ударно-оскольочный взрыв
    /// </summary>
    /// <param name="creator"></param>
    /// <param name="gtip"></param>
    /// <param name="tip"></param>
    public static void ParticlePieceSplinter(GameObject creator, int gtip, int tip) {
        GameObject level = null;

        float scale = 1, z = 3;
        // gtip picks the source object and the scale and z passed to O_PieceSplinter. A gtip
        // outside 1–4 leaves level null, and the parenting below throws.
        switch (gtip) {
            case 1: // Обычное взрыв деталей
                level = (GameObject)Instantiate(O_Gameplay.stockFieldPlane[O_Level.SetTipPieces(tip)]);
                scale = 0.93f;
                z = 5;
                break;
            case 2: // Взрыв блочков
                level = (GameObject)Instantiate(O_Gameplay.stockFieldPlane[(int)O_Level.SetTipBlocks(tip).x]);
                scale = 1;
                z = 4;
                break;
            case 3: // Разбивание льда
                level = (GameObject)Instantiate(O_Gameplay.stockFieldPlane[254]);
                scale = 1;
                z = 6;
                break;
            case 4: // Разбивание Маны
                // The int overload of Random.Range excludes its upper bound, so the index is 42 to
                // 46.
                int tipM = UnityEngine.Random.Range(42, 47);
                level = (GameObject)Instantiate(O_Gameplay.stockFieldPlane[tipM]);
                scale = 1;
                z = 6;
                break;
        }

        level.transform.parent = O_Level.level.transform;
        level.transform.localPosition = creator.transform.localPosition;
        level.AddComponent("O_PieceSplinter");
        var oPS = level.GetComponent("O_PieceSplinter") as O_PieceSplinter;
        oPS.z = z;
        oPS.scale = scale;
    }

    /// <summary>
    /// Брать объект на передачу, делать дубликат и исчезать постепенно
    /// </summary>
    /// <param name="creator"></param>
    /// <param name="scriptName"></param>
    public static void HideOb(GameObject creator, string scriptName) {
        var level = (GameObject)Instantiate(creator);
        // The clone loses the component named by scriptName and its BoxCollider, both at the end
        // of the frame, so it no longer carries that script or collider.
        Destroy(level.GetComponent(scriptName));
        Destroy(level.GetComponent("BoxCollider"));
        // After reparenting under O_Gameplay.level, the creator's local position, x scale (used as
        // a uniform scale) and rotation are copied. They match the creator only when it has that
        // same parent. The scale is also passed to O_HideOb.
        level.transform.parent = O_Gameplay.level.transform;
        var x = creator.transform.localPosition.x;
        var y = creator.transform.localPosition.y;
        var z = creator.transform.localPosition.z;
        level.transform.localPosition = new Vector3(x, y, z);
        var scale = creator.transform.localScale.x;
        level.transform.localScale = new Vector3(scale, scale, scale);
        x = creator.transform.localEulerAngles.x;
        y = creator.transform.localEulerAngles.y;
        z = creator.transform.localEulerAngles.z;
        level.transform.localEulerAngles = new Vector3(x, y, z);

        level.AddComponent("O_HideOb");
        var s = level.GetComponent("O_HideOb") as O_HideOb;
        s.scale = scale;
        level.gameObject.name = "HideOb";
    }

    /// <summary>
    /// Взять объект на передачу и создать копию двойного объекта. Копия может передаваться например. 
    /// Используется в том числе O_Flower.cs и O_Heart.cs
    /// </summary>
    /// <param name="creator"></param>
    /// <param name="model"></param>
    /// <param name="target"></param>
    /// <param name="tip2"></param>
    public static void FlyOb2(GameObject creator,
                                                GameObject model,
                                                GameObject target,
                                                int tip2) {
        var size = 1.0f;

        var level = new GameObject();       //Родитель

        var x = creator.transform.localPosition.x;
        var y = creator.transform.localPosition.y;
        // tip2 5000 leaves the holder at the scene root with size 0.7; any other tip2 parents it
        // under O_Gameplay.level at size 1. In both cases local (x, y, 8) is set, which is world
        // space in the root case.
        if (tip2 == 5000) {
            size = 0.7f;
        }
        else {
            level.transform.parent = O_Gameplay.level.transform;
        }
        level.transform.localPosition = new Vector3(x, y, 8);
        level.gameObject.name = "a_FlyOb2";

        var child = (GameObject)Instantiate(model);     //Потомок
        // Any O_Bonus on the clone is destroyed, so the copy does not keep that component.
        if (child.GetComponent("O_Bonus") != null) {
            Destroy(child.GetComponent("O_Bonus"));
        }
        child.transform.parent = level.transform;
        child.transform.localPosition = new Vector3(0, 0, 0); //Точное же попадание 
        child.gameObject.name = "child";

        level.transform.localScale = new Vector3(size, size, size);
        level.AddComponent("O_Particles");
        var oP = level.GetComponent("O_Particles") as O_Particles;
        // O_Particles gets tip 7, tip2 and target, the same fields FlyOb3 sets.
        oP.tip = 7;
        oP.tip2 = tip2;
        oP.target = target;
    }

    /// <summary>
    /// Взять объект на передачу и создать копию двойного объекта. Копия может передаваться например. 
    /// </summary>
    /// <param name="creator"></param>
    /// <param name="model"></param>
    /// <param name="target"></param>
    public static void FlyOb3(GameObject creator, GameObject model, GameObject target, int tip2) {
        var size = 2.0f;

        var level = new GameObject();       //Родитель

        // Unlike FlyOb2, this reads and writes world positions: the holder goes to the creator's
        // world x and y at world z 2. Its local scale is doubled, and the child model is turned
        // (0, 90, 90).
        level.transform.parent = O_Level.level.transform;
        var x = creator.transform.position.x;
        var y = creator.transform.position.y;
        level.transform.position = new Vector3(x, y, 2);
        level.gameObject.name = "a_FlyOb2";

        var child = (GameObject)Instantiate(model);     //Потомок
        child.transform.parent = level.transform;
        child.transform.localPosition = new Vector3(0, 0, 0);
        child.transform.localEulerAngles = new Vector3(0, 90f, 90f);
        child.gameObject.name = "child";

        level.transform.localScale = new Vector3(size, size, size);
        level.AddComponent("O_Particles");
        var oP = level.GetComponent("O_Particles") as O_Particles;
        oP.tip = 7;
        oP.tip2 = tip2;
        oP.target = target;
    }

    /// <summary>
    /// Создать объект бонуса очков и запустить его в полет
    /// </summary>
    /// <param name="tip"></param>
    public static void Bonus1000(GameObject creator, int tip) {
        GameObject level = null;

        // tip 1 uses bonus200 and tip 2 uses bonus1000; other values leave level null. O_Bonus1000
        // must already be on the prefab, since it is fetched, not added.
        switch (tip) {
            case 1: // +200 очков
                level = (GameObject)Instantiate(res.bonus200);
                break;
            case 2: // +1000 очков
                level = (GameObject)Instantiate(res.bonus1000);
                break;
        }

        level.transform.parent = O_Level.level.transform;
        float x = creator.transform.localPosition.x;
        float y = creator.transform.localPosition.y;
        float z = creator.transform.localPosition.z;
        level.transform.localPosition = new Vector3(x, y, z);
        var oS = level.GetComponent("O_Bonus1000") as O_Bonus1000;
        oS.tip = tip;
    }

    /// <summary>
    /// Создать искры на объекте в зависимости от типа
    /// </summary>
    /// <param name="tip"></param>
    public static void Sparks(GameObject creator, int tip) {
        GameObject tPrefab;
        Transform parent = null;
        float xOffset = 0f;

        var x = creator.transform.localPosition.x;
        var y = creator.transform.localPosition.y;
        var z = creator.transform.localPosition.z;
        // Cases 1–5 and the default parent to O_Gameplay.level and use the creator's local
        // coordinates; 6 and 10 keep parent null. Cases 100 and up also keep parent null and
        // switch to the creator's world position, because local equals world at the root. Example:
        // tip 103 with the creator at world (2, 1, 5) gives (2, 1, 7).
        switch (tip) {
            case 1: // многоцветные
                tPrefab = res.sparksRainbow;
                parent = O_Gameplay.level.transform;
                z += 3;
                break;
            case 2: // оранжевые			
                tPrefab = res.sparks;
                parent = O_Gameplay.level.transform;
                break;
            case 3: // зелёные
                tPrefab = res.sparksLeaf;
                parent = O_Gameplay.level.transform;
                z += 10f;
                break;
            case 4: // цветочные
                tPrefab = res.sparksFlower;
                parent = O_Gameplay.level.transform;
                z += 10f;
                break;
            case 5: // clover
                tPrefab = res.sparksClover;
                parent = O_Gameplay.level.transform;
                z += 10f;
                break;
            case 6: // mana
                tPrefab = res.sparksMana;
                z += 10f;
                break;
            case 10: // Yellow sparks from candle
                tPrefab = res.sparks2;
                parent = null;
                xOffset = -0.2f;
                break;
            case 100: // ШАРиКИ
                tPrefab = res.sparks2;
                parent = null;
                x = creator.transform.position.x;
                y = creator.transform.position.y;
                z = creator.transform.position.z;
                break;
            case 101: // Листья
                tPrefab = res.sparksLeafGreen;
                parent = null;
                x = creator.transform.position.x;
                y = creator.transform.position.y;
                z = creator.transform.position.z + 2;
                break;
            case 102: // Росса
                tPrefab = res.sparksDew;
                parent = null;
                x = creator.transform.position.x;
                y = creator.transform.position.y;
                z = creator.transform.position.z + 2;
                break;
            case 103: // Снежинки
                tPrefab = res.sparksSnowFlake;
                parent = null;
                x = creator.transform.position.x;
                y = creator.transform.position.y;
                z = creator.transform.position.z + 2;
                break;
            case 110: // Подсказка
                tPrefab = res.sparksHint;
                parent = null;
                x = creator.transform.position.x;
                y = creator.transform.position.y;
                z = creator.transform.position.z + 2;
                break;
            default: // ШАРиКИ
                tPrefab = res.sparks2;
                parent = O_Gameplay.level.transform;
                break;
        }
        var tSparks = (GameObject)Instantiate(tPrefab);
        tSparks.transform.parent = parent;
        // xOffset is non-zero only for tip 10, which shifts the sparks by -0.2 on x.
        tSparks.transform.localPosition = new Vector3(x + xOffset, y, z);
    }

    /// <summary>
    /// Создать обычный взрыв
    /// </summary>
    /// <param name="tip"></param>
    public static void Blast(GameObject creator, int tip) {
        // The blast is put under O_Level.level at the creator's local position, so it lines up
        // only when the creator shares that parent.
        var tBlast = (GameObject)Instantiate(res.blast);
        tBlast.transform.parent = O_Level.level.transform;
        tBlast.transform.localPosition = creator.transform.localPosition;
    }
}
