// The iOS build's O_Menu.ourPlatform
public enum platform {
	/// <summary>
	/// Only iPhone is named here; ourPlatform 5, which is tested elsewhere, has no name.
	/// </summary>
	iPhone = 3
}
