/*
 * Drives one cell object of the level grid, whose behaviour depends on its tip and on whether the
 * game is in play or in the editor. In play it animates tip 337, spawns random pieces or bonuses
 * into the free cell above for spawner tips, shows the butterfly hint, and turns ApplyDamage into
 * destroying or upgrading the block. A destroyed or upgraded block is never changed in place: a
 * new plane is created through O_Level.C_FieldPlane and this object is removed through
 * Delete.FieldPlane. Clicks arrive through O_Cursor.globalClickedObject and apply the selected
 * cursor device. In the editor, OnMouseOver paints O_Editor.currentGTip into the O_Level.fieldDim,
 * fieldDim2 or fieldDim3 grids.
 */
using UnityEngine;

public class O_FieldPlane : MonoBehaviour {

    public int tip;
    public int ix,iy;

    //ukazyvaet, kakoy pieces sgenegirovat'
    public int whichPieceTip;

    /// <summary>
    /// Set on creation and on each hit; ApplyDamage ignores hits below 1000 for 0.3 seconds after
    /// it, so a plane that M_Block has just created takes no further hit at once.
    /// </summary>
    float timeCr;

    /// <summary>
    /// Frame timer and frame index for the animated tip; cadr cycles 0 to 3.
    /// </summary>
    float cadrTime;
    int cadr;

    void Awake()
    {
        timeCr = Time.time;
    }

    void Start()
    {
        if (tip == 0) Delete.FieldPlane(this.gameObject);
    }

    void Update()
    {

        //poluchayut zanachenie animirovannih bloekov
        switch (tip)
        {
            case 337: // blok s rozami

                // Advances one frame every 0.06 seconds; the texture index runs 81 to 84, so after
                // cadr 3 it wraps to 0 and shows 81 again.
                if (Time.time - cadrTime > 0.06)
                {
                    cadrTime = Time.time;
                    cadr++;
                    if (cadr == 4) cadr = 0;
                    Utilites.SetTextureCadr(this.gameObject, 81 + cadr);
                }

                break;
            default: break;
        }

        switch (O_Gameplay.itsEditor)
        {
            case 0: // juzer igraet

                O_Play(); //pieces frame bloeks etc...
                Butterfly_Hint();

                break;
            case 1: // juzer redaktiruet

                if (tip == 0) { this.renderer.enabled = true; }
                // Unity only sends OnMouseOver to objects with a collider, so editor painting
                // needs one on every plane.
                if (this.GetComponent("BoxCollider") == null) { this.gameObject.AddComponent("BoxCollider"); }
                break;

        }
        // Runs in both modes; OnMouseDownUriy itself rejects editor clicks.
        O_Clicked();
    }


    /// <summary>
    /// For spawner tips, fills the cell above with a new piece or bonus whenever it is open and
    /// empty. Example: fieldDim above is 505 and fieldDim2 there is 0, so something spawns; above 0
    /// or 300 nothing does.
    /// </summary>
    void O_Play()
    {
        int tipUp;
        bool selectPlane, selectBlock;

        switch (tip)
        {
            case 24:
            case 25:
            case 26:
            case 29:
            case 30:
            case 3: // block x1
            case 4:
            case 17:

                // Reads row iy + 1, so these tips rely on that row lying inside fieldDim.
                tipUp = O_Level.fieldDim[ix, iy + 1];
                selectPlane = false;
                selectBlock = false;

                if (tipUp == 1)
                {
                    selectPlane = true;
                }

                if (tipUp > 500 && tipUp < 600)
                {
                    selectBlock = true;
                }


                if ((selectPlane || selectBlock) && O_Level.fieldDim2[ix, iy + 1] == 0) // esli nad nim plane ili piece otsutstvuet
                {
                    whichPieceTip = SetRandomPieceTip();

                    // SetRandomPieceTip returns 1 to 9 for pieces and 101 to 112 for bonuses, and
                    // the 100 boundary separates them.
                    if (whichPieceTip < 100)
                    {
                        Create.Piece(ix, iy + 1, whichPieceTip);
                    }
                    else
                    {
                        O_Level.C_Bonus(ix, iy + 1, whichPieceTip);
                    }
                }

                break;
        }
    }

