/*
 * Runs one flower of O_MiniGame2. Update drives a small state machine in level: it waits a random
 * delay, grows to scale 1.2, becomes touchable through isEnable, then pulses between about 1.1 and
 * 1.2. It sways on every frame. It also watches two static signals on O_MiniGame2. When breakstab
 * is set, the flower shakes around anchorPos, then spins and falls, and is destroyed between 3 and
 * 4 seconds after startbreakstab. When newstab is set, it emits sparks once, waits a second,
 * shrinks and is destroyed after 1.7 seconds.
 */
using UnityEngine;

public class O_Flower : MonoBehaviour
{
    public bool isTarget = false;


    /// <summary>
    /// Rest position that the breakstab shake jitters around.
    /// </summary>
    public Vector3 anchorPos;


    public Material mat;
    public int type;


    float swayPhase;
    float breathPhase;

    /// <summary>
    /// State: 0 wait, 1 grow, 2 enable, 3 pulse.
    /// </summary>
    int level = 0;

    float rnd_startfall;
    float rnd_speedrotate;
    float rnd_speedfall;

    public float burntime;
    public float rnd;
    public bool isEnable;

    float pulse = 1.2f;
    float pulseStep = 1;

    Vector2 pos;
    /// <summary>
    /// Never assigned, so the fall starts from zero speed and gains only from gravity.
    /// </summary>
    Vector2 direction;
    Vector2 gravity;

    bool sparks = true;

    /// <summary>
    /// Moves pulse by 0.001 per call and reverses at the bounds. It can overshoot to 1.201 or
    /// 1.099. Going from 1.2 down to 1.1 takes about 100 frames, so the rate depends on frame rate.
    /// </summary>
    float Pulse()
    {
        pulse += pulseStep*0.001f;
        if (pulse > 1.2f) pulseStep = -1;
        if (pulse < 1.1f) pulseStep = 1;
        return pulse;
    }

    /// <summary>
    /// Returns an angle of sin(phase)/20 × deltaTime and advances the phase 0.02 per call.
    /// </summary>
    float Sway(GameObject go)
    {
        float f = Mathf.Sin(swayPhase);
        swayPhase += 0.02f;
        return f / 20 * Time.deltaTime;
    }

    Vector3 Breath(GameObject go)
    {
        float f = Mathf.Sin(this.breathPhase) / 30 + 0.9f;
        this.breathPhase += 0.02f;
        Vector3 v = new Vector3(f, f, f);
        return v;
    }

    void Start()
    {
        // Integer Random.Range excludes its max, so the spin rate is 100 to 149 and the fall value
        // is 15 to 39.
        rnd_speedrotate = Random.Range(100, 150);
        rnd_startfall = Random.value / 2;
        rnd_speedfall = Random.Range(15, 40);
        burntime = Time.time;
        rnd = Random.Range(0.0f, 1.5f);
        // Deriving the sway phase from rnd_startfall sets flowers swaying out of step.
        // rnd_startfall (0 to 0.5) also delays each flower's shake cutoff below.
        swayPhase = rnd_startfall * 10;
    }

    void Update()
    {
        gameObject.transform.RotateAround(Vector3.forward, Sway(gameObject));

        switch (level)
        {

            // Ждём рандомное время
            case 0:
                // Waits rnd seconds (0 to 1.5) after Start before growing.
                if (Time.time - burntime > rnd) level = 1;
                break;

            // Увеличиваемся
            case 1:
                if (gameObject.transform.localScale.x < 1.2f)
                {
                    // Eases the x scale toward 1.2, with z held at 1. The state stays here until x
                    // is at least 1.2.
                    float val = Utilites.CurveValue3(gameObject.transform.localScale.x, 1.2f, 2);
                    gameObject.transform.localScale = new Vector3(val, val, 1);
                }
                else
                {
                    level = 2;
                }
                break;

            // Включаемся, можно трогать
            case 2:
                isEnable = true;
                level = 3;
                break;


            case 3:
                float f3_ = Pulse();
                // The two-argument Vector3 sets z to 0 while pulsing.
                gameObject.transform.localScale = new Vector3(f3_, f3_);
                break;
        }





        // Разбиться на части
        if (O_MiniGame2.breakstab)
        {
            // Cleared on every frame of a break, so the flower cannot be touched even though it
            // passed state 2.
            isEnable = false;

            // Вибрация
            if (Time.time - O_MiniGame2.startbreakstab - rnd_startfall < 0.7f)
            {
                // Shakes until 0.7 s plus this flower's rnd_startfall after the break. Example:
                // rnd_startfall 0.3 shakes until 1.0 s. Each frame draws a fresh offset of up to
                // ±0.1, scaled by curve.
                float curve = Utilites.CurveValue(0.8f, 0, 1);
                float val1 = Random.Range(-0.1f, 0.1f) * curve;
                float val2 = Random.Range(-0.1f, 0.1f) * curve;
                gameObject.transform.localPosition = new Vector3(anchorPos.x + val1, anchorPos.y + val2, anchorPos.z);
            }
            else if (Time.time - O_MiniGame2.startbreakstab < 3)
            {
                gameObject.transform.Rotate(Vector3.forward*Time.deltaTime* rnd_speedrotate);


                // Обновление статистики
                pos = gameObject.transform.position;
                // Downward pull of deltaTime/4 per frame, added after each move.
                gravity = new Vector2(0, -Time.deltaTime / 4);


                // Передвижжение
                pos += (direction * Time.deltaTime) * 70;
                direction += gravity;

                gameObject.transform.position = new Vector3(pos.x, pos.y, gameObject.transform.position.z);
            }
            else if (Time.time - O_MiniGame2.startbreakstab < 4)
            {
                Destroy(gameObject);
            }
        }

        // Новый стаб
        if (O_MiniGame2.newstab)
        {
            // The sparks flag makes Create.Sparks run only once per flower.
            if (sparks)
            {
                Create.Sparks(gameObject, 100);
                sparks = false;
            }

            if (Time.time - O_MiniGame2.startnewstab < 1)
            {
            }

            else if (Time.time - O_MiniGame2.startnewstab < 1.7f)
            {
                // Between 1 and 1.7 s the Lerp factor (elapsed − 1) × 2 runs from 0 up to 1.4.
                // Unity clamps it at 1, so the scale reaches zero at 1.5 s. Lerping from the
                // current scale makes the shrink speed up. Example: at 1.25 s the scale halves
                // toward zero in that frame.
                gameObject. transform.localScale = Vector3.Lerp(transform.localScale, Vector3.zero, (Time.time - O_MiniGame2.startnewstab - 1)*2);
            }
            else
            {
                Destroy(gameObject);
            }

         }
        

    }
}
