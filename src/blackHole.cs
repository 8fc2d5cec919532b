/*
 * Keeps a black hole sprite under the cursor at z 5 and fades it by the static alpha, which any
 * code can set and Start resets to 1.
 */
using UnityEngine;

public class blackHole : MonoBehaviour {
private Material mat;
public static float alpha = 0;
private Transform goTr;
private float x;
private float y;
private float z;
 	void Update () {
	x = O_Cursor.cursorTransform.localPosition.x;
	y = O_Cursor.cursorTransform.localPosition.y;
	z = 5;
	goTr.localPosition = new Vector3(x, y, z);
	alpha = Utilites.FixValue(alpha, 0, 1);
	// At alpha 1 the sprite is drawn at 90 percent opacity.
	mat.color = new Color(1, 1, 1, alpha*0.9f);
   }

 	void Start () {
	alpha = 1;
	goTr = gameObject.transform;
	mat = gameObject.renderer.material;
	}
 }
