/*
 * Moves a fireball across the mini-game field, spinning and pulled slowly downward, until it hits
 * something. It explodes on reaching a shield ring away from the flower cluster, or on reaching a
 * flower inside it. Start fixes the flight vector from burn_position and direction, places the
 * object and loads the explosion prefab. Update then advances the ball from its transform position
 * each frame. It reads shield and flower positions from O_MiniGame4's static arrays. On a flower
 * hit it clears that slot, lowers flowers_left and attaches O_Flower4 so the flower drops. Every
 * hit adds 80 to O_Gameplay.playerScoreTemp.
 */
using UnityEngine;

public class O_FireBall : MonoBehaviour {
    public Vector3 burn_position;
    Vector2 pos;
    public Vector2 direction;
    public Vector2 gravity;
    private float rotate_speed;
    private bool isdead;
    GameObject smoky;
    GameObject explosion;
    GameObject explosion_pref;
    

    private float shield_rad = 0.8f;
    private float center_rad = 1.2f;
    private float speed = 4.0f;

    /// <summary>
    /// Replaces the mesh UVs with a planar map taken from vertex x/y plus 0.5, so a vertex at
    /// (-0.5, -0.5) gets uv (0, 0). Start calls it only for balls flying left. Reading
    /// MeshFilter.mesh gives this object its own mesh instance, so other balls keep their UVs.
    /// </summary>
    void MirroringTexture() {
        Mesh mesh = GetComponent<MeshFilter>().mesh;
        Vector3[] vertices = mesh.vertices;
        Vector2[] uvmap = new Vector2[vertices.Length];
        for (int i = 0; i < uvmap.Length; i++) {
            uvmap[i] = new Vector2(0.5f + vertices[i].x, 0.5f + vertices[i].y);
        }
        mesh.uv = uvmap;
    }


	void Start () {
	    float f;
	    // f becomes a tiny vertical component. At y == 0 it is deltaTime divided by a random
	    // integer from 1 to 7; otherwise it is deltaTime times 0.5 to 1.5. It is then divided by
	    // 10. Example: deltaTime 0.016 with factor 1 gives f = 0.0016.
	    if (burn_position.y == 0)f = Time.deltaTime/Random.Range(1, 8);
	    else f = Time.deltaTime*Random.Range(0.5f, 1.5f);
	    f /= 10;

        // Balls spawned with |x| > 4 keep their x, take f as y and are scaled to length 0.05, so
        // they leave almost level: (-1, 0.0016) becomes about (-0.05, 0.00008). Other balls keep
        // their preset direction, only rescaled to 0.05.
        if (Mathf.Abs(burn_position.x) > 4)
            direction = new Vector2(direction.x, f).normalized / 20;
	    else
                direction = direction.normalized/20.0f;

        gameObject.transform.localPosition = burn_position;

	    // Runs after normalization, which keeps the sign of x, so leftward balls get the remapped
	    // texture.
	    if (direction.x < 0) MirroringTexture();
	    explosion_pref = Resources.Load("MG/explosion") as GameObject;
	    // Sets the scale on the loaded prefab itself, so explosions instantiated from it start at
	    // 0.1.
	    explosion_pref.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);

