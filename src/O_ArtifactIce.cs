/*
 * Animates an ice artifact whose phase is the static levelBeh, so every instance shares it and
 * each Start resets it to 0. Outside code moves the phase to 100. The ice then shakes for two
 * seconds, falls and spins away with growing speed, and is destroyed once it is below y -24. An
 * ice splinter child is shown whenever levelBeh is above 0.
 */
using UnityEngine;


public class O_ArtifactIce : MonoBehaviour
{
public static int levelBeh = 0;
private float xD = 0;
private float yD = 0;
private float x = 0;
private float y = 0;
private float z = 0;
private float timeCr = 0;
private float rollD = 0;
private float delta = 0;
private Transform goTr;
private GameObject iceSplinter;

void Update () {
	Utilites.EntityAlpha(gameObject, O_Level.globalAlpha);
	// The splinter child follows levelBeh: it is active for any phase above 0 and hidden at 0.
	if (!iceSplinter.active && levelBeh > 0){
		iceSplinter.SetActiveRecursively(true);
		}
	if (iceSplinter.active && levelBeh == 0){
		iceSplinter.SetActiveRecursively(false);
		}
	
	switch(levelBeh){
		case 0:
			break;
		case 100:  // тряска перед удалением
			timeCr = Time.time;
			levelBeh = 110;
			break;
		case 110:  //тряска перед удалением
			if (Time.time - timeCr > 2){
				levelBeh = 120;
				timeCr = Time.time;
				}
			xD = Random.Range(-0.1f, 0.1f);
			yD = Random.Range(-0.1f, 0.1f);
			// Offsets are drawn fresh each frame around the stored x and y, so the jitter never
			// drifts away from the start point.
			goTr.localPosition = new Vector3(x+xD, y+yD, z);
			break;
		case 120:  //Улетает
			// delta is negative and grows in size, e.g. -0.5 half a second in, so y then drops 4
			// units per second and the spin speeds up at the same rate.
			delta = timeCr - Time.time;
			goTr.Rotate(0, 0, 6*delta*rollD*Time.deltaTime);
			y -= -Time.deltaTime*(delta*8);
			goTr.localPosition = new Vector3(x, y, z);
			if (y < -24){
				levelBeh = 200;
				}
			break;
		case 200:  //Удаляется
			Destroy (gameObject);
			break;
		}
	
}
 	void Start () {
        gameObject.SetActiveRecursively(true);
		levelBeh = 0;
		goTr = gameObject.transform;
		gameObject.renderer.material = mat.artifactIce;
		x = goTr.localPosition.x;
		y = goTr.localPosition.y;
		z = goTr.localPosition.z;
		// Integer Range gives a spin factor from -140 to 139; its sign sets the roll direction.
		rollD = Random.Range(-140, 140);
		iceSplinter = (GameObject)Instantiate(res.iceSplinter);
		iceSplinter.transform.parent = goTr;
		iceSplinter.transform.localPosition = new Vector3(0, 0, -0.44f);
		iceSplinter.SetActiveRecursively(false);
		}
}
