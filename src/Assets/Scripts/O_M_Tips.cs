/*
 * Shows one numbered tip popup and keeps gameplay time frozen while it exists. Start picks a
 * picture, the popup position and a pointer arrow for the tip. The picture is either a PNG loaded
 * into a private material or a frame sheet from res.bonuses or res.spells. Update animates the
 * picture and arrow and steps levelBeh through 0 (wait for the picture), 10 (grow), 20 (wait for a
 * click), 99 (shrink) and 100 (clean up). Cleanup releases time, may open the next tip of a chain,
 * and destroys the popup.
 */
using UnityEngine;
using System.Collections;

public class O_M_Tips : MonoBehaviour 
{
	/// <summary>
	/// Selects the text, picture, placement, arrow, frame animation and follow-up tip; numbers
	/// without a case in Start use the default picture.
	/// </summary>
	public int tip;
	/// <summary>
	/// Size the popup grows to in state 10; it also scales the growth rate passed to CurveValue3.
	/// </summary>
	public float maxScale;
	/// <summary>
	/// Popup position; only some tips overwrite it in Start, the rest keep the inspector value.
	/// </summary>
	public float globalX;
	public float globalY;
	
	private float scale;
	private float scaleD;
	private float cadrTime;
	private float cadr;
	private float cadrOffset;
	private int levelBeh;
	
	//Objects
	private GameObject textOb;
	private GameObject arrowParent;
	private GameObject arrowChild;
	private GameObject plane;
	private GameObject chain;
	private GameObject bonus;
	
	/// <summary>
	/// True when the picture comes from a loaded file: state 0 then waits for tex1 and state 100
	/// destroys it. Bonus and spell planes clear it.
	/// </summary>
	private bool removeTex;
	public Texture tex1;
	public Material mat1;
	public GameObject[] princess = new GameObject[6];
	
	void Update () 
	{
		// Set every frame, so gameplay stays frozen until state 100 releases it.
		O_Gameplay.timeFreeze = true;
		FX();
		
		// Any menu level other than 100 puts the popup back into the shrinking state every frame,
		// whatever state it was in.
		if(O_Menu.menuLevel != 100)
		{
			levelBeh = 99;
		}
		
		switch(levelBeh)
		{
			case 0:
				// Starts growing once the file texture has arrived, or at once for sheet-based
				// pictures.
				if(tex1 != null || !removeTex)
				{
					levelBeh = 10;
				}
			break;
			case 10:
				// The state advances only when scale equals maxScale exactly; findMenuObClonesVar
				// sends it straight to shrinking.
				scale = Utilites.CurveValue3(scale, scaleD, 1.6f * maxScale);
				transform.localScale = new Vector3(scale, scale, scale);
				if(scale == maxScale)
				{
					levelBeh = 20;
				}
				if(O_Menu.findMenuObClonesVar)
				{
					levelBeh = 99;
				}
			break;
			case 20:
				// Any click closes the tip once it is fully grown.
				if(O_Cursor.wasClick)
				{
					levelBeh = 99;
				}
			break;
			case 99:
				// Shrinks to 0.01 rather than zero, and cleanup starts only when that value is
				// reached.
				scale = Utilites.CurveValue3(scale, 0.01f, 3.9f);
				transform.localScale = new Vector3(scale, scale, scale);
				if(scale == 0.01f)
				{
					levelBeh = 100;
				}
			break;
			case 100:
				// Releases everything the popup took: the menu's tip flag, the owned texture, the
				// time freeze and mat1, then the object itself.
				O_Menu.tipsHave = false;
				if(O_Menu.menuLevel == 100)
				{
					C_Other();
				}
				if(removeTex)
				{
					Destroy(tex1);
				}
				O_Gameplay.timeFreeze = false;
				Destroy(mat1);
				Destroy(gameObject);
			break;
		}
	}
	