        O_Audio.soundSource.PlayOneShot(O_Audio.fire2);
	}
	
	void Update () {
		// Alpha follows the global fade every frame, even while the menu level 91 check below
		// freezes the ball.
		GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, O_M_Console.globalAlpha);

	    // подобрано для iPad 
	    if (O_Menu.menuLevel == 91)
	        return;

        // Залетел за пределы
        if (Mathf.Abs(pos.x) > 6)
            Destroy(gameObject);


	    // Помер
        if (!isdead)
        {
            // Обновление статистики
            pos = gameObject.transform.position;
            // The spin angle and gravity scale with deltaTime, so spin rate and fall rate do not
            // depend on frame rate.
            rotate_speed = Time.deltaTime*10.0f;
            gravity = new Vector2(0, -Time.deltaTime / 100.0f);


            // Вращение
	        if (direction.x < 0)
                gameObject.transform.RotateAround(Vector3.forward, rotate_speed);
	        else
                gameObject.transform.RotateAround(Vector3.forward, -rotate_speed);

            // Передвижжение
            pos += (direction * Time.deltaTime) * 70;
            // The move above used direction before gravity is added. With length 0.05 and
            // deltaTime 0.016, each frame moves 0.05 × 0.016 × 70 = 0.056 units, about 3.5 units
            // per second. At 60 fps, direction.y drops about 0.01 per second.
            direction += gravity;

            // Попал во щит 1
            if (Vector2.Distance(pos, O_MiniGame4.shields_pos[1]) < shield_rad ||
                  Vector2.Distance(pos, O_MiniGame4.shields_pos[2]) < shield_rad ||
                  Vector2.Distance(pos, O_MiniGame4.shields_pos[3]) < shield_rad)
            {

                // в центре второй
                if (Vector2.Distance(pos, O_MiniGame4.shields_pos[0]) > center_rad)
                {

                    // Reached when the ball is within 0.8 of shield 1, 2 or 3 and farther than 1.2
                    // from shields_pos[0]. That makes it exclusive with the flower test below,
                    // which needs less than 1.2. The smoke child is found by its clone name and
                    // stopped.
                    smoky = transform.Find("smoky(Clone)").gameObject;
                    smoky.GetComponent<ParticleEmitter>().emit = false;

                    GetComponent<Renderer>().enabled = false;
                    // The ball is hidden and destroyed one second later, so the explosion child
                    // can play. Setting isdead skips all movement and hit tests from the next
                    // frame on.
                    Destroy(gameObject, 1);
                    isdead = true;
                    // Parenting the explosion to the ball ties it to the ball's delayed Destroy.
                    explosion = Instantiate(explosion_pref) as GameObject;
                    explosion.transform.parent = transform;
                    explosion.transform.localPosition = Vector3.zero;

                    O_Audio.soundSource.PlayOneShot(O_Audio.blast2);
                    O_Gameplay.playerScoreTemp += 80;
                }
            }

            // Попал в цветочек
            if (Vector2.Distance(pos, O_MiniGame4.shields_pos[0]) < center_rad)
            {
                // Checks the 9 flower slots. A zeroed slot marks a flower already taken, so it is
                // skipped and never counted twice. The loop does not stop at a hit, so two flowers
                // within 0.27 in the same frame would both count.
                for (int i = 0; i < 9; i++)
                {
                    if (O_MiniGame4.flowers_pos[i] == Vector3.zero) continue;
                    if (Vector2.Distance(O_MiniGame4.flowers_pos[i], pos) < 0.27f)
                    {
                        O_MiniGame4.flowers_left--;

                        // Attaching O_Flower4 by name makes the flower shake for a second and then
                        // fall.
                        O_MiniGame4.flowers_obj[i].AddComponent("O_Flower4");

                        smoky = transform.Find("smoky(Clone)").gameObject;
                        smoky.GetComponent<ParticleEmitter>().emit = false;

                        GetComponent<Renderer>().enabled = false;
                        Destroy(gameObject, 1);
                        isdead = true;
                        // Clears the slot so later fireballs and bugs skip this flower.
                        O_MiniGame4.flowers_pos[i] = Vector3.zero;

                        explosion = Instantiate(explosion_pref) as GameObject;
                        explosion.transform.parent = transform;
                        explosion.transform.localPosition = Vector3.zero;
                        explosion.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);

                        O_Audio.soundSource.PlayOneShot(O_Audio.blast2);
                        O_Gameplay.playerScoreTemp += 80;
                    }
                }
            }

            // Применяем полёт
            gameObject.transform.position = new Vector3(pos.x, pos.y, gameObject.transform.position.z);
        }

	}
}
