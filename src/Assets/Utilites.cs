/*
 * Static helpers that other scripts call on GameObjects: copying and moving transforms, hiding by
 * zero scale or by deactivation, setting SpriteTextMesh text, walking child hierarchies
 * recursively, tinting meshes, picking sprite-sheet frames by rewriting mesh UVs, and easing
 * values toward targets. Several helpers use state held in other classes: DistanceZ moves
 * O_Menu.pivot, ShowMenu destroys O_Menu.menuClone, HS_CheatsButton reads O_Menu.cheats, and
 * RotateAnimDiam takes its frame number from mat.timeDiamCadr, which mat advances on a timer. The
 * movement and easing helpers scale by Time.deltaTime, so they give per-second rates only when
 * called once per frame.
 */
using UnityEngine;
using System.Collections;

public class Utilites : MonoBehaviour {
	
	void Update () {
	
	}
	
	void Start () {
	}
	
	/// <summary>
	/// Appends one line of C# source text to a fixed file path, built from the cursor's local x and
	/// y. AppendText creates the file if it is absent, so repeated calls collect one case line per
	/// call.
	/// </summary>
	public static void WriteFile(int flashCounter){
		string path = "c:\\111111111.txt";
		string text = "nothing";	
		float x = O_Cursor.cursor.transform.localPosition.x;
		float y = O_Cursor.cursor.transform.localPosition.y;
		
		// Invariant culture keeps '.' as the decimal mark on any locale, e.g. flashCounter 3, x
		// 1.5, y -2 gives "case 3:Create.Flash( 1.5f , -2f , 1.0f ,  0 , gameObject );break;".
		text = "case "+flashCounter+":Create.Flash( "+x.ToString(System.Globalization.CultureInfo.InvariantCulture)+"f , "+y.ToString(System.Globalization.CultureInfo.InvariantCulture)+"f , 1.0f ,  0 , gameObject );break;";	
		using (System.IO.StreamWriter sw = System.IO.File.AppendText(path)) 
		{ sw.WriteLine(text) ;}
	}
	
	/// <summary>
	/// Copies obj2's world position onto obj1; with tip 1 it also copies obj2's world Euler angles,
	/// written to obj1's local angles, so the rotations only match when obj1's parent is unrotated.
	/// </summary>
	public static void SetPosition(GameObject obj1,GameObject obj2 , int tip){  //tip-0 :position  tip-1 :position+rotation
		float xx = obj2.transform.position.x;
		float yy = obj2.transform.position.y;
		float zz = obj2.transform.position.z;
		
		obj1.transform.position = new Vector3( xx , yy , zz );
		
		if ( tip == 1 ) { 
			float xxx = obj2.transform.eulerAngles.x;
			float yyy = obj2.transform.eulerAngles.y;
			float zzz = obj2.transform.eulerAngles.z;
			obj1.transform.localEulerAngles = new Vector3( xxx , yyy , zzz );
		}
	}	
	
	/// <summary>
	/// Sends ApplyDamage with 1 to every object tagged "particle" that exists at the moment of the
	/// call.
	/// </summary>
	public static void D_Particles(){
		GameObject[] particles = GameObject.FindGameObjectsWithTag("particle");
		if (particles.Length>0) {
			foreach (GameObject o in particles ) { o.gameObject.SendMessage("ApplyDamage" , 1f );}
		}
	}
	
	/// <summary>
	/// Hides by setting scale to zero rather than deactivating, so the object's scripts keep
	/// running; the shown scale is half width.
	/// </summary>
	public static void HS_Button(GameObject obj, bool c){
		if ( c == true ) { obj.transform.localScale = new Vector3( 0.5f, 1f, 1f );  }
		else    { obj.transform.localScale = new Vector3( 0f ,0f ,0f );     }
	}
	
