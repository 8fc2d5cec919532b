// O_MiniGame5: the "Mill" mini-game (assistant of bees, gameType 6). Its behaviour comes with part 7;
// for now it holds only the members its callers use.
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

	public static void reduce_amountTask() {
	}
}