	void FX()
	{
		// The plane rocks between -4 and 4 degrees about Z, one cycle about every 2.5 seconds.
		float wave = Mathf.Cos(Time.time * 2.5f);
		plane.transform.localEulerAngles = new Vector3(0, 0, wave * 4f);
		
		// The arrow shakes ±0.08 along its parent's X, so it moves along whatever direction
		// arrowParent was rotated to in Start.
		wave = Mathf.Cos(Time.time * 12f);
		arrowChild.transform.localPosition = new Vector3(wave * 0.08f, 0, 0);
		
		// Animated tips cycle sheet frames, and the second argument is the first frame: tip 25
		// shows frames 9 to 24 and tip 42 frames 33 to 65.
		switch(tip)
		{
			case 1:
			break;
			case 25:
				NextCadr(15f, 8f + 1f);
			break;
			case 31:
				NextCadr(7f, 24f + 1f);
			break;
			case 35:
				NextCadr(3f, 4f + 1f);
			break;
			case 42:
				NextCadr(7f, 32f + 1f);
			break;
			case 11:
			case 13:
			case 15:
			case 19:
			case 21:
			case 23:
				// Bonus tips use a 32-frame block after their offset; tip 11 with offset 96 cycles
				// frames 97 to 128.
				NextCadr(31f, 1f + cadrOffset);
			break;
		}
	}
	
	/// <summary>
	/// Advances at most one frame per 0.04 seconds and wraps cadr from lastCadr back to 0, so
	/// lastCadr + 1 frames repeat, starting at firstCadr.
	/// </summary>
	void NextCadr(float lastCadr, float firstCadr)
	{
		if(Time.time - cadrTime > 0.04f)
		{
			cadrTime = Time.time;
			cadr++;
			if(cadr > lastCadr)
			{
				cadr = 0;
			}
			Utilites.SetTextureCadr(plane, (int)(cadr + firstCadr), true);
		}
	}
	
	/// <summary>
	/// Started from Start: requests the named PNG from Load/Texture under the application data path
	/// and waits for it. The texture then goes onto mat1 and into tex1, which lets state 0 move on.
	/// </summary>
	IEnumerator LoadPlaneTexture(string texName)
	{
		tip = (int)Utilites.FixValue(tip, 0f, 100f);
		string url = "file:///" + O_Menu.pathApplicationData + "/Load/Texture/" + texName + ".png";
		WWW www = new WWW(url);
		yield return www;
		mat1.mainTexture = www.texture;
		tex1 = mat1.mainTexture;
	}
	
	/// <summary>
	/// Runs at cleanup to open the next tip of a sequence: 1 to 2 to 3 to 4, 6 to 7 and 8 to 9.
	/// Other tips open nothing.
	/// </summary>
	void C_Other()
	{
		switch(tip)
		{
			case 1:
				Create.Tips(2);
			break;
			case 2:
				Create.Tips(3);
			break;
			case 3:
				Create.Tips(4);
			break;
			case 6:
				Create.Tips(7);
			break;
			case 8:
				Create.Tips(9);
			break;
		}
	}
	
	/// <summary>
	/// Uses the shared bonus sheet instead of a file texture; offset selects the frame block that
	/// FX animates.
	/// </summary>
	void UseBonusPlane(float offset)
	{
		removeTex = false;
		plane.renderer.sharedMaterial = res.bonuses;
		plane.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
		cadrOffset = offset;
	}
	
	/// <summary>
	/// Uses the spell sheet, for tips 25, 31, 35 and 42, at a per-tip scale; FX animates its
	/// frames.
	/// </summary>
	void UseSpellPlane(float planeScale)
	{
		removeTex = false;
		plane.renderer.material = res.spells;
		plane.transform.localScale = new Vector3(planeScale, planeScale, planeScale);
	}
	
