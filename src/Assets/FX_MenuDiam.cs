using UnityEngine;

// Spins a menu diamond
public class FX_MenuDiam : MonoBehaviour {
	
	public int tip = 1;
	
	void Update () {
		transform.Rotate( 0 , 0 , 20f*tip*Time.deltaTime );
	}
}
