/*
 * Finds menu buttons and gives them colliders, sets their brightness from the cursor and their
 * state, and slides one menu table out while another slides in. MenuOb first sets O_Menu.menuLevel
 * and the two clone flags. It then clones the outgoing and incoming menus. Clone leaves each
 * original inactive and shows a copy with an O_MenuObClones added, so during a slide only copies
 * are on screen.
 */
using UnityEngine;

// Menu buttons and the slide between menu tables
public static class UMenu {
	
	public enum menuAnim { Short }
	
	public static GameObject SetButton(GameObject menu, string path, string name){
		GameObject button = menu.transform.Find(path + name).gameObject;
		// Adds a collider only when the button has none, so calling this again for the same button
		// does not stack colliders.
		if (button.GetComponent<Collider>() == null) button.AddComponent("BoxCollider");
		return button;
	}
	
	public static GameObject SetCheatsButton(GameObject menu, string path, string name){
		return SetButton(menu, path, name);
	}
	
	// Lit under the cursor, dimmed if disabled (-1)
	public static void ButtonLight(GameObject button, int mode){
		if (button == null || !button.active) return;
		Utilites.HS_Button(button, true);
		float alpha = 0.75f;
		if (O_Cursor.globalPickedObject == button) alpha = 1f;
		// The disabled mode is checked last, so a disabled button stays dim at 0.35 even while the
		// cursor is on it.
		if (mode == -1) alpha = 0.35f;
		Utilites.EntityAlpha(button, alpha);
	}
	
	// from slides out, to slides in
	public static void MenuOb(GameObject from, GameObject to, string direction, int menuLevel){
		O_Menu.menuLevel = menuLevel;
		// The flags are set before any clone exists and follow which sides of the slide are
		// present: from gives the outgoing clone, to gives the incoming one.
		O_Menu.findMenuObClonesVar = to != null;
		if (from != null) {
			O_Menu.findMenuObClones2Var = true;
			GameObject clone = Clone(from, 0, 0);
			clone.SendMessage("WhatDirection", direction);
		}
		if (to != null) {
			// The incoming copy starts off screen and enters from the named side: "Left" gives x =
			// -12 and "Down" gives y = 10. Any other string gives (0, 0).
			float x = direction == "Left" ? -12 : direction == "Right" ? 12 : 0;
			float y = direction == "Up" ? -10 : direction == "Down" ? 10 : 0;
			Clone(to, x, y);
		}
	}
	
	// Back to Extras
	public static void MenuOb(GameObject from, GameObject to, string direction, menuAnim anim){
		// This overload keeps the current menuLevel, except when the target is M_Extras, where it
		// sets 16.
		MenuOb(from, to, direction, to == O_Menu.M_Extras ? 16 : O_Menu.menuLevel);
	}
	
	// A copy at (x,y) without its O_M_ script, whose Start would take the button fields
	static GameObject Clone(GameObject menu, float x, float y){
		// The original is deactivated before Instantiate, so the copy is also created inactive and
		// its script is removed before it can run. The original is left inactive.
		menu.SetActiveRecursively(false);
		GameObject clone = (GameObject)Object.Instantiate(menu);
		// The script is found by name, so a menu object named M_Extras loses its O_M_Extras
		// component.
		Component script = clone.GetComponent("O_" + menu.name);
		if (script != null) Object.DestroyImmediate(script);
		clone.transform.parent = menu.transform.parent;
		clone.transform.localPosition = new Vector3(x, y, menu.transform.localPosition.z);
		clone.SetActiveRecursively(true);
		clone.AddComponent<O_MenuObClones>();
		return clone;
	}
}
