// Mini-game 4: shields keep the bugs' fire off the daisies
using System.Collections;
using UnityEngine;

public class O_MiniGame4 : MonoBehaviour
{
    /// <summary>
    /// Entries 1 to 3 hold the shields' positions, set by TurnShields, and Update checks these for
    /// coins.
    /// </summary>
    public static Vector2[] shields_pos = new Vector2[4];       // [0] the bed's centre
    /// <summary>
    /// Update skips recolouring any flower whose entry is zero.
    /// </summary>
    public static Vector3[] flowers_pos = new Vector3[9];       // zero once lost
    public static GameObject[] flowers_obj = new GameObject[9];
    public static int flowers_left;

    /// <summary>
    /// Shields and bugs are indexed from 1, so slot 0 stays empty.
    /// </summary>
    GameObject[] shields = new GameObject[4];
    GameObject[] bugs = new GameObject[3];
    GameObject fireball;
    GameObject smoky;
    GameObject textTask;
    float bugTime;
    /// <summary>
    /// bugTime is the spawn interval from the file. timeBug is the time of the last spawn, or of
    /// Start.
    /// </summary>
    float timeBug;
    /// <summary>
    /// Set once all flowers are lost, so the loss is triggered only once.
    /// </summary>
    bool lost;

    void Start()
    {
        Hashtable levelHash = O_LevelHO.LoadLevel(PathUtils.GetLevelFile());
        bugTime = (float)levelHash["bugTime"];

        shields_pos[0] = Vector2.zero;
        flowers_left = 9;
        for (int i = 0; i < 9; i++)
        {
            flowers_obj[i] = transform.Find("flower" + (i + 1)).gameObject;
            // 3 by 3 bed, 0.45 apart: i = 0 gives (-0.45, -0.45), i = 4 gives (0, 0) and i = 8
            // gives (0.45, 0.45).
            flowers_obj[i].transform.localPosition = new Vector3((i % 3 - 1) * 0.45f, (i / 3 - 1) * 0.45f, 1);
            // World positions are taken after placing, for code that compares them with world
            // positions.
            flowers_pos[i] = flowers_obj[i].transform.position;
        }
        for (int i = 1; i <= 3; i++)
            shields[i] = transform.Find("shield" + i).gameObject;
        // Shield 1 starts straight up, and the other two follow 120° apart.
        TurnShields(new Vector2(0, 1));
        Coins.left = (int)levelHash["coins"];
        for (int i = 0; i < Coins.left; i++)
            Coins.C_Coin(Mathf.Cos(0.35f + i * 2.79f) * 1.7f, Mathf.Sin(0.35f + i * 2.79f) * 1.7f);
        for (int i = 1; i <= 2; i++)
        {
            bugs[i] = transform.Find("bug" + i).gameObject;
            bugs[i].renderer.enabled = false;
        }
        fireball = transform.Find("fireball").gameObject;
        fireball.renderer.enabled = false;
        smoky = transform.Find("smoky").gameObject;
        textTask = transform.Find("textTask").gameObject;
        Utilites.U_Text(textTask, "" + flowers_left);
        timeBug = Time.time;
    }

    void Update()
    {
        // Alpha follows the console fade even while the game is paused or over.
        for (int i = 1; i <= 3; i++)
            shields[i].renderer.material.color = new Color(1f, 1f, 1f, O_M_Console.globalAlpha);
        for (int i = 0; i < 9; i++)
            if (flowers_pos[i] != Vector3.zero) flowers_obj[i].renderer.material.color = new Color(1f, 1f, 1f, O_M_Console.globalAlpha);

        if (lost || O_Menu.menuLevel != 100 || O_Menu.tipsHave || O_Gameplay.endLevel)
            return;

        // The shields turn after the pointer
        Vector3 p = O_Cursor.cursorTransform.position;
        // Direction from the bed's centre to the pointer. A pointer exactly on the centre gives a
        // zero vector, and the shields keep their last turn.
        Vector2 d = new Vector2(p.x - shields_pos[0].x, p.y - shields_pos[0].y).normalized;
        if (d.x != 0 || d.y != 0)
            TurnShields(d);
        for (int i = 1; i <= 3; i++)
            Coins.FoundNear(shields_pos[i]);

        // A bug comes in from either side
        if (Time.time - timeBug > bugTime)
        {
            timeBug = Time.time;
            // Integer Random.Range excludes its maximum, so side is -1 or 1 and type is 1 or 2.
            int side = Random.Range(0, 2) * 2 - 1;
            int type = Random.Range(1, 3);
            GameObject go = Instantiate(bugs[type]) as GameObject;
            go.name = "bug";
            go.transform.parent = transform;
            go.renderer.enabled = true;
            go.AddComponent("O_FlyBug");
            O_FlyBug flyBug = go.GetComponent("O_FlyBug") as O_FlyBug;
            // The bug starts at x = 5.5 * side and flies toward the other side.
            flyBug.burn_position = new Vector3(5.5f * side, Random.Range(-2.0f, 2.0f), -1);
            flyBug.direction = new Vector2(-side, 0);
            flyBug.minigame = this;
        }

        Utilites.U_Text(textTask, "" + flowers_left);
        // The loss goes through menuLevel 87. The win comes when the console's play time reaches
        // the level time, with the medal only if all nine flowers remain.
        if (flowers_left <= 0)
        {
            lost = true;
            O_Menu.menuLevel = 87;
        }
        else if (O_M_Console.timeGameplay >= O_M_Console.timeLevel)
        {
            if (flowers_left == 9) Create.ShortMessage(6, 0, 0, 0, 0);
            O_LevelHO.Won();
        }
    }

    // Shield 1 toward d, the others 120 degrees on
    void TurnShields(Vector2 d)
    {
        for (int i = 1; i <= 3; i++)
        {
            // 2.0944 rad is 120°. Rotating d by a and scaling by 1.7 with d = (0, 1) gives shield
            // 2 at about (-1.47, -0.85).
            float a = (i - 1) * 2.0944f;
            shields_pos[i] = new Vector2(shields_pos[0].x + (d.x * Mathf.Cos(a) - d.y * Mathf.Sin(a)) * 1.7f,
                                         shields_pos[0].y + (d.x * Mathf.Sin(a) + d.y * Mathf.Cos(a)) * 1.7f);
            shields[i].transform.localPosition = new Vector3(shields_pos[i].x, shields_pos[i].y, 0);
        }
    }

    // A bug shoots
    public void fire(Vector3 burn_position, Vector3 direction)
    {
        // Shots are dropped outside play or after the end, but not while tips are shown.
        if (O_Menu.menuLevel != 100 || O_Gameplay.endLevel)
            return;
        GameObject go = Instantiate(fireball) as GameObject;
        go.name = "fireball";
        go.transform.parent = transform;
        go.renderer.enabled = true;
        GameObject trail = Instantiate(smoky) as GameObject;
        // The smoke trail is a child of the fireball, so it moves with it.
        trail.transform.parent = go.transform;
        trail.transform.localPosition = Vector3.zero;
        trail.GetComponent<ParticleEmitter>().emit = true;

        go.AddComponent("O_FireBall");
        O_FireBall fireBall = go.GetComponent("O_FireBall") as O_FireBall;
        fireBall.burn_position = burn_position;
        fireBall.direction = direction;
    }
}
