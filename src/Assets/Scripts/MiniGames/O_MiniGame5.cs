// Mini-game 5: the bee catches honey, not the bad drops
using System.Collections;
using UnityEngine;

public class O_MiniGame5 : MonoBehaviour {
	/// <summary>
	/// Set to 101 on the win or the loss, which stops Update.
	/// </summary>
	public static int levelBeh;
	public static GameObject bee_plane;
	public static GameObject collapse_pref;
	public static GameObject bee_injury_pref;
	/// <summary>
	/// Starts at 3. Update recolours only the first count_life lives, and reaching 0 loses the
	/// game.
	/// </summary>
	public static int count_life;
	public static GameObject[] life = new GameObject[3];
	/// <summary>
	/// While set, the bee ignores the pointer until 1.5 s after begin_manag_pause.
	/// </summary>
	public static bool manage_pause;
	public static float begin_manag_pause;

	/// <summary>
	/// Static so that the static reduce_amountTask can reach them.
	/// </summary>
	static int amountTask;
	static GameObject textTask;
	GameObject honey;
	GameObject drop;
	float dropTime;
	float speed;
	float timeDrop;

	void Start () {
		Hashtable levelHash = O_LevelHO.LoadLevel(PathUtils.GetLevelFile());
		amountTask = (int)levelHash["honey"];
		dropTime = (float)levelHash["dropTime"];
		speed = (float)levelHash["speed"];

		levelBeh = 0;
		manage_pause = false;
		count_life = life.Length;
		for (int i = 0; i < life.Length; i++) {
			life[i] = transform.Find("life" + (i + 1)).gameObject;
			// Lives in a row at the top left, x = -4.6, -4.1 and -3.6.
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

		// The bee follows the pointer, unless stung
		if (manage_pause && Time.time - begin_manag_pause > 1.5f)
			manage_pause = false;
		if (!manage_pause) {
			Vector3 p = O_Cursor.cursorTransform.position;
			// Eases toward the pointer by Time.deltaTime * 6 of the gap, about a tenth per frame
			// at 60 fps, and keeps its own z.
			bee_plane.transform.position = Vector3.Lerp(bee_plane.transform.position, new Vector3(p.x, p.y, bee_plane.transform.position.z), Time.deltaTime * 6);
		}
		// The bee collects any coin within 0.4.
		Coins.FoundNear(bee_plane.transform.position);

		// A drop at the top: mostly honey
		if (Time.time - timeDrop > dropTime) {
			timeDrop = Time.time;
			// About 70% of drops are honey.
			bool isHoney = Random.value < 0.7f;
			GameObject go = Instantiate(isHoney ? honey : drop) as GameObject;
			go.name = isHoney ? "honey" : "drop";
			go.transform.parent = transform;
			go.renderer.enabled = true;
			go.AddComponent("O_Honey");
			O_Honey oHoney = go.GetComponent("O_Honey") as O_Honey;
			// Each drop starts at the top, y = 4.5, at a random x.
			oHoney.burn_position = new Vector3(Random.Range(-4.5f, 4.5f), 4.5f, -1);
			oHoney.speed_move = speed;
			oHoney.isHoney = isHoney;
		}

		if (count_life == 0) {
			levelBeh = 101;
			O_Menu.menuLevel = 87;
		}
	}

	/// <summary>
	/// Each call lowers the count by one. Only the call that reaches exactly 0 ends the game, with
	/// the medal if no life was lost.
	/// </summary>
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
