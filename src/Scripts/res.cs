/*
 * Loads shared prefabs, materials and animation clips from Resources once in Start and keeps them
 * in static fields, so other scripts reach them through the class rather than through a component
 * reference. It also builds a template quad with Create.PlaneSimple, hides it, and clones it into
 * bonus slots 0 to 8, which all share the bonuses material. The fields stay null until Start has
 * run.
 */
using UnityEngine;

public class res : MonoBehaviour {
	//prefabs
	public static GameObject[] bonus = new GameObject[10];
	public static GameObject level;
	public static GameObject plane;
	public static GameObject butterflyHint;
	public static GameObject iceSplinter;
	public static GameObject butterflyArtifact;
	public static GameObject mNoMoved;
	public static GameObject mPage;
	public static GameObject mTips;
	public static GameObject petardTrail;
	public static GameObject windTrail;
	public static GameObject sparkle;
	public static GameObject lighting;

	public static GameObject fireworks;
	public static GameObject sparks;
	public static GameObject sparks2;
	public static GameObject blast;
	public static GameObject sparksDew;
	public static GameObject sparksSnowFlake;
	public static GameObject sparksLeafGreen;
	public static GameObject sparksLeaf;
	public static GameObject sparksRainbow;
	public static GameObject sparksFlower;
	public static GameObject sparksClover;
	public static GameObject sparksMana;
	public static GameObject sparksHint;
	public static GameObject sparksTrail;
	public static GameObject fireSparks;
	public static GameObject light1;
	public static GameObject iceSplinters;
	public static GameObject fireCandle;
	public static GameObject bonus200;
	public static GameObject bonus1000;
	public static GameObject flashField;
	public static GameObject blackHole;

	public static GameObject sm_ReadyGo;
	public static GameObject sm_ArtifactFound;
	public static GameObject sm_Perfect;
	public static GameObject sm_FlyTime;
	public static GameObject sm_AccuracyAmateur;
	public static GameObject sm_AllCoinsFound;
	//special materials
	public static Material bonuses;
	public static Material animBee;
	public static Material animLadybug;
	public static Material spells;

	public static GameObject butterfly;

	public static AnimationClip flyButterfy;
	public static AnimationClip flyAnimation1;
	public static AnimationClip flyAnimation2;
	public static AnimationClip flyAnimation3;
	
