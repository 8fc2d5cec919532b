/*
 * Runs a collectible artifact on the level grid. Start binds it to the console artifact material
 * and starts a coroutine that loads its texture from disk. Update then waits until the four
 * fieldDim3 cells under the artifact are all zero. When they are, it clears the matching fieldDim2
 * cells, plays effects, hands a stripped copy to a fly-to-console animation and destroys itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class O_Artifact : MonoBehaviour
{
public int tip;
public int ix;
public int iy;
public int levelBehaviour = 0;

 	void Update () {
	switch(levelBehaviour){
	case 0:
		// Checks the 2x2 block from (ix, iy) to (ix+1, iy+1), so ix+1 and iy+1 must be valid
		// indices in both fields.
		if (O_Level.fieldDim3[ix, iy] == 0 && O_Level.fieldDim3[ix, iy+1] == 0 && O_Level.fieldDim3[ix+1, iy] == 0 && O_Level.fieldDim3[ix+1, iy+1] == 0){
			O_Level.fieldDim2[ix, iy] = 0;
			O_Level.fieldDim2[ix, iy+1] = 0;
			O_Level.fieldDim2[ix+1, iy] = 0;
			O_Level.fieldDim2[ix+1, iy+1] = 0;
			O_Audio.soundSource.PlayOneShot(O_Audio.Dev05_P);
			Create.Sparks(gameObject, 100);
			Create.ShortMessage(2, gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, -9.52f, -6.66f);
			C_Fly();
			Destroy(gameObject);
			}
		break;
	}
 }

void C_Fly (){
    GameObject target = null;
	GameObject copy = (GameObject)Instantiate(gameObject);
	// The copy is only a visual for the flight; removing its O_Artifact at once keeps the copy
	// from running this collect logic itself.
	DestroyImmediate (copy.GetComponent("O_Artifact"));
	// artifactHave ends up true only for tips 701 to 704, which each pick a console slot as the
	// flight target; every other tip leaves target null.
	O_Level.artifactHave = false;
	switch(tip){
		case 701:
			target = O_M_Console.bMagic1;
			O_Level.artifactHave = true;
			break;
		case 702:
			target = O_M_Console.bMagic2;
			O_Level.artifactHave = true;
			break;
		case 703:
			target = O_M_Console.bMagic3;
			O_Level.artifactHave = true;
			break;
		case 704:
			target = O_M_Console.bMagic4;
			O_Level.artifactHave = true;
			break;
        case 705:
        case 706:
        case 707:
        case 708:
        case 709:
        case 710:
			break;
		case 711:
			break;
		default :
			break;
		}
	
	switch(tip){
		case 711:
			Create.Butterfly_Artifact(gameObject);	
			break;
		default :
			// With a null target nothing flies, so tips 705 to 710 and unknown tips are collected
			// without an animation.
			if (target != null) Create.FlyOb2(gameObject, copy, target, tip);
			break;
		}
	Destroy(copy);
	}





IEnumerator LoadArtTexture(int tip) {
	// Start passes tip-700, so tip 703 gives 3 before FixValue with bounds 1 and 100, and the file
	// read is A3.png in Load/Texture under pathApplicationData.
	tip = (int)Utilites.FixValue(tip, 1, 100);
	string url = "file:///"+O_Menu.pathApplicationData+ "/Load/Texture/A"+tip+".png";
	print ("url "+url);
	WWW www = new WWW(url);
	// Waits for the WWW download to finish; the texture is then stored on O_Level and set on the
	// console artifact material that Start assigned to this renderer.
	yield return www;
	O_Level.artefTexture = www.texture;
	mat.M_ConsoleArtefact.mainTexture = O_Level.artefTexture;
}


 	void Start () {
		gameObject.SetActiveRecursively(true);
		levelBehaviour = 0;
		O_Level.artifactHave = true;
		gameObject.renderer.material = mat.M_ConsoleArtefact;
		StartCoroutine(LoadArtTexture(tip-700));
	}
}
