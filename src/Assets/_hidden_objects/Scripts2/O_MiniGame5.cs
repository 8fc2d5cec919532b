// O_MiniGame5: the "Mill" mini-game (assistant of bees, gameType 6), added by Create.Level to the Menu/miniGame5 prefab.
// The player's bee (bee_plane) follows the pointer; O_Honey drops fall from the top every "dropTime" seconds. Honey
// caught counts down the level file's "honey" task (reduce_amountTask); a bad drop stings: a life icon goes
// (count_life, life) and the bee is stunned a moment (manage_pause). No life left: lost (menuLevel 87); the task
// done: won (endLevel). levelBeh above 100 ends the play and fades the drops out.
// The level's "coins" lie about the field; the bee flying onto one finds it (Coins).
using System.Collections;
using UnityEngine;

public class O_MiniGame5 : MonoBehaviour {
	public static int levelBeh;
	public static GameObject bee_plane;
	public static GameObject collapse_pref;
	public static GameObject bee_injury_pref;
	public static int count_life;
	public static GameObject[] life = new GameObject[3];	// the life icons, one per life
	public static bool manage_pause;
	public static float begin_manag_pause;

	static int amountTask;
	static GameObject textTask;
	GameObject honey;
	GameObject drop;
	float dropTime;
	float speed;
	float timeDrop;

	void Start () {
		Hashtable levelHash = new Hashtable();
		PListSerializer.LoadPlistFromFile(PathUtils.GetLevelFile(), levelHash);
		O_M_Console.timeLevel = (float)levelHash["timeLevel"];
		amountTask = (int)levelHash["honey"];
		dropTime = (float)levelHash["dropTime"];
		speed = (float)levelHash["speed"];

		levelBeh = 0;
		manage_pause = false;
		count_life = life.Length;
		for (int i = 0; i < life.Length; i++) {
			life[i] = transform.Find("life" + (i + 1)).gameObject;
			life[i].transform.localPosition = new Vector3(-4.6f + i * 0.5f, 3.3f, 0);
		}
		bee_plane = transform.Find("bee").gameObject;
		bee_plane.transform.localPosition = new Vector3(0, -2.5f, -1);
		collapse_pref = transform.Find("collapse").gameObject;
		collapse_pref.renderer.enabled = false;
		bee_injury_pref = transform.Find("beeInjury").gameObject;
		bee_injury_pref.renderer.enabled = false;
		honey = transform.Find("honey").gameObject;
		honey.renderer.enabled = false;
		drop = transform.Find("drop").gameObject;
		drop.renderer.enabled = false;
		textTask = transform.Find("textTask").gameObject;
		Utilites.U_Text(textTask, "" + amountTask);
		timeDrop = Time.time;
		Coins.left = (int)levelHash["coins"];
		for (int i = 0; i < Coins.left; i++)
			Coins.C_Coin(Random.Range(-4.0f, 4.0f), Random.Range(-2.0f, 2.5f));
	}

	void Update () {
		bee_plane.renderer.material.color = new Color(1, 1, 1, O_M_Console.globalAlpha);
		for (int i = 0; i < count_life; i++)
			life[i].renderer.material.color = new Color(1, 1, 1, O_M_Console.globalAlpha);

		if (O_Menu.menuLevel != 100 || O_Menu.tipsHave || levelBeh != 0)
			return;

		// The bee flies after the pointer, unless stung a moment ago
		if (manage_pause && Time.time - begin_manag_pause > 1.5f)
			manage_pause = false;
		if (!manage_pause) {
			Vector3 p = O_Cursor.cursorTransform.position;
			bee_plane.transform.position = Vector3.Lerp(bee_plane.transform.position, new Vector3(p.x, p.y, bee_plane.transform.position.z), Time.deltaTime * 6);
		}
		Coins.FoundNear(bee_plane.transform.position);

		// A drop at the top: mostly honey
		if (Time.time - timeDrop > dropTime) {
			timeDrop = Time.time;
			bool isHoney = Random.value < 0.7f;
			GameObject go = Instantiate(isHoney ? honey : drop) as GameObject;
			go.name = isHoney ? "honey" : "drop";
			go.transform.parent = transform;
			go.renderer.enabled = true;
			go.AddComponent("O_Honey");
			O_Honey oHoney = go.GetComponent("O_Honey") as O_Honey;
			oHoney.burn_position = new Vector3(Random.Range(-4.5f, 4.5f), 4.5f, -1);
			oHoney.speed_move = speed;
			oHoney.isHoney = isHoney;
		}

		if (count_life == 0) {
			levelBeh = 101;
			O_Menu.menuLevel = 87;
		}
	}

	public static void reduce_amountTask() {
		amountTask--;
		Utilites.U_Text(textTask, "" + amountTask);
		if (amountTask == 0) {
			levelBeh = 101;
			if (count_life == life.Length) Create.ShortMessage(6, 0, 0, 0, 0);
			O_LevelHO.Won();
		}
	}
}