	/// <summary>
	/// Unlike HS_Button, this both deactivates or activates the whole hierarchy and sets the scale,
	/// driven by O_Menu.cheats.
	/// </summary>
	public static void HS_CheatsButton(GameObject button){
		if ( O_Menu.cheats == true ) { 
			button.SetActiveRecursively( true ); button.transform.localScale = new Vector3( 0.5f, 1f, 1f );  
		}	else {
			button.SetActiveRecursively( false ); button.transform.localScale = new Vector3( 0f, 0f, 0f );
		}
	}
	
	public static void HS_Diam(GameObject obj, bool c){
		if ( c == true ) { obj.transform.localScale = new Vector3( 1f, 1f, 1f );  }
		else    { obj.transform.localScale = new Vector3( 0f ,0f ,0f );     }
	}
	
	public static void HS(GameObject obj, bool c){
		if ( c == true ) { obj.transform.localScale = new Vector3( 1f, 1f, 1f );  }
		else    { obj.transform.localScale = new Vector3( 0f ,0f ,0f );     }
	}
	
	/// <summary>
	/// Turns obj1 toward obj2's world yaw only, dropping any pitch and roll, by a fraction
	/// deltaTime*smooth of the remaining rotation each call; with smooth 5 and 0.02 s frames, 10%
	/// of the gap closes per call, so it eases out.
	/// </summary>
	public static bool PointSmoothY(GameObject obj1,GameObject obj2 ,float smooth){
		bool reached = false;
		float ry = Time.deltaTime;
		float yAng = obj2.transform.eulerAngles.y;
		Quaternion qAng = Quaternion.Euler(0 , yAng , 0 );		
		obj1.transform.rotation = Quaternion.Lerp( obj1.transform.rotation , qAng , ry*smooth );
		// DeltaAngle takes the shorter way around, so 350 and 10 degrees count as 20 apart;
		// reached is true within 20 degrees.
		float Amount = Mathf.Abs(Mathf.DeltaAngle(obj1.transform.eulerAngles.y, obj2.transform.eulerAngles.y));
		if ( Amount < 20 ) {reached = true;}				
		return reached;
	}
	
	/// <summary>
	/// Same easing, but reads local Y angles and reports reached only within 10 degrees.
	/// </summary>
	public static bool PointSmoothYOLD(GameObject obj1,GameObject obj2 ,float smooth){
		bool reached = false;
		float yAng = obj2.transform.localEulerAngles.y;
		Quaternion qAng = Quaternion.Euler(0 , yAng , 0 );		
		obj1.transform.rotation = Quaternion.Lerp( obj1.transform.rotation , qAng , Time.deltaTime*smooth );
		float ObjYAng = obj1.transform.localEulerAngles.y;
		if ( Mathf.Abs(Mathf.DeltaAngle(ObjYAng, yAng)) < 10 ) {reached = true;}
		return reached;
	}
	
	public static float Distance(GameObject obj1 ,GameObject obj2 ){
		return Vector3.Distance( obj1.transform.position , obj2.transform.position );
	}
	/// <summary>
	/// Distance measured in the XY plane only: the shared O_Menu.pivot is moved to obj1's x and y
	/// at obj2's z. E.g. obj1 (0,0,5), obj2 (3,4,9) puts the pivot at (0,0,9) and returns 5. The
	/// pivot stays where it was moved.
	/// </summary>
	public static float DistanceZ(GameObject obj1 ,GameObject obj2 ){
		GameObject pivot = O_Menu.pivot;
		float xPos = obj1.transform.position.x;
		float yPost = obj1.transform.position.y;
		float zPost = obj2.transform.position.z;
		pivot.transform.position = new Vector3(xPos , yPost , zPost);
		float dist = Vector3.Distance( pivot.transform.position , obj2.transform.position );
		return dist;
	}
	
