/*
 * Plays a page object's idle animation after a delay chosen by tip, then destroys the page texture
 * and the object two seconds after the animation starts; Start also hides the renderer of every
 * descendant whose name starts with Box.
 */
using UnityEngine;

public class O_M_Page : MonoBehaviour 
{ 
	public  float timeCreated;
	public  float timeCreated2;
	public  float timeLife;
	public  float timeDelay;
	
	public	GameObject body; 
	public	GameObject page;
	
	public	AnimationClip clip; 
	
	public	int tip;
	
	public	static bool startAnim; 
	public	static bool have;
	
	private	bool animWasStart;
	
	void Update() 
	{ 	
		// Until the delay passes, timeCreated is kept at the current time, so the two-second life
		// counts from when idle begins; tip 1 waits 0.9 s, tip 2 waits 3.5 s, and any other value
		// waits 0.01 s.
		if( !animWasStart && Time.time - timeCreated2 > timeDelay )
		{
			body.animation.Play( "idle" );
			animWasStart = true;
		}
		else if ( !animWasStart )
		{
			timeCreated = Time.time;
		}

		timeLife = Time.time - timeCreated; 

		if( timeLife > 2 )
		{
			Destroy( page.renderer.material.mainTexture );
			Destroy( gameObject );
		}
	} 
	
	 
	void Start() 
	{ 
		have = true;
		animWasStart = false;
		
		timeCreated = Time.time;
		
		timeCreated2 = Time.time;
		
		startAnim = false;

	    page = transform.Find( "M_Page/Page" ).gameObject;		 
		Boxes( gameObject );		

		body = transform.Find( "M_Page" ).gameObject; 
		
		body.animation[ "idle" ].speed = 0.9f;
	
		switch ( tip )
		{
			case 1: timeDelay = 0.9f;
			break;
			
			case 2: timeDelay = 3.5f;
			break;
			
			default: timeDelay = 0.01f;
			break;
		}
	}  
	
	/// <summary>
	/// Recurses through all descendants; every descendant name needs at least three characters for
	/// Substring( 0, 3 ).
	/// </summary>
	public	static void Boxes( GameObject obj )
	{		
		GameObject child;		

		foreach ( Transform t in obj.transform )
		{
			child = t.gameObject;
		
			if ( child.name.Substring( 0, 3  ) == "Box" )
			{	
				child.renderer.enabled = false;
			}
			
			Boxes( child );
		}	
	}
}
