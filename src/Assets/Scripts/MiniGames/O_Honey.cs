/*
 * Moves one falling item in the honey mini-game. It starts at burn_position, falls at speed_move
 * while spinning, and is destroyed past |y| 5 or when it touches the bee. Honey gives 80 points
 * and lowers the task count. Anything else costs a life, shows a collapse and an injured bee, and
 * starts a control pause in O_MiniGame5.
 */
using UnityEngine;

public class O_Honey : MonoBehaviour {
	public Vector3 burn_position;
	public float speed_move;
	Vector3 pos;
	public bool isHoney;
	GameObject collapse;
	GameObject bee_injury;
	float rotate_speed = 2;
	float scale;
	private float alfa = 1;

	// Use this for initialization
	void Start () {
		transform.position = burn_position;
		scale =transform.localScale.x;
	}
	
	// Update is called once per frame
	void Update () {

		if (O_MiniGame5.levelBeh > 100) {
			// Past mini-game state 100, each frame alpha drops 0.01 and scale 0.005, with z scale
			// 0; otherwise the item follows the console's global alpha.
			alfa = Mathf.Clamp(alfa - 0.01f,0,1);
			scale = Mathf.Clamp(scale - 0.005f,0,1);
			renderer.material.color = new Color(1, 1, 1, alfa);
			transform.localScale = new Vector3(scale,scale,0);
		}
		else {
			renderer.material.color = new Color(1, 1, 1, O_M_Console.globalAlpha);
		}

		// Movement and hits stop for menu levels 91, 98 and 99 and while tips are shown; the fade
		// above still runs.
		if (O_Menu.menuLevel == 91)
			return;
		if (O_Menu.menuLevel == 99 || O_Menu.menuLevel == 98)
			return;
		if (O_Menu.tipsHave)
			return;
		
		pos = transform.position;
		transform.Translate(Vector3.down * Time.deltaTime * speed_move, Space.World);
		gameObject.transform.RotateAround(Vector3.forward, Time.deltaTime * 4);
		// Checks the position from before this frame's move.
		if( Mathf.Abs(pos.y) > 5) {
			Destroy(gameObject);
		}

		if ((Vector2.Distance (transform.position, O_MiniGame5.bee_plane.transform.position) < 0.5f && 
		     O_MiniGame5.levelBeh == 0 && O_Menu.menuLevel == 100)) {
			Destroy(gameObject);
			// Destroy takes effect at the end of the frame, so the code below can still use this
			// object.
			if (isHoney) {
				Create.Sparks(gameObject, 100);
				O_MiniGame5.reduce_amountTask();
				O_Audio.soundSource.PlayOneShot(O_Audio.FX_Coff);
				O_Gameplay.playerScoreTemp += 80;
			}
			else {
				collapse = Instantiate(O_MiniGame5.collapse_pref, transform.position, transform.rotation) as GameObject;
				collapse.renderer.material = renderer.material;
				collapse.renderer.enabled = true;
				Destroy(collapse, 0.5f);

				bee_injury = Instantiate(O_MiniGame5.bee_injury_pref, O_MiniGame5.bee_plane.transform.localPosition, Quaternion.Euler(30, 0, O_MiniGame5.bee_plane.transform.eulerAngles.z)) as GameObject;
				bee_injury.renderer.enabled = true;
				Destroy(bee_injury, 3f);
				// count_life is lowered first, so with 3 lives the removed icon is life[2].
				O_MiniGame5.count_life -= 1;
				Create.Sparks(O_MiniGame5.life[O_MiniGame5.count_life], 2);
				Destroy(O_MiniGame5.life[O_MiniGame5.count_life]);
				O_MiniGame5.manage_pause = true;
				O_MiniGame5.begin_manag_pause = Time.time;
				O_Audio.soundSource.PlayOneShot(O_Audio.beeShock);
			}
		}
	}
}
