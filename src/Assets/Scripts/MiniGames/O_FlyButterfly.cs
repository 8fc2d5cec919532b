using UnityEngine;

public class O_FlyButterfly : MonoBehaviour
{
    GameObject b;
    GameObject s;

	void Start ()
	{
	   s = gameObject.transform.Find("Sphere01").gameObject;
	    b = gameObject.transform.Find("Sphere01/flytarget").gameObject;

	    gameObject.animation["idle"].speed = 0.8f;
	    gameObject.transform.position += new Vector3(0, 0, 1f);
	}

	void Update ()
	{

	    b.transform.localScale = new Vector3(0.6f + Mathf.PingPong(Time.time * 3, 0.4f), b.transform.localScale.y);


	    if (!gameObject.animation.isPlaying)
	    {
            Destroy(gameObject);
	    }
	}
}
