// O_LevelHO: the hidden-object level (gameType 1), on the "LevelHO" object Create.Level makes. Start reads the
// level file: the objects (Object1, Object2, ...: an O_HO each, named "HO" + nec + "_" + n, so the needed ones
// start with "HO1" as Create.HintHO looks for), the time, the darkness (res.blackHole). The objects that hold a
// flower (O_HO calls LookForHOFlower when one is found) get it behind them, asleep until then. The last needed
// object found ends the level (O_Gameplay.endLevel: the relax screen, then the next level).
using UnityEngine;
using System.Collections;

public class O_LevelHO : MonoBehaviour {

	public	string			pathToLevelFile;

	public	static string	levelTask;
	public	static int		amountNecHO;

	private int				levelBeh;

	void Start () {
		Hashtable levelHash = new Hashtable();
		PListSerializer.LoadPlistFromFile(pathToLevelFile, levelHash);
		levelTask = (string)text.tips["textHOTask"];
		O_M_Console.timeLevel = (float)levelHash["timeLevel"];
		amountNecHO = 0;
		for (int i = 1; levelHash.ContainsKey("Object" + i); i++)
			C_HO((Hashtable)levelHash["Object" + i], i);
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
		go.name = "HO" + ho.nec + "_" + n;
		go.SetActiveRecursively(true);
		if (ho.nec == 1)
			amountNecHO++;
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
		Create.FlowsdsadasOIJOISDer(go);
		foreach (Transform child in gameObject.transform)
			if (child.name == "HO_Flower" && child.GetComponent("O_HO_Flower") == null)
			{
				child.gameObject.SetActiveRecursively(true);
				O_HO_Flower flower = child.gameObject.AddComponent("O_HO_Flower") as O_HO_Flower;
				flower.tip = flowerTip;
				flower.scale2 = ho.scale;
			}
	}

	// An object at (x, y) is found: its flower wakes (O_HO_Flower Start leaves it at -10).
	public static void LookForHOFlower(float x, float y) {
		foreach (Transform child in O_Gameplay.level.transform)
		{
			O_HO_Flower flower = child.GetComponent("O_HO_Flower") as O_HO_Flower;
			if (flower != null && flower.levelBeh == -10 && child.localPosition.x == x && child.localPosition.y == y)
				flower.levelBeh = 0;
		}
	}

	// The level is won with its points counted: NextLevel saves playerScore, which the console still counts up
	// (the hidden-object level and the mini-games).
	public static void Won() {
		O_Gameplay.playerScore = O_Gameplay.playerScoreTemp;
		O_Gameplay.endLevel = true;
	}

	void Update () {
		switch (levelBeh)
		{
		case 0:
			if (amountNecHO == 0)
			{
				Won();
				levelBeh = 99999;
			}
			break;
		case 99999:
			break;
		}
	}
}
