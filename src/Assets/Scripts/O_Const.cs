/// <summary>
/// Named integer platform codes, nested under Platform for comparison elsewhere.
/// </summary>
public class O_Const {
	
	// O_Menu.ourPlatform
	public class Platform {
		public const int window = 1;
		public const int osx = 2;
		public const int web = 5;
	}
}