	/// <summary>
	/// Linecast returns the first collider between the two positions; the result is true only when
	/// that collider's name equals obj2's name, and false when nothing is hit at all.
	/// </summary>
	public static bool EntityVisible(GameObject obj1 ,GameObject obj2 ){
		bool visible = false;
		RaycastHit hit;
		Vector3 pos1 = obj1.transform.position;
		Vector3 pos2 = obj2.transform.position;
		visible = Physics.Linecast(pos1 , pos2 , out hit);
		if (visible ) { 
			string obstacle = hit.collider.name;
			visible = false;
			// The match is by name, so any object sharing obj2's name also counts as visible.
			if( obstacle == obj2.name ) {visible = true;} 
		}  // Если есть колизия
		return visible;
	}
	
	/// <summary>
	/// Translate defaults to the object's local axes, so x, y and z are speeds in units per second
	/// along its own axes.
	/// </summary>
	public static void MoveEntity(GameObject obj1 ,float x , float y , float z ){
		float Ry = Time.deltaTime ;
		obj1.transform.Translate( x*Ry , y*Ry , z*Ry );
	}
	
	/// <summary>
	/// Sets absolute local angles, unlike Turn, which adds x, y, z degrees per second each call.
	/// </summary>
	public static void Rotate(GameObject obj1 ,float x , float y , float z ){
		obj1.transform.localEulerAngles = new Vector3( x , y , z );
	} 
	
	public static void Turn(GameObject obj1 ,float x , float y , float z ){
		float Mval = Time.deltaTime;
		obj1.transform.Rotate( x*Mval , y*Mval , z*Mval);		
	}
	
	public static void HideEntity(GameObject entity){
		entity.SetActiveRecursively(false);
	}

	/// <summary>
	/// Removes the previous menu clone, if any, before activating the new menu hierarchy; Destroy
	/// takes effect at the end of the frame.
	/// </summary>
	public static void ShowMenu(GameObject obj){
		// Destroy old effect
		if ( O_Menu.menuClone != null){ Destroy(O_Menu.menuClone ); }
		obj.SetActiveRecursively(true);
	}
	
	public static void ShowEntity(GameObject entity){
		entity.SetActiveRecursively(true);
	}
	
	/// <summary>
	/// Requires a SpriteTextMesh on textMesh; GetComponent returns null otherwise.
	/// </summary>
	public static void U_Text(GameObject textMesh , string text){			// Текст сообщения  	
		SpriteTextMesh stm = textMesh.GetComponent<SpriteTextMesh>();
		stm.Text = text;			
	}
	
	/// <summary>
	/// Setting renderer.material gives this object its own copy of mat, so other objects keep their
	/// material.
	/// </summary>
	public static void U_Text(GameObject textMesh , string text , Material mat){			// Текст сообщения  	
		SpriteTextMesh stm = textMesh.GetComponent<SpriteTextMesh>();
		stm.Text = text;	
		textMesh.renderer.material = mat;	
	}
	
	/// <summary>
	/// Called per frame with the current name: on a Backspace frame it drops the last character
	/// (nothing on empty) and ignores other typing; otherwise it appends only letters and digits
	/// typed this frame, then cuts the result to 9 characters.
	/// </summary>
	public static string InputPlayerName(string name){
		// Удаление последней буквы клавишей ВАКСПЕЙС
		if (Input.GetKeyDown( KeyCode.Backspace ) ){
			if ( name.Length != 0 ){
				name = name.Substring(0 ,name.Length -1);
			}
		} else {
			char c;
			string input = Input.inputString;	
			for (int i = 0; i < input.Length; i++ ) {
				c = input[i];
				if ( char.IsLetter (c) || char.IsDigit (c) ) { name += c;}
			}
			// переменная не должна быть длиннее 9 знаков
			if (name.Length > 9 ) { name = name.Substring(0 ,9 );}
		}
		return name;
	}
	
