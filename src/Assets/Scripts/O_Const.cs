public class O_Const {
	
	// The builds O_Menu.ourPlatform tells apart (see O_M_Menu): 1 the key-registration build, 2 this desktop build, 5 the store build.
	public class Platform {
		public const int window = 1;
		public const int osx = 2;
		public const int web = 5;
	}
}
