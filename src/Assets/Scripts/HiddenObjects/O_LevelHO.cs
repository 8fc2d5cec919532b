// Hidden-object level
using UnityEngine;
using System.Collections;

public class O_LevelHO : MonoBehaviour {

	/// <summary>
	/// Plist path set on the component. Start loads it through LoadLevel, which also sets the
	/// console's level time.
	/// </summary>
	public	string			pathToLevelFile;

	public	static string	levelTask;
	/// <summary>
	/// Static count of placed objects with nec == 1. Start resets it to 0 before placing, and
	/// Update declares the win once it is back to 0.
	/// </summary>
	public	static int		amountNecHO;

	/// <summary>
	/// Stays 0 while playing. Update sets it to 99999 after calling Won, so Won runs only once.
	/// </summary>
	private int				levelBeh;

	void Start () {
		Hashtable levelHash = LoadLevel(pathToLevelFile);
		levelTask = (string)text.tips["textHOTask"];
		amountNecHO = 0;
		// Objects are read as Object1, Object2, and so on. The loop stops at the first missing
		// number, so any entries after a gap are never placed.
		for (int i = 1; levelHash.ContainsKey("Object" + i); i++)
			C_HO((Hashtable)levelHash["Object" + i], i);
		// The file must hold a boolean blackHole. If the key is missing, the indexer gives null
		// and unboxing it throws.
		if ((bool)levelHash["blackHole"])
		{
			GameObject dark = (GameObject)Instantiate(res.blackHole);
			dark.transform.parent = gameObject.transform;
			dark.name = "blackHole";
		}
	}

	private void C_HO(Hashtable h, int n) {
		GameObject go = (GameObject)Instantiate(res.plane);
		go.transform.parent = gameObject.transform;
		O_HO ho = go.AddComponent("O_HO") as O_HO;
		// Each cast needs the plist value boxed as exactly that type. For example, a float stored
		// under "tip" throws InvalidCastException.
		ho.tip = (int)h["tip"];
		ho.nec = (int)h["nec"];
		ho.x = (float)h["x"];
		ho.y = (float)h["y"];
		ho.z = (float)h["z"];
		ho.roll = (float)h["roll"];
		ho.r = (float)h["r"];
		ho.g = (float)h["g"];
		ho.b = (float)h["b"];
		ho.alpha = (float)h["alpha"];
		ho.scale = (float)h["scale"];
		go.transform.localPosition = new Vector3(ho.x, ho.y, ho.z);
		go.transform.localEulerAngles = new Vector3(0, 0, ho.roll);
		go.transform.localScale = new Vector3(ho.scale, ho.scale, ho.scale);
		// Names encode nec and order: nec 1 as the third object gives "HO1_3".
		go.name = "HO" + ho.nec + "_" + n;
		go.SetActiveRecursively(true);
		if (ho.nec == 1)
			amountNecHO++;
		// Only the listed tips get a flower, and each maps to a flower type. For example, 85 gives
		// 85 - 81 = 4, 39 gives 39 - 32 = 7, and 54 gives 2. All other tips keep 0 and return
		// without a flower.
		int flowerTip = 0;
		switch (ho.tip)
		{
		case 2:
		case 3:
		case 4:
			flowerTip = 1;//a flower grows (textures 22-32)
			break;
		case 54:
			flowerTip = 2;//under the ice
			break;
		case 84:
		case 85:
		case 86:
			flowerTip = ho.tip - 81;//textures 93, 94, 95
			break;
		case 38:
		case 39:
			flowerTip = ho.tip - 32;//textures 36, 37
			break;
		}
		if (flowerTip == 0)
			return;
		Create.Flower(go);
		// Every child named HO_Flower that has no O_HO_Flower yet gets one. Flowers set up by
		// earlier objects are skipped, so they keep their own tip and scale.
		foreach (Transform child in gameObject.transform)
			if (child.name == "HO_Flower" && child.GetComponent("O_HO_Flower") == null)
			{
				child.gameObject.SetActiveRecursively(true);
				O_HO_Flower flower = child.gameObject.AddComponent("O_HO_Flower") as O_HO_Flower;
				flower.tip = flowerTip;
				flower.scale2 = ho.scale;
			}
	}

	// The flower behind a found object wakes
	public static void LookForHOFlower(float x, float y) {
		foreach (Transform child in O_Gameplay.level.transform)
		{
			O_HO_Flower flower = child.GetComponent("O_HO_Flower") as O_HO_Flower;
			// The flower must be waiting (levelBeh -10) and its local x, y must equal the
			// arguments exactly. Float equality means the caller must pass the flower's own stored
			// position.
			if (flower != null && flower.levelBeh == -10 && child.localPosition.x == x && child.localPosition.y == y)
				flower.levelBeh = 0;
		}
	}

	// A level file (also the mini-games'), its time set
	public static Hashtable LoadLevel(string path) {
		Hashtable levelHash = new Hashtable();
		PListSerializer.LoadPlistFromFile(path, levelHash);
		// Every level and mini-game file needs a float timeLevel. A missing key makes the unboxing
		// cast throw.
		O_M_Console.timeLevel = (float)levelHash["timeLevel"];
		return levelHash;
	}

	// Won, with the points the console still counts up (also the mini-games)
	public static void Won() {
		// The final score is taken from the temporary score, which the games have been adding to
		// during play.
		O_Gameplay.playerScore = O_Gameplay.playerScoreTemp;
		O_Gameplay.endLevel = true;
	}

	void Update () {
		if (levelBeh == 0 && amountNecHO == 0)
		{
			Won();
			levelBeh = 99999;
		}
	}
}
