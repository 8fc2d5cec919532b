/*
 * Handles a flower struck in mini-game 4. For one second it jitters around its start position,
 * with a jitter radius rising and falling between 0 and about 0.05. It then falls with growing
 * speed. The object is destroyed 4 seconds after being scheduled, and its alpha follows the global
 * fade.
 */
using UnityEngine;

public class O_Flower4 : MonoBehaviour
{
    Vector2 pos;
    Vector2 bias;
    Vector3 anchor_pos;
    Vector2 direction;
    Vector2 gravity;
    int level = 0;
    float time;
    float curve;

    /// <summary>
    /// Triangle wave stepping 0.001 per call. Update calls it twice per frame, so it moves 0.002
    /// per frame.
    /// </summary>
    float curve_val()
    {
        t += d;
        if (t > 0.05f) d = -0.001f;
        if (t < 0) d = 0.001f;
        return t;
    }
    float f1;
    float t;
    float d = 0.001f;

    void Start()
    {
        direction = new Vector2(0, -0.01f);
        level = 1;
        time = Time.time;
        anchor_pos = transform.position;
    }
    void Update()
    {
        GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, O_M_Console.globalAlpha);


        Destroy(gameObject, 4);

        curve = curve_val();
        bias =  Random.insideUnitCircle * curve_val();

        switch (level)
        {
            case 1:
                transform.position = new Vector3(anchor_pos.x + bias.x, anchor_pos.y + bias.y , anchor_pos.z);
                if (Time.time - time > 1) level = 2;
                break;

            case 2:

                // Обновление статистики
                pos = gameObject.transform.position;
                gravity = new Vector2(0, -Time.deltaTime / 4);


                // Передвижжение
                pos += (direction * Time.deltaTime) * 70;
                direction += gravity;

                gameObject.transform.position = new Vector3(pos.x, pos.y, gameObject.transform.position.z);
                break;

            case 3:
                break;
        }
    }
}
