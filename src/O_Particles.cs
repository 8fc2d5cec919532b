/*
 * Drives several short-lived particle kinds chosen by tip: Start and Update each dispatch to the
 * matching StartN and O_ParticleN, and tips 2, 4 and 5 do nothing. Kind 1 grows, then shrinks
 * while rising. Kind 3 shrinks away, and kind 6 flickers random texture frames. Kind 7 flies to a
 * target object and, on arrival, grants the reward chosen by tip2. timeCr is set in Start, and
 * timeLife is recomputed from it every frame before dispatch.
 */
using UnityEngine;


public class O_Particles : MonoBehaviour{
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
public float xStart = 0;
public float yStart = 0;
public float zStart = 0;


private 	void Update(){
	dt = Time.deltaTime;
	timeLife = Time.time - timeCr;
	switch (tip){
		case 1:
			O_Particle1 ();
			break;
		case 2:
			break;
		case 3:
			O_Particle3 ();
			break;
		case 4:
			break;
		case 5:
			break;
		case 6:
			O_Particle6 ();
			break;
		case 7:
			O_Particle7 ();
			break;
		}
    }

void Start(){
	timeCr = Time.time;
	switch (tip){
		case 1:
			Start1 ();
			break;
		case 2:
			break;
		case 3:
			Start3 ();
			break;
		case 4:
			break;
		case 5:
			break;
		case 6:
			Start6 ();
			break;
		case 7:
			Start7 ();
			break;
		}
	
}

 	void O_Particle7 () {
        // Movement uses deltaTime*50, so the forward step of 0.08 gives 4 units per second toward
        // the target, with a drift of 1 unit per second along local down.
        dt = Time.deltaTime*50;
		// target must be set before the first Update; LookAt runs each frame, so the particle
		// keeps aiming at the target's current position.
		transform.LookAt(target.transform);
		transform.Translate(0, -0.02f*dt, 0.08f*dt);
		float distance = Vector3.Distance(transform.position, target.transform.position);
		switch (tip2){
			case 1001:
			case 1002:
				child.transform.localEulerAngles = new Vector3(0, 90, 90);
				break;
			// Other kinds reset the child to world-aligned rotation at the parent origin, then
			// push it 2*dt along world z, so the offset scales with frame time: about 1.67 units
			// at 60 fps.
			default:
				child.transform.eulerAngles = new Vector3(0, 0, 0);
				child.transform.localPosition = new Vector3(0, 0, 0);
				child.transform.Translate(0, 0, 2*dt);
				break;
			}
		// Within 0.2 units the reward is applied once, because the object is destroyed right
		// after; unlisted tip2 values still spark and vanish without a reward.
		if (distance < 0.2f){
			switch (tip2){
				case 100:
					O_Audio.soundSource.PlayOneShot(O_Audio.Dev05_EN);
					O_Gameplay.amountCouns++;
                    O_M_LevelResult.coinsFound++;
                    break;
				case 101:
					O_Audio.soundSource.PlayOneShot(O_Audio.Dev05_EN);
					// Both coin kinds count as one found coin, but 101 adds two to the total.
					O_Gameplay.amountCouns+=2;
					O_M_LevelResult.coinsFound++;
                    break;
                case 108:
					O_Audio.soundSource.PlayOneShot(O_Audio.bonusMana2);
                    O_Gameplay.amountMana+= 10;
					Create.FlyMana(O_M_Console.mana, 10);
					break;
                case 109:
					O_Audio.soundSource.PlayOneShot(O_Audio.Dev05_P);
					O_Gameplay.amountClover++;
                    break;
                case 110:  //TORCH
					O_Audio.soundSource.PlayOneShot(O_Audio.FX_CTLC);
					O_Gameplay.amountTorch++;
                    break;
                case 111: //Dagger
					O_Audio.soundSource.PlayOneShot(O_Audio.Dev02_EN);
					O_Gameplay.amountDagger++;
                   break;
                case 112:  //MagicStick
					O_Audio.soundSource.PlayOneShot(O_Audio.Dev04_P);
					O_Gameplay.amountMagicStick++;
                   break;
                case 200:
					O_Audio.soundSource.PlayOneShot(O_Audio.Dev05_EN );
					O_Gameplay.playerScoreTemp+= 1000;
                    break;
				case 701:
					O_Audio.soundSource.PlayOneShot(O_Audio.Dev05_P);
					// Tips 701 to 704 set their stock to 10 instead of adding to it.
					O_Gameplay.amountLeaf = 10;
					break;
				case 702:
					O_Audio.soundSource.PlayOneShot(O_Audio.Dev02_EN);
					O_Gameplay.amountClover = 10;
					break;
				case 703:  //TORCH
					O_Audio.soundSource.PlayOneShot(O_Audio.FX_CTLC);
					O_Gameplay.amountFlower = 10;
					break;
				case 704:  //MagicStick
					O_Audio.soundSource.PlayOneShot(O_Audio.Dev04_P);
					O_Gameplay.amountMagicStick = 10;
					break;
				case 705:
				case 706:
				case 707:
				case 708:
				case 709:
				case 710:
					O_Audio.soundSource.PlayOneShot(O_Audio.FX_Coff);
					break;
					
                case 1001:
                    O_Gameplay.playerScoreTemp +=125;
                    O_Audio.SoundFlyObjectScore();
                   break;
                case 1002:
                    O_Gameplay.playerScoreTemp +=625;
                    O_Audio.SoundFlyObjectScore();
                    break;
				case 5000:
					O_Audio.soundSource.PlayOneShot(O_Audio.FX_Coff);
					break;
				}
			Create.Sparks(gameObject, 100);
			Destroy(gameObject);
			}
		}