	/// <summary>
	/// In Unity, Start runs after the Awake calls of the scene's objects, so code that reads these
	/// fields from its own Awake sees null.
	/// </summary>
	void Start () {
		plane = Create.PlaneSimple();
		// The template is deactivated together with its children so that it stays hidden while it
		// is used as the source for clones.
		plane.SetActiveRecursively(false);
		// Resources.Load returns null for a path it cannot find, and "as" gives null for an asset
		// of another type, so a bad path shows up later as a null field rather than here.
		level = Resources.Load("Prefabs/Level") as GameObject;
		// Passing typeof(Material) makes the load return only an asset of that type at the path.
		spells = Resources.Load("Menu/Texture/_FX/Spells", typeof(Material)) as Material;
		animLadybug = Resources.Load("Menu/Texture/_FX/animLadybug", typeof(Material)) as Material;
		animBee = Resources.Load("Menu/Texture/_FX/animBee", typeof(Material)) as Material;

		flyButterfy = Resources.Load("Animation/flyButterfy") as AnimationClip;
		flyAnimation1 = Resources.Load("Animation/flyAnimation1") as AnimationClip;
		flyAnimation2 = Resources.Load("Animation/flyAnimation2") as AnimationClip;
		flyAnimation3 = Resources.Load("Animation/flyAnimation3") as AnimationClip;

		butterflyHint = Resources.Load("Prefabs/Butterfly_Hint") as GameObject;
		butterflyArtifact = Resources.Load("Prefabs/Butterfly_Artifact") as GameObject;
		mNoMoved = Resources.Load("Prefabs/M_NoMoved") as GameObject;
		fireworks = Resources.Load("Prefabs/FX/Fireworks") as GameObject;
		sparks = Resources.Load("Prefabs/FX/Sparks") as GameObject;
		sparks2 = Resources.Load("Prefabs/FX/Sparks2") as GameObject;
		sparksDew = Resources.Load("Prefabs/FX/sparksDew") as GameObject;
		sparksSnowFlake = Resources.Load("Prefabs/FX/sparksSnowFlake") as GameObject;
		sparksLeafGreen = Resources.Load("Prefabs/FX/sparksLeafGreen") as GameObject;
		sparksHint = Resources.Load("Prefabs/FX/sparksHint") as GameObject;
		blast = Resources.Load("Prefabs/FX/Blast") as GameObject;
		fireSparks = Resources.Load("Prefabs/FX/fireSparks") as GameObject;
		light1 = Resources.Load("Prefabs/FX/light1") as GameObject;
		iceSplinters = Resources.Load("Prefabs/FX/iceSplinters") as GameObject;
		iceSplinter = Resources.Load("Prefabs/FX/iceSplinter") as GameObject;
		flashField = Resources.Load("Prefabs/FX/flashField") as GameObject;
		fireCandle = Resources.Load("Prefabs/FX/fireCandle") as GameObject; 

		sm_ReadyGo = Resources.Load("Prefabs/sm_ReadyGo") as GameObject;
		sm_ArtifactFound = Resources.Load("Prefabs/sm_ArtifactFound") as GameObject;
		sm_Perfect = Resources.Load("Prefabs/sm_Perfect") as GameObject;
		sm_FlyTime = Resources.Load("Prefabs/sm_FlyTime") as GameObject;
		sm_AccuracyAmateur = Resources.Load("Prefabs/sm_AccuracyAmateur") as GameObject;
		sm_AllCoinsFound = Resources.Load("Prefabs/sm_AllCoinsFound") as GameObject;
		mPage = Resources.Load("Prefabs/M_Page") as GameObject;
		mTips = Resources.Load("Prefabs/M_Tips") as GameObject;
		blackHole = Resources.Load("Prefabs/blackHole") as GameObject;

		petardTrail = Resources.Load("Prefabs/FX/PetardTrail") as GameObject;
		windTrail = Resources.Load("Prefabs/FX/windTrail") as GameObject;

		butterfly = Resources.Load("MG/butterfly") as GameObject;
		// Disables the renderers of the Plane01 and Sphere01 children on the loaded asset itself,
		// so instances made from butterfly afterwards copy the hidden state. If either child is
		// missing, FindChild returns null and reading .gameObject throws.
		GameObject go = butterfly.transform.FindChild("Plane01").gameObject;
		go.renderer.enabled = false;
		GameObject go2 = butterfly.transform.FindChild("Sphere01").gameObject;
		go2.renderer.enabled = false;

		sparksMana = Resources.Load("Prefabs/FX/sparksMana") as GameObject;
		sparksClover = Resources.Load("Prefabs/FX/sparksClover") as GameObject;
		sparksFlower = Resources.Load("Prefabs/FX/sparksFlower") as GameObject;
		sparksLeaf = Resources.Load("Prefabs/FX/sparksLeaf") as GameObject;
		sparksRainbow = Resources.Load("Prefabs/FX/sparksRainbow") as GameObject;
		sparksTrail = Resources.Load("Prefabs/FX/sparksTrail") as GameObject;
		
		sparkle = Resources.Load("Prefabs/FX/Sparkle") as GameObject;
		lighting = Resources.Load("Prefabs/FX/FX_Lighting_p") as GameObject;

		//SPECIAL MATERIALS
		bonuses = Resources.Load("Menu/Texture/bonuses", typeof(Material)) as Material;

		//SET MATERIALS
		for(int i = 0; i<=8; i++){
			// Each clone shares the bonuses material through sharedMaterial, so a change to that
			// material shows on every bonus, and each clone is set inactive and named bonus0 to
			// bonus8.
			bonus[i] = Object.Instantiate(plane) as GameObject;
			bonus[i].renderer.sharedMaterial = bonuses;
			bonus[i].active = false;
			bonus[i].name = "bonus"+i;
		}
		// Only bonus[1] gets the SetTextureCadr call with 33 and true, and only it is scaled to
		// half size; the others keep unit scale.
		Utilites.SetTextureCadr(bonus[1],33, true);
		bonus[1].transform.localScale = new Vector3(0.5f,0.5f,0.5f);
		// These two come from their own prefabs and are not clones of the template quad.
		bonus200 = Resources.Load("Bonuses/Prefabs/Bonus200") as GameObject;
		bonus1000 = Resources.Load("Bonuses/Prefabs/Bonus1000") as GameObject;
	}
}
