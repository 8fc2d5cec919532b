/*
 * Moves a menu clone toward a target in eased steps each frame. A clone placed off-centre slides
 * to the origin; once within 0.008 on both axes it becomes O_Menu.menuClone and clears
 * findMenuObClonesVar, so the menu switch resumes. A clone starting at the origin slides toward
 * the target set by WhatDirection and is destroyed after 0.9 seconds, clearing
 * findMenuObClones2Var.
 */
using UnityEngine;

public class O_MenuObClones : MonoBehaviour {
	
	public float timeCreated; 
	public float timeLife; 
	public float dirX,dirY;
	public float x,y,x2,y2,destX,destY,alpha;
	public float speed;
	public bool key = false;
	
	Transform gameObjectTransform;
	
	void Update () {
		timeLife = Time.time - timeCreated;
		Moved01();
	}
	
	void Alfed01 () {
		speed = 0.6f;
		gameObject.transform.localPosition = new Vector3(0,0,0);
		alpha = timeLife/speed;
		if (key == true) {
			transform.localScale = new Vector3(alpha,alpha,alpha);
			Utilites.EntityAlpha(gameObject,alpha);
		} else{
			
			Utilites.EntityAlpha(gameObject,1-alpha);
			transform.localScale = new Vector3(1-alpha,1-alpha,1-alpha);
		}
		
		if (timeLife > speed) Destroy(gameObject,0);
	}
	
	void Moved01(){
		float xD = Mathf.Abs(gameObjectTransform.localPosition.x);
		float yD = Mathf.Abs(gameObjectTransform.localPosition.y);

		if(key){
			if(xD<0.008F && yD<0.008F){
				O_Menu.menuClone = gameObject;
				O_Menu.findMenuObClonesVar=false;
			}
		}
		else
		{
			if (timeLife > 0.9) {
				Destroy(gameObject);
				O_Menu.findMenuObClones2Var=false;
			}
		}
				

		x=Utilites.CurveValue3(x,destX,18);
		y=Utilites.CurveValue3(y,destY,18);
		x2=x;
		y2=y;
		gameObjectTransform.localPosition = new Vector3(x2,y2,0);
	}
	/// <summary>
	/// Targets lie off-centre: Left sends x to 12, Right to -12, Up sends y to 10 and Down to -10;
	/// any other string keeps the current target.
	/// </summary>
	void WhatDirection (string direction) {
		
		switch (direction) {
		case"Left":
			destX = 12;
			destY = 0;
			break;
		case "Right":
			destX = -12;
			destY = 0;
			break;
		case "Up":
			destX = 0;
			destY = 10+0;
			break;
		case"Down":
			destX = 0;
			destY = -10;
			break;		
		}
		
	}
	
	void Start () {
		timeCreated = Time.time;
		gameObjectTransform = gameObject.transform;
		x = gameObjectTransform.localPosition.x;
		y = gameObjectTransform.localPosition.y;
		x2 = x;
		y2 = y;

		if (x==0 && y==0) {
			
		}else{
			key = true;
			destX = 0;
			destY = 0;
		}
	}
	
}
