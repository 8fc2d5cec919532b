using UnityEngine;

// Spin of a menu diamond, added by Utilites.SetAnimDiam (tip 1, or -1 for diamR); its frames run on mat.diamBlue.
public class FX_MenuDiam : MonoBehaviour {
	
	public int tip = 1;
	
	void Update () {
		transform.Rotate( 0 , 0 , 20f*tip*Time.deltaTime );
	}
}
