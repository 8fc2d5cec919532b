/*
 * Keeps a two-emitter sparkle effect for three seconds, then destroys it. ApplyDamage only stops
 * both emitters from creating new particles, so existing ones play out before removal.
 */
using UnityEngine;


public class O_Sparkle : MonoBehaviour {
public float timeCreated = 0;
public float timeLife = 0;
public ParticleEmitter sparkle1;
public ParticleEmitter sparkle2;
public GameObject s1;
public GameObject s2;

 	void Update () {
	timeLife = Time.time - timeCreated;
	if (timeLife > 3){
		Destroy(gameObject);
		}
	
	}


void ApplyDamage(float damage){
	sparkle1.particleEmitter.emit = false;
	sparkle2.particleEmitter.emit = false;
	}



 void Start () {
	timeCreated = Time.time;
	// Needs children named Sparkle1 and Sparkle2, each carrying a ParticleEmitter.
	s1 = gameObject.transform.Find("Sparkle1").gameObject;
	s2 = gameObject.transform.Find("Sparkle2").gameObject;
	sparkle1 = s1.GetComponent("ParticleEmitter") as ParticleEmitter;
	sparkle2 = s2.GetComponent("ParticleEmitter") as ParticleEmitter;
	}
}
