/*
 * Drives one clickable hidden object on the field. Start gives it its own transparent material,
 * tags it, adds a box collider and loads its texture from disk. Update then runs a state machine
 * keyed on levelBeh. In state 0 the object waits for O_Cursor.globalClickedObject to name it.
 * Effect then adds score and picks a reaction by tip: sounds, scale, a fly-away animation on a
 * child plane, particles and the next state. The later states animate colour, scale, rotation or
 * position each frame and usually finish in 99999, which does nothing.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class O_HO : MonoBehaviour {

	/// <summary>
	/// Current behaviour state read by Update. It starts at 0, the waiting-for-click state, and is
	/// changed by Effect or by the states themselves.
	/// </summary>
	private int			levelBeh;

	/// <summary>
	/// Selects both the reaction in Effect and the texture file HO&lt;tip&gt;.png loaded in Start.
	/// </summary>
	public	int			tip;
	/// <summary>
	/// Only the value 1 lowers O_LevelHO.amountNecHO on click; any other value just plays the
	/// effect.
	/// </summary>
	public	int			nec;					// -1 - optional
												// 1 - necessarily

	public	float		x;
	/// <summary>
	/// With x, these hold the base local position; the fall, shake and rise states rebuild
	/// transform.localPosition from them rather than reading the transform.
	/// </summary>
	public	float		y;
	public	float		z;
	/// <summary>
	/// Z rotation in degrees; grows in the fall states and eases to 0 in state 400.
	/// </summary>
	public	float		roll;
	/// <summary>
	/// With g, b and alpha, the tint written into mat.color by the colour states; Start applies
	/// them as the initial colour.
	/// </summary>
	public	float		r;
	public	float		g;
	public	float		b;
	public	float		alpha;
	public	float		scale;
	/// <summary>
	/// Target that scale eases toward. Start copies scale into it, so state 10 changes nothing
	/// unless Effect sets a new target.
	/// </summary>
	public	float		scaleD;
	/// <summary>
	/// Third argument to CurveValue3 in state 10; Effect resets it to 1 and sets 8 for the
	/// ice-splinter tips.
	/// </summary>
	public	float		scaleSpeed;

	public	Texture		tex;
	public	Material	mat;	
	/// <summary>
	/// Material whose texture offset state 500 steps; taken from the fly object's renderer for the
	/// bee and ladybug tips.
	/// </summary>
	public	Material	mat2;
	
	private GameObject	flyObj;
	private GameObject	sparks;
	private GameObject	sparks1;
	private GameObject	sparks2;
	private float		dt;
	/// <summary>
	/// Time stamp marking the start of a timed phase.
	/// </summary>
	private float		timeBeh;
	private float		xD;
	private float		yD;
	/// <summary>
	/// Shake amplitude in state 301, and target height in state 600.
	/// </summary>
	private float		delta;
	private float		texOffsetX;
	/// <summary>
	/// The emitters of the fire prefab's "fire" and "sparks" children; only the fire branch of
	/// Effect finds them, and state 101 switches them off.
	/// </summary>
	ParticleEmitter		emit1;
	ParticleEmitter		emit2;
	private Vector2		texOffset;
	
	// Update is called once per frame
	void Update () {
		// Cached once so every step in this frame uses the same frame time.
		dt = Time.deltaTime;
		switch (levelBeh)
		{
		case 0:
			O_Clicked();
			break;
		// Default post-click state; it ends only when CurveValue3 returns exactly scaleD.
		case 10:
			scale = Utilites.CurveValue3(scale, scaleD, scaleSpeed);
			transform.localScale = new Vector3(scale, scale, scale);
			if (scale == scaleD)
				levelBeh = 99999;
			break;
		// One-frame setup that stamps the start of the 1.6 s burn phase.
		case 100://object fading
			levelBeh = 101;
			timeBeh = Time.time;
			break;
		case 101://object fading
			// Colour eases toward black while alpha goes to 1; after 1.6 s the emitters stop and
			// the fall begins.
			r = Utilites.CurveValue3(r, 0, 1);
			g = Utilites.CurveValue3(g, 0, 1);
			b = Utilites.CurveValue3(b, 0, 1);
			alpha = Utilites.CurveValue3(alpha, 1, 1);
			mat.color = new Color(r, g, b, alpha);
			if (Time.time-timeBeh > 1.6f)//1,6 time after clicked fading is continued parachute
			{
				timeBeh = Time.time;
				O_Audio.soundSource.PlayOneShot(O_Audio.wood);
				levelBeh = 102;
				emit1.emit = false;
				emit2.emit = false;
			}
			break;
		case 102://parachute
			// Fall speed grows with time since the fall began: 0.5 s in, at dt 0.02, the step is
			// 0.5*0.02*8 = 0.08 units; at 1 s it is 0.16.
			y = y - (Time.time-timeBeh)*dt*8;
			transform.localPosition = new Vector3(x, y, z);
			// Spins at 60 degrees per second while falling; the state ends below y = -5.6.
			roll = roll + 60*dt;
			transform.localEulerAngles = new Vector3(0, 0, roll);
			if (y < -5.6f)
				levelBeh = 99999;
			break;
		case 200://erase (no fade, coin)
			// Colour goes to opaque white while scale eases to a fixed 0.8, replacing any earlier
			// target.
			r = Utilites.CurveValue3(r, 1, 3);
			g = Utilites.CurveValue3(g, 1, 3);
			b = Utilites.CurveValue3(b, 1, 3);
			alpha = Utilites.CurveValue3(alpha, 1, 3);
			mat.color = new Color(r, g, b, alpha);
			scaleD=0.8f;
			scale = Utilites.CurveValue3(scale, scaleD, 1);
			transform.localScale = new Vector3(scale, scale, scale);
			if (scale == scaleD)
				levelBeh = 99999;
			break;
		case 300://shake object fading flower
			levelBeh = 301;
			timeBeh = Time.time;
			break;
		case 301://shake object fading flower
			// Amplitude eases from its current value toward 0.02, and each frame a fresh random
			// offset in that range is added to the base position.
			delta = Utilites.CurveValue3(delta, 0.02f, 0.6f);
			xD = UnityEngine.Random.Range(-delta, delta);
			yD = UnityEngine.Random.Range(-delta, delta);
			transform.localPosition = new Vector3(x+xD, y+yD, z);
			if (Time.time-timeBeh > 1.6f)//1,6 time after clicked fading is continued parachute
			{
				timeBeh = Time.time;
				O_Audio.soundSource.PlayOneShot(O_Audio.wood);
				levelBeh = 302;
			}
			break;
		// Same accelerating fall and spin as state 102.
		case 302:
			y = y - (Time.time-timeBeh)*dt*8;
			transform.localPosition = new Vector3(x, y, z);
			roll = roll + 60*dt;
			transform.localEulerAngles = new Vector3(0, 0, roll);
			if (y < -5.6f)
				levelBeh = 99999;
			break;
		case 400://rotate & erase (no fade)
			r = Utilites.CurveValue3(r, 1, 3);
			g = Utilites.CurveValue3(g, 1, 3);
			b = Utilites.CurveValue3(b, 1, 3);
			alpha = Utilites.CurveValue3(alpha, 1, 3);
			mat.color = new Color(r, g, b, alpha);
			// Roll and scale use CurveValue rather than CurveValue3; the state ends only when both
			// reach their targets exactly.
			roll = Utilites.CurveValue(roll, 0, 2);
			transform.localEulerAngles = new Vector3(0, 0, roll);
			scaleD=0.8f;
			scale = Utilites.CurveValue(scale, scaleD, 2);
			transform.localScale = new Vector3(scale, scale, scale);
			if (roll == 0 && scale == scaleD)
				levelBeh = 99999;
			break;
		case 500:
			// Steps mat2's offset by 0.5 at most once per 0.04 s, roughly 25 steps a second; this
			// state has no exit.
			if (Time.time-timeBeh > 0.04f)
			{
				timeBeh = Time.time;
				texOffsetX += 0.5f;
				texOffset = new Vector2 (texOffsetX, 0);
				mat2.SetTextureOffset ("_MainTex", texOffset);
			}
			break;
		case 600:
			// Rises toward height delta, picked in Effect between 2.43 and 3.15, while shrinking
			// toward 0.1; ends when y equals delta.
			r = Utilites.CurveValue3(r, 1, 3);
			g = Utilites.CurveValue3(g, 1, 3);
			b = Utilites.CurveValue3(b, 1, 3);
			alpha = Utilites.CurveValue3(alpha, 1, 3);
			mat.color = new Color(r, g, b, alpha);
			scale = Utilites.CurveValue3(scale, 0.1f, 1);
			transform.localScale = new Vector3(scale, scale, scale);
			y = Utilites.CurveValue3(y, delta, 4);
			transform.localPosition = new Vector3(x, y, z);
			if (y == delta)
				levelBeh = 99999;
			break;
		case 700:
			r = Utilites.CurveValue3(r, 1, 3);
			g = Utilites.CurveValue3(g, 1, 3);
			b = Utilites.CurveValue3(b, 1, 3);
			// Keeps the colour white and fades alpha out; ends at alpha 0.
			alpha = Utilites.CurveValue3(alpha, 0, 3);
			mat.color = new Color(r, g, b, alpha);
			if (alpha == 0)
				levelBeh = 99999;
			break;
		case 800://candle
			r = Utilites.CurveValue3(r, 1, 3);
			g = Utilites.CurveValue3(g, 1, 3);
			b = Utilites.CurveValue3(b, 1, 3);
			// Fades to opaque white; ends at alpha 1.
			alpha = Utilites.CurveValue3(alpha, 1, 3);
			mat.color = new Color(r, g, b, alpha);
			if (alpha == 1)
				levelBeh = 99999;
			break;
		case 99999:
			break;
		}
	}
	private void O_Clicked()
	{
		// The shared click is cleared before handling, so it is consumed once.
		if (O_Cursor.globalClickedObject == gameObject)
		{
			O_Cursor.globalClickedObject = null;
			OnMouseDownUriy();
		}
	}
	void OnMouseDownUriy()
	{
		Effect();
		if (nec == 1)
		{
			// Only required objects lower the remaining count and are renamed HO_Founded.
			O_LevelHO.amountNecHO--;
			gameObject.name = "HO_Founded";
		}
	}
	private void Effect()
	{
		// Removes the collider added in Start, awards 100 points and sets default state 10 with
		// speed 1; the tip branches below may change levelBeh, scaleD or scaleSpeed.
		Destroy(GetComponent("BoxCollider"));
		O_Gameplay.playerScoreTemp += 100;
		levelBeh = 10;
		scaleSpeed = 1;
		// Branches that make their own sparks, or none, set this; otherwise the standard
		// Create.Sparks burst of type 100 runs at the end.
		bool skipSparks = false;
		switch (tip)
		{
		case 2:
		case 3:
		case 4:
			// Target scale 0 makes state 10 shrink the object away.
			scaleD = 0;
			O_LevelHO.LookForHOFlower(transform.localPosition.x, transform.localPosition.y);
			O_Audio.soundSource.PlayOneShot(O_Audio.BonusSc);
			break;
		case 5:
		case 6:
		case 7:
		case 8:
		case 9:
		case 10:
		case 11:
		case 12:
		case 13:
		case 14:
		case 15:
		case 16:
		case 17:
		case 18:
		case 19:
		case 20:
		case 21:
		case 92:
			// Scale is fixed at 0.4, so state 10 has nothing to do; the visible motion is the
			// animation on a child plane, with a spark trail attached to it.
			scale = 0.4f;
			scaleD = 0.4f;
			transform.localScale = new Vector3(scale, scale, scale);
			flyObj = C_Animation(res.flyButterfy, "FlyButterfy", 0);
			A_Sparks(flyObj, res.sparksTrail, 0);
			O_Audio.soundSource.PlayOneShot(O_Audio.BonusSc);
			break;
		case 22:
		case 23:
		case 24:
		case 25:
		case 26:
		case 27:
		case 28:
		case 29:
		case 30:
		case 31:
		case 32:
		case 33:
		case 34:
			O_Audio.soundSource.PlayOneShot(O_Audio.BonusSc);
			break;
		case 36:
		case 37:
			skipSparks = true;
			break;
		case 40:
		case 41:
		case 42:
		case 43:
		case 88:
		case 89:
			O_Audio.soundSource.PlayOneShot(O_Audio.fire);
			levelBeh = 100;
			// Fire prefab becomes a child 2 units along z; its two emitters are kept for state
			// 101.
			sparks = (GameObject)Instantiate(res.fireSparks);
			sparks.transform.parent = gameObject.transform;
			sparks.transform.localPosition = new Vector3(0.0f, 0.0f, 2.0f);
			sparks.name = "fireSparks";
			sparks1 = sparks.transform.Find("fire").gameObject;
			emit1 = sparks1.GetComponent("ParticleEmitter") as ParticleEmitter;
			sparks2 = sparks.transform.Find("sparks").gameObject;
			emit2 = sparks2.GetComponent("ParticleEmitter") as ParticleEmitter;
			break;
		case 44:
		case 45:
			O_Audio.soundSource.PlayOneShot(O_Audio.BonusSc);
			levelBeh = 300;//rotated object fading flower
			break;
		case 46:
			O_Audio.soundSource.PlayOneShot(O_Audio.BonusSc);
			levelBeh = 200;//object disappear object erase (no fade, coin)
			break;
		case 47:
			O_Audio.soundSource.PlayOneShot(O_Audio.BonusSc);
			scaleD = 0;
			skipSparks = true;
			Create.Sparks(gameObject, 102);
			break;
		case 35:
		case 49:
		case 50:
		case 51:
		case 52:
		case 55:
		case 56:
		case 57:
		case 58:
		case 59:
		case 72:
		case 73:
		case 74:
			O_Audio.soundSource.PlayOneShot(O_Audio.BonusSc);
			scale = 0.8f;
			scaleD = 0.8f;
			transform.localScale = new Vector3(scale, scale, scale);
			transform.localEulerAngles = new Vector3(0, 0, 0);
			flyObj = C_Animation(res.flyAnimation1, "flyAnimation1", 1);
			A_Sparks(flyObj, res.sparksTrail, 0);
			O_Audio.soundSource.PlayOneShot(O_Audio.BonusSc);
			break;
		case 0:
		case 1:
		case 48:
		case 77:
		case 78:
		case 79:
			skipSparks = true;
			// These tips also lower blackHole.alpha by 0.05 and use spark type 103.
			Create.Sparks(gameObject, 103);
			blackHole.alpha -= 0.05f;
			O_Audio.soundSource.PlayOneShot(O_Audio.BonusSc);
			scale = 0.4f;
			scaleD = 0.4f;
			transform.localScale = new Vector3(scale, scale, scale);
			transform.localEulerAngles = new Vector3(0, 0, 0);
			flyObj = C_Animation(res.flyAnimation2, "flyAnimation2", 1);
			A_Sparks(flyObj, res.sparksTrail, 0);
			O_Audio.soundSource.PlayOneShot(O_Audio.BonusSc);
			break;
		case 81:
		case 82:
			blackHole.alpha -= 0.05f;
			O_Audio.soundSource.PlayOneShot(O_Audio.BonusSc);
			scale = 0.4f;
			scaleD = 0.4f;
			transform.localScale = new Vector3(scale, scale, scale);
			transform.localEulerAngles = new Vector3(0, 0, 0);
			flyObj = C_Animation(res.flyAnimation2, "flyAnimation2", 1);
			A_Sparks(flyObj, res.sparksTrail, 0);
			O_Audio.soundSource.PlayOneShot(O_Audio.BonusSc);
			break;
		case 53:
			blackHole.alpha -= 0.05f;
			O_Audio.soundSource.PlayOneShot(O_Audio.BonusSc);
			// Light prefab child at (-0.241, -0.311, 1); state 400 then brings roll back to 0.
			levelBeh = 400;
			sparks = (GameObject)Instantiate(res.light1);
			sparks.transform.parent = gameObject.transform;
			sparks.transform.localPosition = new Vector3(-0.241f, -0.311f, 1.0f);
			break;
		case 54:
			blackHole.alpha -= 0.06f;
			O_Audio.soundSource.PlayOneShot(O_Audio.BonusSc);
			scaleD = 0;
			scaleSpeed = 8;
			sparks = (GameObject)Instantiate(res.iceSplinters);
			sparks.transform.parent = gameObject.transform;
			sparks.transform.localPosition = new Vector3(0.0f, 0.0f, 1.0f);
			O_Audio.soundSource.PlayOneShot(O_Audio.Piets05D);
			skipSparks = true;
			O_LevelHO.LookForHOFlower(transform.localPosition.x, transform.localPosition.y);
			break;
		case 60:
		case 61:
		case 62:
		case 63:
			O_Audio.soundSource.PlayOneShot(O_Audio.BonusSc);
			O_Audio.soundSource.PlayOneShot(O_Audio.ladybug);
			scale = 0.56f;
			scaleD = 0.56f;
			transform.localScale = new Vector3(scale, scale, scale);
			// Turned -90 degrees about z before the ladybug animation starts.
			transform.Rotate(0, 0, -90);
			flyObj = C_Animation(res.flyAnimation3, "flyAnimation3", 101);
			A_Sparks(flyObj, res.sparksTrail, 0);
			mat2 = flyObj.renderer.material;
			levelBeh = 500;//move ladybug
			break;
		case 68:
		case 69:
		case 70:
		case 71:
			O_Audio.soundSource.PlayOneShot(O_Audio.BonusSc);
			O_Audio.soundSource.PlayOneShot(O_Audio.bee);
			scale = 0.56f;
			scaleD = 0.56f;
			transform.localScale = new Vector3(scale, scale, scale);
			flyObj = C_Animation(res.flyAnimation3, "flyAnimation3", 100);
			A_Sparks(flyObj, res.sparksTrail, 0);
			mat2 = flyObj.renderer.material;
			levelBeh = 500;//move bee
			break;
		case 75:
		case 76:
			blackHole.alpha -= 0.05f;
			O_Audio.soundSource.PlayOneShot(O_Audio.fire);
			levelBeh = 100;//fire
			sparks = (GameObject)Instantiate(res.fireCandle);
			sparks.transform.parent = gameObject.transform;
			sparks.transform.localPosition = new Vector3(0.0f, 0.56f, 2.0f);
			sparks.name = "fireCandle";
			// The last assignment wins, so these tips run the candle fade of state 800.
			levelBeh = 800;//candle
			break;
		case 80:
			GameObject g = res.bonus[1];
			// The rescale is applied to the object held in res.bonus[1] before Create.FlyOb2 uses
			// it; this object's own renderer is then hidden.
			g.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
			Create.FlyOb2(gameObject, g, O_M_Console.bCoin, 101);
			O_Audio.soundSource.PlayOneShot(O_Audio.FX_Coin);
			gameObject.renderer.enabled = false;
			break;
		case 38:
		case 39:
			O_LevelHO.LookForHOFlower(transform.localPosition.x, transform.localPosition.y);
			O_Audio.soundSource.PlayOneShot(O_Audio.BonusSc);
			levelBeh = 700;//fading objects erase
			skipSparks = true;
			Create.Sparks(gameObject, 101);
			break;
		case 84:
		case 85:
		case 86:
			O_LevelHO.LookForHOFlower(transform.localPosition.x, transform.localPosition.y);
			O_Audio.soundSource.PlayOneShot(O_Audio.BonusSc);
			levelBeh = 700;//fading objects erase
			break;
		case 87:
			blackHole.alpha -= 0.05f;
			O_Audio.soundSource.PlayOneShot(O_Audio.BonusSc);
			// Random target height for the rise in state 600.
			delta = UnityEngine.Random.Range(2.43f, 3.15f);
			levelBeh = 600;//move sun
			sparks = (GameObject)Instantiate(res.light1);
			sparks.transform.parent = gameObject.transform;
			sparks.transform.localPosition = new Vector3(0.0f, 0.0f, -3);
			break;
		case 64:
		case 65:
		case 66:
		case 67:
		case 83:
		case 90:
		case 91:
			// Ice splinters appear while state 10 shrinks the object to 0 at speed 8.
			scaleD = 0;
			scaleSpeed = 8;
			sparks = (GameObject)Instantiate(res.iceSplinters);
			sparks.transform.parent = gameObject.transform;
			sparks.transform.localPosition = new Vector3(0.0f, 0.0f, 1.0f);
			O_Audio.soundSource.PlayOneShot(O_Audio.Piets05D);
			skipSparks = true;
			break;
		// Unlisted tips keep state 10 with the initial target and get only the score and the
		// standard sparks.
		default:
			break;
		}
		if (!skipSparks)
			Create.Sparks(gameObject, 100);
	}
	/// <summary>
	/// Pushes this object 10 units back along z from its base position and spawns res.plane as a
	/// child at the local origin. The child gets a material by tip: 100 bee, 101 ladybug, otherwise
	/// this object's own mat, set opaque white and shared. It then plays anName at speed 0.4 and
	/// hides the object's own renderer.
	/// </summary>
	private GameObject C_Animation(AnimationClip anClip, string anName, int tip)
	{
		transform.localPosition = new Vector3(x, y, z + 10);
		GameObject flyObj = (GameObject)Instantiate(res.plane);
		flyObj.transform.parent = gameObject.transform;
		flyObj.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		flyObj.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
		switch (tip)
		{
		case 100:
			flyObj.renderer.material = res.animBee;
			break;
		case 101:
			flyObj.renderer.material = res.animLadybug;
			break;
		default:
			mat.color = new Color(1, 1, 1, 1);
			flyObj.renderer.sharedMaterial = mat;
			break;
		}
		flyObj.name = anName;
		flyObj.AddComponent("Animation");
		flyObj.animation.AddClip(anClip, anName);
		flyObj.animation[anName].speed = 0.4F;
		flyObj.animation.Play(anName);
		gameObject.renderer.enabled = false;
		return flyObj;
	}
	private void A_Sparks(GameObject parent, GameObject spark, int tip)
	{
		// Spawns the prefab as a child named "sparks" at the parent's local origin with no
		// rotation.
		GameObject sparks = (GameObject)Instantiate(spark);
		sparks.transform.parent = parent.transform;
		sparks.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		sparks.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
		sparks.name = "sparks";
	}
	private System.Collections.IEnumerator LoadHOTexture(int tip)
	{
		// Passes tip through Utilites.FixValue with bounds 0 and 100 and builds a file URL under
		// O_Menu.pathApplicationData; once WWW finishes, the texture goes onto mat and is kept in
		// tex.
		tip = (int)Utilites.FixValue(tip, 0, 100);
		string url = "file:///" + O_Menu.pathApplicationData + "/Load/Texture/HO" + tip + ".png";
		WWW www = new WWW(url);
		yield return www;
		mat.mainTexture = www.texture;
		tex = mat.mainTexture;
	}
	// Use this for initialization
	void Start () {
		// Makes state 10 a no-op unless Effect sets a new target.
		scaleD = scale;
		// A new material per object, so colour changes here affect only this object.
		mat = new Material(Shader.Find("Transparent/Diffuse"));
		mat.color = new Color (r, g, b, alpha);
		gameObject.renderer.material = mat;
		gameObject.tag = "fieldObject";
		gameObject.AddComponent("BoxCollider");
		StartCoroutine(LoadHOTexture(tip));
	}
}
