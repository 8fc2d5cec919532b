/*
 * Flies a bug across mini-game 4, much slower than a fireball and with a tenth of its gravity.
 * Every 3 seconds it fires through minigame.fire. It is destroyed outside |x| > 6 or |y| > 3.5. It
 * dies silently on the same shield and flower tests the fireball uses, adding no score or
 * explosion. A flower it reaches is still lost: flowers_left drops and O_Flower4 is attached.
 */
using UnityEngine;

public class O_FlyBug : MonoBehaviour
{
    public Vector3 burn_position;
    Vector2 pos;
    public Vector2 direction;
    public Vector2 gravity;
    public int type;
    public O_MiniGame4 minigame;

    float rotate_speed;
    bool isdead;

    float shield_rad = 0.8f;
    float center_rad = 1.2f;
    float speed = 4.0f;

    float time_recharge = 3;
    float time;

    void Start()
    {
        time = Time.time;
        float f;
        // The vertical factor is deltaTime times 1.5 to 3 at y == 0, otherwise times 2.8 to 5,
        // then divided by 10.
        if (burn_position.y == 0) f = Time.deltaTime * Random.Range(1.5f, 3);
        else f = Time.deltaTime * Random.Range(2.8f, 5.0f);
        f /= 10;

        // Unlike the fireball, every bug keeps only the sign and size of x, takes f as y and is
        // scaled to length 0.02. Example: (-1, 0.003) becomes about (-0.02, 0.00006).
        direction = new Vector2(direction.x, f).normalized / 50;

        gameObject.transform.localPosition = burn_position;
    }

    void Update()
    {
        // подобрано для iPad
        if (O_Menu.menuLevel == 91)
            return;


        GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, O_M_Console.globalAlpha);

        // Залетел за пределы
        if (Mathf.Abs(pos.x) > 6)
            Destroy(gameObject);
        // Vertical bound applies only to bugs. Both bounds test pos as left by the previous frame.
        if ((Mathf.Abs(pos.y) > 3.5f))
            Destroy(gameObject);

        // Помер
        if (!isdead)
        {
            // Обновление статистики
            pos = gameObject.transform.position;
            rotate_speed = Time.deltaTime * 5.0f;
            gravity = new Vector2(0, -Time.deltaTime / 1000.0f);

            // Вращение
            if (direction.x < 0)
                gameObject.transform.RotateAround(Vector3.forward, rotate_speed);
            else
                gameObject.transform.RotateAround(Vector3.forward, -rotate_speed);

            // Передвижжение
            pos += (direction * Time.deltaTime) * 60;
            // At length 0.02 and deltaTime 0.016, the move above is 0.02 × 0.016 × 60 ≈ 0.019
            // units per frame, about 1.2 units per second.
            direction += gravity;

            // Выстрел
            if (Time.time - time > time_recharge)
            {
                Debug.Log(transform.position);
                // The second argument, -localPosition, points from the bug back toward its
                // parent's origin. Resetting time makes the next shot come time_recharge (3)
                // seconds later.
                minigame.fire(transform.position, -transform.localPosition);
                time = Time.time;
            }

            // Попал во щит 1
            if (Vector2.Distance(pos, O_MiniGame4.shields_pos[1]) < shield_rad ||
                Vector2.Distance(pos, O_MiniGame4.shields_pos[2]) < shield_rad ||
                Vector2.Distance(pos, O_MiniGame4.shields_pos[3]) < shield_rad)
            {

                // в центре второй
                if (Vector2.Distance(pos, O_MiniGame4.shields_pos[0]) > center_rad)
                {
                    // A shield hit only hides the bug and removes it after a second. isdead stops
                    // further moves and shots.
                    GetComponent<Renderer>().enabled = false;
                    Destroy(gameObject, 1);
                    isdead = true;
                }
            }

            // Попал в цветочек
            if (Vector2.Distance(pos, O_MiniGame4.shields_pos[0]) < center_rad)
            {
                for (int i = 0; i < 9; i++)
                {
                    if (O_MiniGame4.flowers_pos[i] == Vector3.zero) continue;
                    if (Vector2.Distance(O_MiniGame4.flowers_pos[i], pos) < 0.27f)
                    {
                        // Lowers the flower count and breaks that flower even though the bug was
                        // not fired by the player.
                        O_MiniGame4.flowers_left--;


                        O_MiniGame4.flowers_obj[i].AddComponent("O_Flower4");

                        GetComponent<Renderer>().enabled = false;
                        Destroy(gameObject, 1);
                        isdead = true;
                        O_MiniGame4.flowers_pos[i] = Vector3.zero;
                    }
                }
            }

            // Применяем полёт
            gameObject.transform.position = new Vector3(pos.x, pos.y, gameObject.transform.position.z);
        }
    }
}
