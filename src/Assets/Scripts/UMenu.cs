using UnityEngine;

// Menu glue: buttons of the menu tables, their hover light, and the slide from one table to the next.
// The slide itself is O_MenuObClones; O_Menu.HideShowMenuOb shows the real table once the incoming clone has arrived.
public static class UMenu {
	
	public enum menuAnim { Short }
	
	public static GameObject SetButton(GameObject menu, string path, string name){
		GameObject button = menu.transform.Find(path + name).gameObject;
		if (button.GetComponent<Collider>() == null) button.AddComponent("BoxCollider");	// O_Cursor picks by Physics.Linecast
		return button;
	}
	
	// Its table shows and hides it (by scale or active) as cheats are on or off.
	public static GameObject SetCheatsButton(GameObject menu, string path, string name){
		return SetButton(menu, path, name);
	}
	
	// Every frame: the size of a shown button (HS_Button), lit under the cursor, dimmed when disabled (-1).
	public static void ButtonLight(GameObject button, int mode){
		if (button == null || !button.active) return;
		Utilites.HS_Button(button, true);
		float alpha = 0.75f;
		if (O_Cursor.globalPicketObject == button) alpha = 1f;
		if (mode == -1) alpha = 0.35f;
		Utilites.EntityAlpha(button, alpha);
	}
	
	// from slides out towards direction, to slides in from the other side; menuLevel is set at once.
	public static void MenuOb(GameObject from, GameObject to, string direction, int menuLevel){
		O_Menu.menuLevel = menuLevel;
		O_Menu.findMenuObClonesVar = to != null;
		if (from != null) {
			O_Menu.findMenuObClones2Var = true;
			GameObject clone = Clone(from, 0, 0);
			clone.SendMessage("WhatDirection", direction);
		}
		if (to != null) {
			float x = 0, y = 0;
			switch (direction) {
				case "Left":  x = -12; break;
				case "Right": x = 12;  break;
				case "Up":    y = -10; break;
				case "Down":  y = 10;  break;
			}
			Clone(to, x, y);
		}
	}
	
	// The one caller (O_M_Achievements) goes back to Extras.
	public static void MenuOb(GameObject from, GameObject to, string direction, menuAnim anim){
		MenuOb(from, to, direction, to == O_Menu.M_Extras ? 16 : O_Menu.menuLevel);
	}
	
	// A copy of the table without its O_M_ script (its Start would take the static button fields), sliding from (x,y).
	static GameObject Clone(GameObject menu, float x, float y){
		menu.SetActiveRecursively(false);
		GameObject clone = (GameObject)Object.Instantiate(menu);
		Component script = clone.GetComponent("O_" + menu.name);
		if (script != null) Object.DestroyImmediate(script);
		clone.transform.parent = menu.transform.parent;
		clone.transform.localPosition = new Vector3(x, y, menu.transform.localPosition.z);
		clone.SetActiveRecursively(true);
		clone.AddComponent<O_MenuObClones>();
		return clone;
	}
}