    /// <summary>
    /// Each call adds youNeedBonus2 to youNeedBonus; below 30 it picks a permitted piece, and from
    /// 30 on it resets the counter and picks a permitted bonus plus 100. Example: youNeedBonus2 of
    /// 5 from 0 gives counts 5 to 25 and pieces on five calls, then 30 on the sixth, which yields a
    /// bonus such as 107.
    /// </summary>
    public static int SetRandomPieceTip()
    {
        O_Level.youNeedBonus = O_Level.youNeedBonus + O_Level.youNeedBonus2;
        int tip;

        if (O_Level.youNeedBonus < 30)
        {
            do
            {
                // The int overload of Random.Range excludes its upper bound, so this draws 1 to 9,
                // the indices the editor's Piece toggles set. The loop ends only on a true entry,
                // so at least one of permitPiece[1..9] must be true.
                tip = Random.Range(1, 10); //pieces
            }
            while (!O_Level.permitPiece[tip]);
        }
        else
        {
            O_Level.youNeedBonus = 0;
            do
            {
                // Draws 1 to 12, matching the editor's bonus toggles; at least one of
                // permitBonus[1..12] must be true.
                tip = Random.Range(1, 13); // bonuses
            }
            while (!O_Level.permitBonus[tip]);

            tip = tip + 100;
        }

        return tip;
    }

    void Butterfly_Hint()
    {
        // Runs only while one block remains and this plane's tip lies between 101 and 699. Setting
        // createButterflyHint stops every other plane from creating a second hint.
        if (O_Level.amountBlock == 1 && !O_Level.createButterflyHint && tip > 100 && tip < 700 && Player.adventureProgressLevels > 8)
        {
            O_Level.createButterflyHint = true;
            Create.Butterfly_Hint(this.gameObject);
        }
    }

    /// <summary>
    /// Acts only when this cell's fieldDim value exceeds 100. An ntip of 1000 or more destroys at
    /// once and skips the 0.3 second guard. Below 1000, tips 101 to 198 and 501 to 598 break on one
    /// hit. Tips 201 to 298 and 301 to 398 break only when the y of SetTipBlocks(tip) is 1;
    /// otherwise tip rises by one, e.g. 302 becomes 303, and M_Block rebuilds the plane.
    /// </summary>
    void ApplyDamage(int ntip)
    {
        if (O_Level.fieldDim[ix, iy] > 100)
        {
            if (ntip < 1000)
            {
                if (Time.time - timeCr > 0.3)
                {

                    if (tip > 100 && tip < 199)
                    {
                        D_Block();
                    }
                    else if (tip > 500 && tip < 599)
                    {
                        D_Block();
                    }
                    else if (tip > 300 && tip < 399)
                    {
                        int hits = (int)O_Level.SetTipBlocks(tip).y;
                        if (hits == 1)
                        {
                            D_Block();
                        }
                        else
                        {
                            tip = tip + 1;
                            M_Block(tip);
                        }

                    }
                    else if (tip > 200 && tip < 299)
                    {
                        int hits = (int)O_Level.SetTipBlocks(tip).y;
                        if (hits == 1)
                        {
                            D_Block();
                        }
                        else
                        {
                            tip = tip + 1;
                            M_Block(tip);
                        }

                    }
                }
            }
            else
            {
                D_Block();
            }
        }
    }



    /// <summary>
    /// Receives the already raised tip. It plays the hit feedback and restarts the damage guard,
    /// then swaps this object for a plane of the new tip in the same cell. It also lowers
    /// amountBlock for tips 101 to 598.
    /// </summary>
    void M_Block(int tip)
    {
        O_Audio.soundSource.PlayOneShot(O_Audio.Piets03D);
        for (int i = 1; i <= 3; i++){
            Create.ParticlePieceSplinter(this.gameObject, 4, 0);
        }
        timeCr = Time.time;

        // Tips 101 to 598 also count toward amountBlock.
        if (tip > 100 && tip < 599)
        {
            O_Level.amountBlock = O_Level.amountBlock - 1;
        }

        O_Level.C_FieldPlane(ix, iy, tip);
        Delete.FieldPlane(this.gameObject);
    }

    /// <summary>
    /// Counts the block as destroyed and lowers amountBlock for tips 101 to 598. It then writes 1
    /// into fieldDim and replaces the object with a tip-1 plane. Because O_Play treats a tip 1
    /// above a spawner as open, a block broken there starts receiving spawned pieces.
    /// </summary>
    void D_Block()
    {
        timeCr = Time.time;

        if (tip > 100 && tip < 599)
        {
            O_M_LevelResult.blocksDestroyed = O_M_LevelResult.blocksDestroyed + 1;
            O_Level.amountBlock = O_Level.amountBlock - 1;
        }


        O_Level.fieldDim[ix, iy] = 1;
        C_BlockBlast(this.gameObject);
        O_Level.C_FieldPlane(ix, iy, 1); // sozdayet v dannoy pozizii plane po faktu blow'a
        Delete.FieldPlane(this.gameObject);                // delete plane

    }

