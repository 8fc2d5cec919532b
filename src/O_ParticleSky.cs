/*
 * Moves a falling sky particle. Start picks a random spin and fall speed, and Update rotates and
 * lowers it each frame. It is destroyed once it passes y -3.8 or when it receives ApplyDamage.
 */
using UnityEngine;

public class O_ParticleSky : MonoBehaviour{
public int tip = 0;
public int tip2 = 0;
public float pitch = 0;
public float yaw = 0;
public float roll = 0;
public float speed = 0;
public float x = 0;
public float y = 0;
public float z = 0;
public float xSpeed = 0;
public float ySpeed = 0;
public float xD = 0;
public float yD = 0;
public float dt = 0;
public float timeFire = 0;
public float timeCr = 0;
public float timeLife = 0;
public float scale = 0;
public float alpha = 0;
public float delta1 = 0;
public float delta2 = 0;
public float xTarget = 0;
public float yTarget = 0;
public float zTarget = 0;
public GameObject target;
public GameObject child;
public GameObject particle;
private Transform goTransform;
public float xStart = 0;
public float yStart = 0;
public float zStart = 0;

private 	void Update(){
	// Scaling by 70 keeps the per-frame constants independent of frame rate; at speed -0.4 the
	// particle falls 0.4/50*70 = 0.56 units per second.
	dt = Time.deltaTime*70;
	goTransform.Rotate(pitch*dt, yaw*dt, roll*dt);	
	y += speed/50*dt;
	goTransform.localPosition = new Vector3(x, y, z);
	if (y < -3.8f){
		Destroy(gameObject);
	}
}

void Start(){
	goTransform = gameObject.transform;
	// Integer Range excludes the top value, so each spin rate is -2, -1, 0 or 1.
	pitch = Random.Range(-2, 2);
	yaw = Random.Range(-2, 2);
	roll = Random.Range(-2, 2);
	speed =  Random.Range(-0.6f, -0.2f);
	// The fall speed doubles as the uniform scale, so the scale magnitude tracks how fast the
	// particle falls.
	goTransform.localScale = new Vector3(speed, speed, speed);
	x = goTransform.localPosition.x;
	y = goTransform.localPosition.y;
	z = goTransform.localPosition.z;
	
}

void ApplyDamage(float damage){
	Destroy(gameObject);
}


}
