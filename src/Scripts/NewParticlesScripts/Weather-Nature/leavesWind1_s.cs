/*
 * Alternates the ParticleEmitter's emission: it emits for one second, then pauses for a random
 * whole number of seconds from 10 to 19, repeating in each Update.
 */
using UnityEngine;

public class leavesWind1_s : MonoBehaviour {
	float time1 = 0;
	float time2 = 0;

	private ParticleEmitter pe;
	private bool enabled1;

	void Update () {
		if ( Time.time - time1 > time2 ){
			time1 = Time.time;
			if ( enabled1 == true ) { enabled1 = false; time2 = Random.Range( 10, 20); } else { enabled1 = true; time2 = 1;}
			pe.emit = enabled1;
		}
	}

	void Start () {
		pe = gameObject.GetComponent("ParticleEmitter") as ParticleEmitter;
	}
}