	void Start () 
	{
		O_Audio.SoundBonusSc();
		removeTex = true;
		
		textOb = gameObject.transform.Find("textOb").gameObject;
		chain = null;
		bonus = null;
		
		scale = 0;
		scaleD = maxScale;
		
		Utilites.U_Text(textOb, (string)text.tips["Tips" + tip]);
		
		float arrowX = 0;
		float arrowY = 0;
		float arrowAngle = 90f;
		bool hasArrow = false;
		
		arrowParent = gameObject.transform.Find("M_Tips/arrowParent").gameObject;
		// arrowParent is only a pivot: its own renderer is hidden, and the visible arrow is
		// arrowChild.
		arrowParent.renderer.enabled = false;
		arrowChild = gameObject.transform.Find("M_Tips/arrowParent/arrowChild").gameObject;
		plane = gameObject.transform.Find("M_Tips/plane").gameObject;
		plane.transform.localPosition = new Vector3(2f, 0, 0);
		
		// Each popup gets a new material that later receives the loaded texture; state 100
		// destroys it.
		mat1 = new Material(Shader.Find("Transparent/Diffuse"));
		plane.renderer.material = mat1;
		
		switch(tip)
		{
			case 1:
				StartCoroutine(LoadPlaneTexture("A1"));
				hasArrow = true;
				globalX = -12.18f;
				globalY = -7f;
				arrowX = 0;
				arrowY = -1.53f;
				arrowAngle = -90f;
			break;
			case 2:
				StartCoroutine(LoadPlaneTexture("A37"));
				hasArrow = true;
				arrowX = 0;
				arrowY = 1.21f;
			break;
			case 3:
				StartCoroutine(LoadPlaneTexture("A38"));
				hasArrow = true;
				arrowX = 0;
				arrowY = -1.39f;
				arrowAngle = -90f;
			break;
			case 4:
				StartCoroutine(LoadPlaneTexture("A62"));
				hasArrow = true;
				globalX = -6.26f;
				globalY = -4.359f;
				arrowX = 1.1f;
				arrowY = 1.419f;
				arrowAngle = 90f;
			break;
			case 5:
				StartCoroutine(LoadPlaneTexture("A36"));
				hasArrow = true;
				globalX = -9.52f;
				globalY = -4.26f;
				arrowX = 1.11f;
				arrowY = -1.61f;
				arrowAngle = 180f;
			break;
			case 6:
				StartCoroutine(LoadPlaneTexture("A47"));
			break;
			case 7:
				StartCoroutine(LoadPlaneTexture("A48"));
				hasArrow = true;
				globalX = -1.468f;
				globalY = -0.452f;
				arrowX = -1.85f;
				arrowY = -1.72f;
				arrowAngle = 198f;
			break;
			case 8:
				StartCoroutine(LoadPlaneTexture("A49"));
				hasArrow = true;
				arrowY = 1.394f;
			break;
			case 9:
				StartCoroutine(LoadPlaneTexture("A50"));
				hasArrow = true;
				globalX = -6.314f;
				globalY = -7.24f;
				arrowX = 1.272f;
				arrowY = -1.5f;
				arrowAngle = -90f;
			break;
			case 10:
				StartCoroutine(LoadPlaneTexture("A51"));
			break;
			case 11:
				UseBonusPlane(96f);
			break;
			case 12:
				StartCoroutine(LoadPlaneTexture("A52"));
			break;
			case 13:
				UseBonusPlane(128f);
			break;
			case 14:
				StartCoroutine(LoadPlaneTexture("A53"));
			break;
			case 15:
				UseBonusPlane(160f);
			break;
			case 16:
				StartCoroutine(LoadPlaneTexture("A51"));
			break;
			case 17:
				StartCoroutine(LoadPlaneTexture("A34"));
				hasArrow = true;
				arrowX = 1.84f;
				arrowY = -1.81f;
				arrowAngle = -90f;
			break;
			case 18:
				StartCoroutine(LoadPlaneTexture("A55"));
			break;
			case 19:
				UseBonusPlane(192f);
			break;
			case 20:
				StartCoroutine(LoadPlaneTexture("A56"));
			break;
			case 21:
				UseBonusPlane(224f);
			break;
			case 22:
				StartCoroutine(LoadPlaneTexture("A57"));
			break;
			case 23:
				UseBonusPlane(64f);
			break;
			case 24:
				StartCoroutine(LoadPlaneTexture("HO45"));
			break;
			case 25:
				UseSpellPlane(0.8f);
				hasArrow = true;
				arrowX = 4.61f;
				arrowY = -1.35f;
				arrowAngle = -90f;
			break;
			case 26:
				StartCoroutine(LoadPlaneTexture("A58"));
			break;
			case 27:
				StartCoroutine(LoadPlaneTexture("HO55"));
			break;
			case 28:
				StartCoroutine(LoadPlaneTexture("A13"));
				hasArrow = true;
				globalX = -7.36f;
				globalY = -7.26f;
				arrowX = 1.272f;
				arrowY = -1.5f;
				arrowAngle = -90f;
			break;
			case 29:
				StartCoroutine(LoadPlaneTexture("A60"));
			break;
			case 30:
				StartCoroutine(LoadPlaneTexture("HO53"));
			break;
			case 31:
				UseSpellPlane(0.7f);
				hasArrow = true;
				globalX = -6.3f;
				globalY = -6.13f;
				arrowX = 2.2f;
				arrowY = -1.6f;
				arrowAngle = -90f;
			break;
			case 32:
				StartCoroutine(LoadPlaneTexture("HO92"));
			break;
			case 33:
				StartCoroutine(LoadPlaneTexture("HO58"));
			break;
			case 34:
				StartCoroutine(LoadPlaneTexture("HO48"));
			break;
			case 35:
				UseSpellPlane(0.7f);
				hasArrow = true;
				globalX = -6.3f;
				globalY = -6.13f;
				arrowX = 2.16f;
				arrowY = -2.91f;
				arrowAngle = 0;
			break;
			case 36:
				StartCoroutine(LoadPlaneTexture("HO83"));
			break;
			case 37:
				StartCoroutine(LoadPlaneTexture("HO35"));
			break;
			case 38:
				StartCoroutine(LoadPlaneTexture("HO61"));
			break;
			case 39:
				StartCoroutine(LoadPlaneTexture("HO22"));
			break;
			case 40:
				StartCoroutine(LoadPlaneTexture("HO65"));
			break;
			case 41:
				StartCoroutine(LoadPlaneTexture("HO88"));
			break;
			case 42:
				UseSpellPlane(0.7f);
				hasArrow = true;
				arrowX = 3.03f;
				arrowY = -2.14f;
				arrowAngle = -45f;
			break;
			case 43:
				StartCoroutine(LoadPlaneTexture("HO70"));
			break;
			case 44:
			case 45:
				StartCoroutine(LoadPlaneTexture("HO74"));
			break;
			case 46:
				StartCoroutine(LoadPlaneTexture("HO87"));
			break;
			case 47:
				StartCoroutine(LoadPlaneTexture("HO54"));
			break;
			case 48:
				StartCoroutine(LoadPlaneTexture("HO91"));
			break;
			case 49:
			case 50:
				StartCoroutine(LoadPlaneTexture("HO48"));
			break;
			case 51:
				StartCoroutine(LoadPlaneTexture("HO84"));
			break;
			case 52:
				StartCoroutine(LoadPlaneTexture("A61"));
			break;
			case 53:
				StartCoroutine(LoadPlaneTexture("HO77"));
			break;
			case 54:
				StartCoroutine(LoadPlaneTexture("HO75"));
			break;
			case 55:
				StartCoroutine(LoadPlaneTexture("HO48"));
			break;
			default:
				StartCoroutine(LoadPlaneTexture("A63"));
			break;
		}
		
		transform.localPosition = new Vector3(globalX, globalY, 10f);
		
		// Tips without an arrow disable the whole arrow hierarchy. The others rotate the pivot by
		// arrowAngle (90 by default) and move it to arrowX, arrowY.
		if(hasArrow)
		{
			arrowParent.transform.localEulerAngles = new Vector3(0, 0, arrowAngle);
			arrowParent.transform.localPosition = new Vector3(arrowX, arrowY, 0);
		}
		else
		{
			arrowParent.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// Creates a field object through O_Level.C_FieldObject, passing tip as the last argument, then
	/// parents it to the popup at a fixed offset and the given scale.
	/// </summary>
	GameObject C_Bonus(int tip, float scale)
	{
		GameObject fieldObject = O_Level.C_FieldObject(0, 0, 3, tip);
		fieldObject.transform.parent = gameObject.transform;
		fieldObject.transform.localPosition = new Vector3(2.39f, -0.05f, 0);
		fieldObject.transform.localScale = new Vector3(scale, scale, scale);
		return fieldObject;
	}
}