    void C_BlockBlast(GameObject creator)
    {
        O_Audio.SoundDestroyBlock3();
        // Passes the current tip to the splinter effect as its third argument.
        Create.ParticlePieceSplinter(creator, 2, tip);
    }

    // Under gameplay cluch

    void O_Clicked()
    {

        // Clearing the shared field before handling it means the click is handled once, by this
        // plane only.
        if (O_Cursor.globalClickedObject == this.gameObject)
        {
            O_Cursor.globalClickedObject = null;
            OnMouseDownUriy();
        }
    }

    void OnMouseDownUriy()
    {
        // Clicks act only during active play outside the editor while O_Level.levelBeh is below
        // 160.
        if (O_Gameplay.gameplayIsActive && O_Gameplay.itsEditor != 1 && O_Level.levelBeh < 160)
        {
            // Case 0 is a plain click. The other cases apply a device, then either zero its stock
            // (leaf, clover, flower) or spend mana (10, 20, 30 or 50), and close the device via
            // D_CursorMagicDevices.
            switch (O_Gameplay.cursorMagicDeviceTip)
            {
                case 0:

                    // Marks the cell only when it holds a piece or bonus without ice and no short
                    // message is showing.
                    if (O_Level.fieldDim2[ix, iy] != 0 && O_Level.fieldDim3[ix, iy] == 0 && !O_Gameplay.shortMessages)
                        Click_Piece(ix, iy);

                    break;
                case 1:
                    O_Bonus.Effect_Bomb(this.gameObject, "Leaf");
                    O_Gameplay.amountLeaf = 0;
                    O_M_Console.D_CursorMagicDevices();
                    break;

                case 2:
                    O_Bonus.Effect_Clover(this.gameObject, ix, iy, 1);
                    O_Gameplay.amountClover = 0;
                    O_M_Console.D_CursorMagicDevices();
                    break;

                case 3:
                    // Flower, torch and magic stick act only on a cell whose fieldDim2 holds a
                    // piece or bonus; the stick also needs a nonzero fieldDim.
                    if (O_Level.fieldDim2[ix, iy] != 0)
                    { 
                        O_Bonus.Effect_Rainbow(this.gameObject, O_Level.fieldDim2[ix, iy], "Flower");
                        O_Gameplay.amountFlower = 0;
                        O_M_Console.D_CursorMagicDevices();
                    }
                    break;

                case 11:
                    if (O_Level.fieldDim2[ix, iy] != 0){
                        O_Bonus.Effect_Torch(this.gameObject, ix, iy);
                        O_Gameplay.amountMana -= 10;
                        Create.FlyMana(O_M_Console.mana, 11);
                        O_M_Console.D_CursorMagicDevices();
                    }

                    break;

                case 12:
                    O_Bonus.Effect_Wind(ix, iy);
                    O_Gameplay.amountMana -= 20;
                    Create.FlyMana(O_M_Console.mana, 12);
                    O_M_Console.D_CursorMagicDevices();
                    break;

                case 13:
                    O_Bonus.Effect_Lighting(this.gameObject, ix, iy);
                    O_Gameplay.amountMana -= 30;
                    Create.FlyMana(O_M_Console.mana, 13);
                    O_M_Console.D_CursorMagicDevices();
                    break;

                case 14:
                    if (O_Level.fieldDim2[ix, iy] != 0 && O_Level.fieldDim[ix, iy] != 0)
                    {
                        Create.Sparks(this.gameObject, 0);
                        O_Bonus.Effect_MagicStick(ix, iy);
                        O_Gameplay.amountMana -= 50;

                        Create.FlyMana(O_M_Console.mana, 14);
                        O_M_Console.D_CursorMagicDevices();
                    }

                    break;
            }
        }
    }

