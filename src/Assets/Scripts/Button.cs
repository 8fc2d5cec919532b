/*
 * Holds a parent object reference and a static timestamp.
 */
using UnityEngine;

public class Button : MonoBehaviour{
    public GameObject parent;
    public static float timeCrMenuOb;
    
    void Update (){ 

    }
    
    void OnMouseDown(){
    }
    
     
    void Start(){

    }
}
