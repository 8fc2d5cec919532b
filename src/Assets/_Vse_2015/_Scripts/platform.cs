// The iOS build's value of O_Menu.ourPlatform; this build is 2 (O_Menu.SetPlatform), so iPhone branches stay off.
public enum platform {
	iPhone = 3
}