	/// <summary>
	/// Finds the child named goName under parent, looks up textName in text.tips and shows it as a
	/// string; a given mat is set as sharedMaterial, which changes that material for every renderer
	/// using it.
	/// </summary>
	public static void SetText( string goName , GameObject parent , string textName , Material mat){
		Transform tr = parent.transform.Find( goName );
		GameObject text1 = tr.gameObject;
		U_Text( text1 ,  (string) text.tips[textName] );
		if ( mat != null ) { text1.renderer.sharedMaterial = mat; }
	}
	public static void SetText( string goName , GameObject parent , string textName){ SetText( goName , parent , textName , null ); }
	
	public static void HashSet(Hashtable hash, string key, object val) {
		if (hash.Contains(key)) { hash[key] = val; }
		else                    { hash.Add(key, val); }
	}
	
	//обход иерархии
	public static Transform deepSearch(Transform t, string s){					// глубокий поиск в child'ах
		// Depth-first search that checks a node's direct children by name before descending into
		// each child in order, returning the first match or null.
		Transform result = t.Find(s);
		if ( result ) {return result;}
		foreach (Transform childT in t) {
			result = deepSearch(childT,s);
			if (result) {return result;}
		}
		return null;
	}
	
	//Квадратики меню
	public static void RotateDiam(GameObject obj ,float rot){			// вращение диамантов меню				
		// Recursively spins every descendant whose name starts with "d" about Y at 20 degrees per
		// second. Rdiam lives outside the loop, so a "d" name matching none of the prefixes spins
		// at the last value set, starting from 0.
		float Rdiam = 0f;
		GameObject child1;
		string cutText;		
		foreach (Transform tr in obj.transform) {
			child1 = tr.gameObject;
			
			cutText = CutName( child1.name , 1 );			
			if ( cutText == "d" ) {
				cutText = CutName( child1.name , 4 );
				if ( cutText == "diam" ) {Rdiam = 20f;}
				// Order matters: "diamL" first matches "diam" and gets 20, then the five-character
				// check overrides it to -20; "diamR" stays 20.
				cutText = CutName( child1.name , 5 );				
				if ( cutText == "diamL" ) {Rdiam = -20f;}
				if ( cutText == "diamR" ) {Rdiam = 20f;}
				child1.transform.Rotate( 0 , Rdiam*Time.deltaTime , 0 );
			}
			RotateDiam(child1 , rot);
		}
	}
	/// <summary>
	/// Mirror of RotateDiam about Z with the signs swapped: "diamL" turns at 20 and "diamR" at -20
	/// degrees per second, and each matched child also gets the current frame from
	/// mat.timeDiamCadr.
	/// </summary>
	public static void RotateAnimDiam(GameObject obj , int tip){		// анимация диамантов
		float Rdiam = 0f;
		GameObject child1;		
		string cutText;		
		foreach (Transform tr in obj.transform) {
			child1 = tr.gameObject;
			cutText = CutName( child1.name , 1 );						
			if ( cutText == "d" ) {
				cutText = CutName( child1.name , 4 );	
				if ( cutText == "diam" ) {Rdiam = 20f;}
				cutText = CutName( child1.name , 5 );	
				if ( cutText == "diamL" ) {Rdiam = 20f;}
				if ( cutText == "diamR" ) {Rdiam = -20f;}
				// SetTextureCadrSM writes the shared mesh, so every object sharing that mesh shows
				// the same frame.
				SetTextureCadrSM( child1 , mat.timeDiamCadr);
				child1.transform.Rotate( 0 , 0 , Rdiam*Time.deltaTime );
			}
			RotateAnimDiam(child1 , 0);
		}
	}
	/// <summary>
	/// For each descendant whose name starts with "diam", gives it its own copy of mat.diamBlue and
	/// adds FX_MenuDiam with tip 1, or -1 for "diamR". Each call adds another component, and the
	/// settings go to the first one GetComponent finds.
	/// </summary>
	public static void SetAnimDiam(GameObject obj){
		// Замена стандартного материала меню на анимированный
		GameObject child1;		
		string cutName;		
		foreach (Transform tr in obj.transform) {		
			child1 = tr.gameObject;
			//обрезаем
			cutName = CutName( child1.name , 4 );
			if ( cutName == "diam" ) { 
				child1.renderer.material = mat.diamBlue;
				child1.AddComponent("FX_MenuDiam");
				FX_MenuDiam fme =  child1.GetComponent("FX_MenuDiam") as FX_MenuDiam;
				fme.tip = 1;
				cutName = CutName( child1.name , 5 );
				if ( cutName == "diamL" ) { fme.tip = 1;}
				if ( cutName == "diamR" ) { fme.tip = -1;}
			}
			SetAnimDiam( child1 );
		}
	}
	/// <summary>
	/// Returns the first amount characters, or an empty string when the name is shorter, e.g.
	/// ("diamL", 4) gives "diam" and ("d", 4) gives "".
	/// </summary>
	public static string CutName(string name  , int amount){
		string outText = string.Empty;
		if ( name.Length >= amount) {outText = name.Substring(0,amount);}
		return outText;		
	}	
	//////////////////////////////////////////////////////////
	public static void EntityAlpha(GameObject obj , float alpha){		// Alpha	
		// Keeps RGB at white and sets only alpha, on obj and all its descendants.
		EntityColor( obj , 1 , 1 , 1 , alpha );
	}
	public static void EntityAlpha(GameObject obj , bool alphaB){		// Alpha	
		float alpha = 0;
		if ( alphaB == true ) { alpha = 1; } else {alpha = 0; }
		EntityAlpha( obj , alpha );
	}	
	/// <summary>
	/// Sets one vertex color on obj's mesh and then, through recursion, on every descendant's mesh.
	/// </summary>
	public static void EntityColor(GameObject obj , float r , float g , float b , float a){		// Цвет модели с дочерними объектами
		MeshColor( obj , r , g , b , a );		
		GameObject child1;
		foreach (Transform tr in obj.transform) {			
			child1 = tr.gameObject;
			MeshColor( child1 , r , g , b , a );
			EntityColor(child1 , r , g , b , a);			
		}		
	}
	/// <summary>
	/// Same as MeshColor but also assigns the mesh back to the filter.
	/// </summary>
	public static void MeshColorOLD(GameObject obj , float r , float g , float b , float a){		// Цвет Меша
		MeshFilter mf = obj.GetComponent<MeshFilter>();
		if ( mf )
		{
			Mesh mesh = mf.mesh;
			Vector3[] vertices = mesh.vertices;
			Color[] colors = new Color[vertices.Length];
			for (int i = 0 ; i < vertices.Length ; i++ ) { colors[i] = new Color( r , g , b , a ); }			
	        mesh.colors = colors;
			mf.mesh = mesh;
		}
	}
	/// <summary>
	/// Fills every vertex color with one value; reading .mesh gives this object its own mesh copy,
	/// so shared meshes elsewhere are untouched.
	/// </summary>
	public static void MeshColor(GameObject obj , float r , float g , float b , float a){		// Цвет Меша				
		MeshFilter mf = obj.GetComponent<MeshFilter>();
		if ( mf )
		{
			Mesh mesh =  obj.GetComponent<MeshFilter>().mesh;	
			Vector3[] vertices = mesh.vertices;
			Color[] colors = new Color[vertices.Length];
			for (int i = 0 ; i < vertices.Length ; i++ ) { colors[i] = new Color( r , g , b , a ); }			
	        mesh.colors = colors;
		}
	}
	
