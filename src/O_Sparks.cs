/*
 * Emits sparks for 0.6 seconds, then turns emission off and destroys the object two seconds later
 * so live particles can fade.
 */
using UnityEngine;

public class O_Sparks : MonoBehaviour {
public float timeCreated = 0;
public float timeLife = 0;
 
 	void Update () {
	timeLife = Time.time - timeCreated;
	if (timeLife > 0.6){
		ParticleEmitter p = gameObject.GetComponent("ParticleEmitter") as ParticleEmitter;
		p.emit = false;
		Destroy(gameObject, 2);
		}
   }


 	void Start () {
	timeCreated = Time.time;
	}
 }
