/*
 * Throws a splinter piece in a short arc. Start gives it a random sideways speed, upward speed and
 * spin, and Update moves it under a pull that grows with age. It is destroyed after one second.
 */
using UnityEngine;


public class O_PieceSplinter : MonoBehaviour
{
public int tip = 0;

private float pitch = 0;
private float yaw = 0;
private float roll = 0;
private float speed = 0;
private float x = 0;
private float y = 0;
private float dt = 0;
private float timeLife = 0;
private float timeCr = 0;
private float xSpeed = 0;
private float ySpeed = 0;
public float scale = 0;
public float z = 0;
Transform goTransform;


 	void Update () {
    dt = Time.deltaTime*1.2f;
	goTransform.Rotate(0, 0, yaw*dt*30);
	timeLife = (Time.time - timeCr);
	x += xSpeed*dt;
	// Vertical speed is ySpeed - 20*timeLife, so with ySpeed 3 the piece peaks at 0.15 seconds and
	// then falls ever faster.
	y += ySpeed*dt - timeLife*20*dt;
	goTransform.localPosition = new Vector3(x, y, z);
	if (timeLife > 1){
		Destroy(gameObject);
		}
	}

	void Start () {
	gameObject.SetActiveRecursively(false);
	gameObject.SetActiveRecursively(true);
	goTransform = gameObject.transform;
	timeCr = Time.time;
	xSpeed =  Random.Range(-1.2f, 1.2f);
	yaw =  Random.Range(-8, 8);
	ySpeed =  Random.Range(2.8f, 3.2f);
	// scale must be set before Start runs; left at its default 0, the piece has zero size.
	goTransform.localScale = new Vector3(scale, scale, scale);
	x = goTransform.localPosition.x;
	y = goTransform.localPosition.y;
	}


}