	/// <summary>
	/// Sets the material color to white with the given alpha on obj and every descendant that has a
	/// Renderer, through per-object material copies.
	/// </summary>
	public static void EntityMatAlpha(GameObject obj , float alpha){		// материал модели с дочерними объектами
		GameObject child1;		
		Renderer r = obj.GetComponent<Renderer>();
		if (r){obj.renderer.material.color = new Color( 1 , 1 , 1 , alpha );}
		foreach (Transform tr in obj.transform) {		
			child1 = tr.gameObject;
			r = child1.GetComponent<Renderer>();
			if (r){child1.renderer.material.color = new Color( 1 , 1 , 1 , alpha );}			
			EntityMatAlpha(child1 , alpha);
		}		
	}
	/// <summary>
	/// Removes the named component from descendants only, not from obj itself; Destroy completes at
	/// the end of the frame.
	/// </summary>
	public static void DestroyComponents(GameObject obj , string compName){
		GameObject child1;
		foreach (Transform tr in obj.transform) {		
			child1 = tr.gameObject;
			if ( child1.GetComponent( compName ) != null) {Destroy(child1.GetComponent( compName ));}
			DestroyComponents(child1 , compName);
		}
	}
	//////////////////////////////////////////////////////////
	public static void SetTextureCadrM(GameObject obj , int cadr,Mesh mesh ){
    	// Same frame selection as SetTextureCadr, always with the 1.032 inset, but writes the UVs
    	// of the mesh passed in.
    	Vector2 scale = obj.renderer.sharedMaterial.mainTextureScale;
		float textureWidth = obj.renderer.sharedMaterial.mainTexture.width;		// размеры основно текстуры
		float textureHeight = obj.renderer.sharedMaterial.mainTexture.height;
		
    	// The frame count per row is 1/scale.x, floored, e.g. a scale of 0.25 gives 4 columns;
    	// texture size cancels out.
    	float cadrX = Mathf.Floor( textureWidth / (textureWidth*scale.x)); // размер обрезка холста по горизонтали
		float cadrY = Mathf.Floor( textureHeight / (textureHeight*scale.y));// размер обрезка холста по вертикали		
		// Frames are numbered from 1 in rows of cadrX: with cadrX 4, frame 6 gives y = ceil(1.5) =
		// 2 and x = 6 - 4 = 2, the second column of the second row.
		float y = Mathf.Ceil( cadr / cadrX);
		float x = cadr - (y - 1) * cadrX;	
		
		Vector3[] vertices = mesh.vertices;
		Vector2[] uv = new Vector2[vertices.Length];
		float u , v;
		float cutPixel = 1.032f;
		for (int i=0; i < uv.Length; i++ ) {			
			// The floored vertex x and y give 0 or 1, and dividing by 1.032 and subtracting 0.016
			// insets the frame, e.g. 0 becomes -0.016 and 1 becomes about 0.953.
			u = Mathf.Floor( vertices[i].x ) / cutPixel - (cutPixel-1)/2 ;	// условие соответствует выборке 0% 95% 100% 5%  - 1pix shift texture
			v = Mathf.Floor( vertices[i].y ) / cutPixel - (cutPixel-1)/2 ;	
			uv[i] = new Vector2(  x - 1 - u , 1 - y + v + cadrY );
		}
		mesh.uv = uv;
	}	
	public static void SetTextureCadr(GameObject obj , int cadr){
		SetTextureCadr( obj , cadr , true );
	}
	/// <summary>
	/// cutPixel false leaves cutPixelV at 1, so u and v keep the floored vertex coordinates with no
	/// inset.
	/// </summary>
	public static void SetTextureCadr(GameObject obj , int cadr , bool cutPixel){
    	Vector2 scale = obj.renderer.sharedMaterial.mainTextureScale;
		float textureWidth = obj.renderer.sharedMaterial.mainTexture.width;
		float textureHeight = obj.renderer.sharedMaterial.mainTexture.height;
		
    	float cadrX = Mathf.Floor( textureWidth / (textureWidth*scale.x)); 
		float cadrY = Mathf.Floor( textureHeight / (textureHeight*scale.y));
		float y = Mathf.Ceil( cadr / cadrX);	
		float x = cadr - (y - 1) * cadrX;		
		// .mesh creates a per-object mesh copy, so only this object's frame changes.
		Mesh mesh = obj.GetComponent<MeshFilter>().mesh;
		Vector3[] vertices = mesh.vertices;
		Vector2[] uv = new Vector2[vertices.Length];
		float u , v;
		float cutPixelV = 1;
		if ( cutPixel == true  )  { cutPixelV = 1.032f; }
		for (int i=0; i < uv.Length; i++ ) {			
			u = Mathf.Floor( vertices[i].x ) / cutPixelV - (cutPixelV-1)/2 ;	
			v = Mathf.Floor( vertices[i].y ) / cutPixelV - (cutPixelV-1)/2 ;	
			uv[i] = new Vector2(  x - 1 - u , 1 - y + v + cadrY );
		}
		mesh.uv = uv;
	}
	public static void SetTextureCadrSM(GameObject obj , int cadr){
    	Vector2 scale = obj.renderer.sharedMaterial.mainTextureScale;
		float textureWidth = obj.renderer.sharedMaterial.mainTexture.width;
		float textureHeight = obj.renderer.sharedMaterial.mainTexture.height;
		
    	float cadrX = Mathf.Floor( textureWidth / (textureWidth*scale.x)); 
		float cadrY = Mathf.Floor( textureHeight / (textureHeight*scale.y));
		float y = Mathf.Ceil( cadr / cadrX);	
		float x = cadr - (y - 1) * cadrX;		
		// sharedMesh is the mesh asset itself, so all objects using it show this frame.
		Mesh mesh = obj.GetComponent<MeshFilter>().sharedMesh;
		Vector3[] vertices = mesh.vertices;
		Vector2[] uv = new Vector2[vertices.Length];
		float u , v;
		float cutPixelV = 1.032f;
		for (int i=0; i < uv.Length; i++ ) {			
			u = Mathf.Floor( vertices[i].x ) / cutPixelV - (cutPixelV-1)/2 ;	
			v = Mathf.Floor( vertices[i].y ) / cutPixelV - (cutPixelV-1)/2 ;	
			uv[i] = new Vector2(  x - 1 - u , 1 - y + v + cadrY );
		}
		mesh.uv = uv;
	}