 	void Start7 () {
		timeCr = Time.time;
		// Needs a child named child; Find returns null otherwise and the .gameObject access
		// throws.
		child = gameObject.transform.Find("child").gameObject;
		O_Audio.SoundBonusSc();
		xStart = transform.localPosition.x;
		yStart = transform.localPosition.y;
		zStart = transform.localPosition.z;
		}
	
	

 	void O_Particle6 () {
		timeLife = (Time.time - timeCr);
		// Integer Range picks frame 1, 2 or 3 anew each frame, which flickers the texture until
		// 0.3 seconds have passed.
		int r = Random.Range (1, 4);
		Utilites.SetTextureCadr(gameObject, r);
		if (timeLife > 0.3f){
			Destroy(gameObject);
			}
		}

 	void Start6 () {
		timeCr = Time.time;
		scale = 1.0f;
		// Kind 6 starts at full size, stretched 1.4 times vertically.
		transform.localScale = new Vector3(scale, scale*1.4f, scale);
		}

 	void O_Particle3 () {
		scale = Utilites.CurveValue3(scale, 0.0f, 3.2f);
		transform.localScale = new Vector3(scale, scale, scale);
		// Removal waits for CurveValue3 to bring scale to exactly 0.
		if (scale == 0){
			Destroy(gameObject);
			}
		}

 	void Start3 () {
		scale = 1.0f;
		transform.localScale = new Vector3(scale, scale, scale);
		}

 	void O_Particle1 () {
		// For the first 0.7 seconds scale eases toward 0.6, then toward 0, while the particle
		// rises 1 unit per second; it is destroyed at 1.4 seconds.
		if (timeLife < 0.7f){ 
			delta1 = 0.6f;
			}else{ 
			delta1 = 0.0f;
			}
		scale = Utilites.CurveValue3(scale, delta1, 1.6f);
		transform.Translate(0, 1*dt, 0);
		transform.localScale = new Vector3(scale, scale, scale);
		if (timeLife > 1.4f){
			Destroy(gameObject);
			}
		}

 	void Start1 () {
		timeCr = Time.time;
		// Kind 1 starts small at 0.2, so the first phase visibly grows it.
		scale = 0.2f;
		transform.localScale = new Vector3(scale, scale, scale);
		}




/// <summary>
/// Any damage removes the particle at once, whatever its kind.
/// </summary>
void ApplyDamage(float damage){
	Destroy(gameObject);
}


 
}
