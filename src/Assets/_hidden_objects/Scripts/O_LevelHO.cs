// O_LevelHO: the hidden-object level (gameType 1). Its behaviour (reading the level file, placing the
// O_HO objects, the HO flowers, the win) comes with part 6; for now it holds only the members its callers use.
using UnityEngine;

public class O_LevelHO : MonoBehaviour {

	public	string			pathToLevelFile;

	public	static string	levelTask;
	public	static int		amountNecHO;

	public static void LookForHOFlower(float x, float y) {
	}
}