	//////////////////////////////////////////////////////////
	public static float CurveValue(float current , float destination , float curve , int minus){
		// Moves current toward destination by (destination - current) * deltaTime * 10 / curve,
		// then multiplies by minus; e.g. current 0, destination 10, curve 5, deltaTime 0.02 gives
		// 0.4. A nonzero curve is required, and larger curve values ease more slowly.
		curve = curve / Time.deltaTime / 10;
		float TimeVal = (destination - current)/curve;
		current += TimeVal;	
		current = current * minus;
				
		return current ;
	}
	
	public static float CurveValue(float current , float destination , float curve ){
		return CurveValue(current , destination , curve , 1);
	}	
	/// <summary>
	/// Moves at a constant curve units per second toward destination and lands exactly on it
	/// instead of overshooting.
	/// </summary>
	public static float CurveValue3(float current , float destination , float curve ){
		curve = curve * Time.deltaTime;		
		float TimeVal = curve * Mathf.Sign( destination - current );
		// E.g. curve 2, deltaTime 0.1: from 0 toward 1 it returns 0.2; from 0.9 the 0.2 step
		// exceeds the 0.1 gap, so it returns 1.
		if ( Mathf.Abs( TimeVal ) > Mathf.Abs( destination - current ) ) { current = destination; } else { current += TimeVal;}		
		return current ;
	}
	
	//////////////////////////////////////////////////////////
	
	public static float FixValue(float val , float lo , float hi){
		// Clamps val into [lo, hi]; hi is checked last, so when lo exceeds hi the result is hi.
		if ( val < lo ) { val = lo;}
		if ( val > hi ) { val = hi; }
		return val;
	}
}
