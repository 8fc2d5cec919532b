/*
 * Animates a spawned flower or bonus sprite chosen by tip. Start picks a texture number and target
 * scale, creates a material and starts loading the texture. It then sets levelBeh to -10, which no
 * case handles, so Update idles until outside code sets levelBeh to 0 after Start. State 0 copies
 * tip into levelBeh, and the matching state runs its appearance animation until it reaches 99999.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class O_HO_Flower : MonoBehaviour {

	public	int				tip;
	public	int				levelBeh;
	/// <summary>
	/// Texture number used in the file name; for tip 1 it is 22 to 32, since integer Random.Range
	/// excludes 33.
	/// </summary>
	private	int				tipTex;

	private GameObject		sparks;
	public	float			scale2;
	private float			scale;
	private float			scaleD;
	private float			alpha;

	ParticleEmitter			emit1;

	public	Texture			tex;
	public	Material		mat;
	
	
	// Update is called once per frame
	void Update () {
		switch (levelBeh)
		{
		case 0:
			levelBeh = tip;
			break;
		case 1:
			scale = Utilites.CurveValue3(scale, scaleD, 1);
			gameObject.transform.localScale = new Vector3(scale, scale, scale);
			if (scale == scaleD)
				levelBeh = 99999;
			break;
		case 2:
			scale = Utilites.CurveValue3(scale, scaleD, 1);
			gameObject.transform.localScale = new Vector3(scale, scale, scale);
			// Tip 2 turns its light emitter on only once the growth finishes.
			if (scale == scaleD)
			{
				emit1.emit = true;
				levelBeh = 99999;
			}
			break;
		case 3:
		case 4:
		case 5:
		case 6:
		case 7:
			// Tips 3 to 7 snap straight to scale2 and fade in from transparent white.
			scale = scale2;
			gameObject.transform.localScale = new Vector3(scale, scale, scale);
			alpha = Utilites.CurveValue3(alpha, 1, 3);
			mat.color = new Color(1, 1, 1, alpha);
			if (alpha == 1)
				levelBeh = 99999;
			break;
		case 99999:
			break;
		}
	}
	private System.Collections.IEnumerator LoadHOTexture(int tip)
	{
		tip = (int)Utilites.FixValue(tip, 0, 100);
		string url = "file:///" + O_Menu.pathApplicationData + "/Load/Texture/HO" + tip + ".png";
		WWW www = new WWW(url);
		yield return www;
		mat.mainTexture = www.texture;
		tex = mat.mainTexture;
	}

	// Use this for initialization
	void Start() {
		levelBeh = -10;
		scale = 0;
		alpha = 0;
		mat = new Material(Shader.Find("Transparent/Diffuse"));
		gameObject.renderer.material = mat;
		switch (tip)
		{
		case 1:
			tipTex = UnityEngine.Random.Range(22, 33);
			scaleD = 1;
			break;
		case 2:
			tipTex = 53;
			scaleD = 0.7f;
			sparks = (GameObject)Instantiate(res.light1);
			sparks.transform.parent = gameObject.transform;
			sparks.transform.localPosition = new Vector3(-0.241f, -0.311f, 1.0f);
			emit1 = sparks.GetComponent("ParticleEmitter") as ParticleEmitter;
			emit1.emit = false;
			break;
		case 3:
			tipTex = 93;
			break;
		case 4:
			tipTex = 94;
			break;
		case 5:
			tipTex = 95;
			break;
		case 6:
			tipTex = 36;
			break;
		case 7:
			tipTex = 37;
			break;
		}
		StartCoroutine(LoadHOTexture(tipTex));
	}
}
