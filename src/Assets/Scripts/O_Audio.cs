/*
 * Loads the game's sound effects and music and plays them. Awake fills every public static
 * AudioClip field by reflection, loading the Resources file "Audio/Sound/" plus the field's own
 * name, and makes the one shared effect source. Awake must run before any static sound method,
 * because they all play through soundSource. Each frame, Update sets the effect volume from
 * O_Menu.soundVolume. It also eases each of the three music tracks toward O_Menu.musicVolume when
 * its index equals gameplayMusicEnable, and toward 0 otherwise, so a value of -1 fades all of them
 * out.
 */
using UnityEngine;
using System.Reflection;

// Sounds and music of the game.
public class O_Audio : MonoBehaviour {
	
	public static AudioSource soundSource;
	public static AudioClip BonusSc,Dev02_EN,Dev04_P,Dev05_EN,Dev05_P,FX_CTLC,FX_Coff,FX_Coin,MENU_OV,
							Piets01P,Piets03D,Piets05D,TimeAlrm,TimeOut,bee,beeShock,blast2,bonusMana2,
							fire,fire2,herb1,herb2,ladybug,menu_MC,menu_MM,menu_No,wood;
	
	public static int gameplayMusicEnable;	// -1 silence, 0 menus, 1 gameplay, 2 congratulations
	public static bool focus = true;
	
	AudioSource[] music = new AudioSource[3];
	/// <summary>
	/// Starting at -1 lets the first call of each sound play at once. Each timer then holds the
	/// Time.time of that sound's last play.
	/// </summary>
	static float timeFlyObjectScore = -1, timeBonusSc = -1, timeDestroyIce = -1, timeDestroyBlock3 = -1;
	
	void Awake(){
		soundSource = gameObject.AddComponent<AudioSource>();
		// A clip whose file is missing under Resources leaves its field null, because the "as"
		// cast yields null.
		foreach (FieldInfo f in typeof(O_Audio).GetFields(BindingFlags.Public | BindingFlags.Static)) {
			if (f.FieldType == typeof(AudioClip)) f.SetValue(null, Resources.Load("Audio/Sound/" + f.Name) as AudioClip);
		}
		music[0] = O_M_Intro.L_Music("menu", 0, gameObject);
		music[1] = O_M_Intro.L_Music("gameplay", 0, gameObject);
		music[2] = O_M_Intro.L_Music("congratulations", 0, gameObject);
	}
	
	void Update(){
		soundSource.volume = O_Menu.soundVolume;
		for (int i = 0; i < music.Length; i++) {
			float volumeD = 0;
			if (i == gameplayMusicEnable) volumeD = O_Menu.musicVolume;
			music[i].volume = Utilites.CurveValue3(music[i].volume, volumeD, 1.0f);
		}
	}
	
	void OnApplicationFocus(bool focusStatus){
		focus = focusStatus;
	}
	
	// One play per 0.1 s.
	public static void SoundFlyObjectScore(){ PlayOnce(Piets01P, ref timeFlyObjectScore); }
	public static void SoundBonusSc(){ PlayOnce(BonusSc, ref timeBonusSc); }
	public static void SoundDestroyIce(){ PlayOnce(Piets05D, ref timeDestroyIce); }
	public static void SoundDestroyBlock3(){ PlayOnce(Piets03D, ref timeDestroyBlock3); }
	
	/// <summary>
	/// A call that comes within 0.1 s of the same clip's last play is dropped, not queued. For
	/// example, plays asked for at 1.00 s and 1.05 s give one sound.
	/// </summary>
	static void PlayOnce(AudioClip clip, ref float timeLast){
		if (Time.time - timeLast < 0.1f) return;
		timeLast = Time.time;
		soundSource.PlayOneShot(clip);
	}
}