    // Under redactor cluch
    void OnMouseOver()
    {
        // Runs every frame while the cursor hovers, so a held button keeps painting. Button 1
        // clears and button 0 writes O_Editor.currentGTip into the grid that editorMode selects.
        // When both are held, the clear runs first and the write second.
        if (O_Gameplay.gameplayIsActive && O_Gameplay.itsEditor == 1)
        {
            switch (O_Editor.editorMode)
            {
                // Before a new piece or bonus is created, the old object on the cell is removed so
                // that two never overlap.
                case 1: // Bonus & Pieces nahoditsya v fieldDim2

                    if (Input.GetMouseButton(1)) //delete Bonus && Pieces
                    {
                        O_Level.fieldDim2[ix, iy] = 0;
                        D_CurrentPiece(ix, iy);
                    }

                    if (Input.GetMouseButton(0))
                    {
                        D_CurrentPiece(ix, iy);
                        O_Level.fieldDim2[ix, iy] = O_Editor.currentGTip;

                        O_Level.C_Bonus(ix, iy, O_Editor.currentGTip);
                    }

                    break;
                case 3: //cell & Blocks x1,x2,x3

                    // Cells and blocks revert to plain tip 1 on a right click, and the plane
                    // rebuilds itself from the new value.
                    if (Input.GetMouseButton(1)) //delete Cells
                    {
                        O_Level.fieldDim2[ix, iy] = 0;
                        D_CurrentPiece(ix, iy);

                        tip = 1;
                        O_Level.fieldDim[ix, iy] = tip;

                        O_Level.C_FieldPlane(ix, iy, tip);
                        Delete.FieldPlane(this.gameObject);
                    }

                    if (Input.GetMouseButton(0))
                    {
                        O_Level.fieldDim2[ix, iy] = 0;
                        D_CurrentPiece(ix, iy);

                        tip = O_Editor.currentGTip;
                        O_Level.fieldDim[ix, iy] = tip;

                        O_Level.C_FieldPlane(ix, iy, tip);
                        Delete.FieldPlane(this.gameObject);
                    }
                    break;

                case 4: // Pieces v fieldDim2

                    if (Input.GetMouseButton(1)) //delete pieces
                    {
                        O_Level.fieldDim2[ix, iy] = 0;
                        D_CurrentPiece(ix, iy);
                    }

                    if (Input.GetMouseButton(0))
                    {
                        D_CurrentPiece(ix, iy);
                        O_Level.fieldDim2[ix, iy] = O_Editor.currentGTip;

                        Create.Piece(ix, iy, O_Editor.currentGTip);
                    }

                    break;
                case 5: // field Dim 3 ICE

                    if (Input.GetMouseButton(1)) //delete ICE
                    {
                        // Nothing is destroyed here: O_FieldIce removes its own object once it
                        // reads 0 in fieldDim3.
                        O_Level.fieldDim3[ix, iy] = 0;
                    }

                    if (Input.GetMouseButton(0))
                    {
                        O_Level.fieldDim3[ix, iy] = 1;
                        Create.FieldIce(1, ix, iy);
                    }
                    break;

                case 0: // osnovnoye pole V fieldDim

                    if (Input.GetMouseButton(1))
                    {
                        tip = 0;
                        O_Level.fieldDim[ix, iy] = tip;

                        O_Level.C_FieldPlane(ix, iy, tip);
                        Delete.FieldPlane(this.gameObject);
                    }

                    if (Input.GetMouseButton(0))
                    {
                        tip = O_Editor.currentGTip;
                        O_Level.fieldDim[ix, iy] = tip;

                        O_Level.C_FieldPlane(ix, iy, tip);
                        Delete.FieldPlane(this.gameObject);
                    }

                    break;

            }

        }
    }


    void Click_Piece(int ix, int iy)
    {
        // Only flags the cell in fieldDim4; no piece changes here.
        O_Level.fieldDim4[ix, iy] = 1;
    }

    /// <summary>
    /// Finds the piece or bonus on cell (ix, iy) by scanning the direct children of
    /// O_Level.levelTransform by name. Each child named piece must carry O_Piece and each named
    /// bonus must carry O_Bonus. Unity's Destroy takes effect at the end of the frame, so the old
    /// object still exists for the rest of the frame.
    /// </summary>
    void D_CurrentPiece(int ix, int iy) { //deletes current piece

        GameObject child;
        string nameChild;

        foreach (Transform childTransform in O_Level.levelTransform)
        {
            child = childTransform.gameObject;
            nameChild = child.name;

            if (nameChild == "piece"){
                O_Piece p = child.GetComponent("O_Piece") as O_Piece;
                if (ix == p.ix && iy == p.iy)
                    Destroy(child);
            }

            if (nameChild == "bonus"){
                O_Bonus b = child.GetComponent("O_Bonus") as O_Bonus;
                if (ix == b.ix && iy == b.iy)
                    Destroy(child);
            }
        }
    }


}
