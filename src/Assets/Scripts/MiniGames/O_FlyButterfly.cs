/*
 * Plays a butterfly model's idle animation at 0.8 speed, starting one unit farther along z. It
 * pulses the flytarget child's x scale between 0.6 and 1.0 with PingPong, and destroys itself once
 * no animation is playing.
 */
using UnityEngine;

public class O_FlyButterfly : MonoBehaviour
{
    GameObject flyTarget;
    GameObject sphere;

	void Start ()
	{
	   sphere = gameObject.transform.Find("Sphere01").gameObject;
	    flyTarget = gameObject.transform.Find("Sphere01/flytarget").gameObject;

	    gameObject.animation["idle"].speed = 0.8f;
	    gameObject.transform.position += new Vector3(0, 0, 1f);
	}

	void Update ()
	{

	    flyTarget.transform.localScale = new Vector3(0.6f + Mathf.PingPong(Time.time * 3, 0.4f), flyTarget.transform.localScale.y);


	    if (!gameObject.animation.isPlaying)
	    {
            Destroy(gameObject);
	    }
	}
}
