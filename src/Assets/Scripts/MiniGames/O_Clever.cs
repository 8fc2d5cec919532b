/*
 * Moves one piece of a mini-game as directed by another object, which calls one of three methods
 * each frame: pull toward an anchor while touched, push away, or ease back. Entering the touched
 * state swaps in the highlight material and plays one of two herb sounds at random. The other two
 * states restore the normal material. Once O_MiniGame3.levelBeh reads 310, Update lets the piece
 * fall and spin after a random delay.
 */
using UnityEngine;

public class O_Clever : MonoBehaviour {

    public Material matLight;
    public Material mat;

    public bool isClever4 = false;

    private bool highlight = false;
    public Vector3 anchorPosClever;
    public Vector3 viewPosMouse;
    public Vector3 curPosClever; //vrednost s predydushego raza for one movement
    public Vector3 pushPosClever;

    /// <summary>
    /// Last movement state: 1 touched, 2 pushed, 3 returning.
    /// </summary>
    private int direct = 0;

    private float rnd_speedrotate;
    private float rnd_startfall;
    private float rnd_speedfall;

    private bool the_end = false;
    private float dietime = 0;
    private Vector2 pos;
    private Vector2 gravity;

    private Vector2 direction;

    public void moveInTouch(GameObject gO, Vector3 curPosClever, ref Vector3 anchorPosClever)
    {

        if (!highlight)
        {
            gO.renderer.material = matLight;
            highlight = true;
            // The sound plays only on entering the touched state, not on repeated touch frames.
            if (direct != 1)
            {
                int rnd = Random.Range(0, 2);
                if (rnd == 1)
                    O_Audio.soundSource.PlayOneShot(O_Audio.herb1,1);
                else
                    O_Audio.soundSource.PlayOneShot(O_Audio.herb2,1);

            }
        }

        // Distances compare x and y only, because the Vector2 casts drop z. Each frame Slerp
        // covers a fraction deltaTime * 3 of the gap, about 0.05 at 60 frames per second, so the
        // motion slows as it nears the target.
        if (Vector3.Distance((Vector2)curPosClever, (Vector2)anchorPosClever) > 0.01f)
        {
            gO.transform.localPosition = Vector3.Slerp(curPosClever, anchorPosClever, Time.deltaTime * 3);
        }

        direct = 1;
    }

    public void moveOutTouch(GameObject gO, Vector3 curPosClever, Vector3 endPosClever, Vector3 pushPowerClever)
    {

        if (highlight)
        {
            gO.renderer.material = this.mat;
            highlight = false;
        }

        if (Vector3.Distance((Vector2)curPosClever, (Vector2)endPosClever) < 0.9f)
        {

            // Moves 0.02 units per frame at 60 frames per second, about 1.2 units per second, and
            // stops once the piece is 0.9 or more from endPosClever.
            gO.transform.Translate(Time.deltaTime * 60 * pushPowerClever.normalized * 0.02f, Space.World);
        }

        direct = 2;

    }

    public void moveBack(GameObject gO, Vector3 curPosClever, Vector3 endPosClever)
    {

        if (highlight)
        {
            gO.renderer.material = this.mat;
            highlight = false;
        }

        if (Vector3.Distance((Vector2)curPosClever, (Vector2)endPosClever) > 0.01f)
        {
            gO.transform.localPosition = Vector3.Slerp(curPosClever, endPosClever, Time.deltaTime * 3);
        }

        direct = 3;
    }

    void Start()
    {
        the_end = false;
        // Int arguments give ints: 100 to 149 degrees per second for the spin. rnd_startfall is a
        // delay of 0 to 0.5 seconds.
        rnd_speedrotate = Random.Range(100, 150);
        rnd_startfall = (Random.value / 2);
        rnd_speedfall = Random.Range(15, 40);
    }


    void Update()
    {

        // Latches the moment of the switch once, so the delay counts from there.
        if (O_MiniGame3.levelBeh == 310 && !the_end)
        {
            dietime = Time.time;
            the_end = true;
        }

        if (Time.time - dietime > rnd_startfall && the_end)
        {

            pos = this.gameObject.transform.position;
            // direction starts at zero, so each piece falls from rest and speeds up as gravity
            // accumulates every frame.
            gravity = new Vector2(0, -Time.deltaTime / 4);

            pos = pos +  direction * Time.deltaTime * 70;
            direction = direction + gravity;

            this.gameObject.transform.position = new Vector3(pos.x, pos.y, this.gameObject.transform.position.z);
            this.gameObject.transform.Rotate(Vector3.forward * Time.deltaTime * rnd_speedrotate);
        }
    }
}
