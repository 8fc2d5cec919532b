/*
 * Shows the scene's animated background and swaps it when the current episode changes. Update
 * polls the menu and game state every 0.05 s through SetEpisode. ChangeBG then compares the shared
 * static episode with episodeOLD and switches at most once every 0.3 s. A switch hands the
 * previous instance to Create.DisappearingBG and instantiates the prefab for the new episode. It
 * then gives that prefab's BGa script the episode number, and BGa uses it to build the background.
 */
using UnityEngine;
using System.Collections.Generic;

public class BG : MonoBehaviour{
	    
    /// <summary>
    /// Start fills only slots 1 to 8, from the resources "BG/BG01p" to "BG/BG08p". Every other slot
    /// stays null, so C_BG may index only 1..8.
    /// </summary>
    public static GameObject[] prefabBG = new GameObject[20];
    /// <summary>
    /// BGa reads this each frame for tips 1 and 4. A value of 1 freezes the idle animation, and any
    /// other value runs it at the normal speed.
    /// </summary>
    public static int stopAnim;
    
    public static int episode;                         // tip эпизода в корпии  
    /// <summary>
    /// Episode whose background is on screen. ChangeBG switches only when episode differs from it.
    /// </summary>
    public static int episodeOLD;

    /// <summary>
    /// After C_BG, back and backOLD both point to the newest instance. On the next switch, backOLD
    /// is the one handed over to disappear.
    /// </summary>
    public static GameObject back;
    public static GameObject backOLD;
    public static GameObject disBG;

    private static Dictionary<string, int> bl;

    private float timeChange;
    private float localTime;
    
    void Update(){
        if ((Time.time - localTime) > 0.05f){             // сдесь устанавливается "episode" для 4-го заднего фона, так как он может меняться внутри меню.
           localTime = Time.time;
           SetEpisode();
        }
        ChangeBG(); 
    }
    
    private void ChangeBG(){
        // The 0.3 s gap limits how fast backgrounds can switch. For example, after a switch at
        // t=10.0, a change at t=10.1 is applied on the first frame after t=10.3.
        if (episode != episodeOLD && (Time.time - timeChange) > 0.3f){
           timeChange = Time.time;
           C_BG(episode);
           // This is assigned only after C_BG, so inside C_BG episodeOLD still names the outgoing
           // background.
           episodeOLD = episode;
        }
    }
    
    private void C_BG(int tip){
            tip = (int)Utilites.FixValue(tip, 1, 8);
            if (backOLD != null)  Create.DisappearingBG(backOLD, episodeOLD);
            
            print ("tip= "+tip+" tipOLD= "+episodeOLD);
                    // Instantiate does not run the new BGa's Start until before its first Update.
                    // Setting tip on the following lines is therefore early enough for Start to
                    // find the right child objects.
                    back = (GameObject) Instantiate(prefabBG[tip]);
                    backOLD = back;
                    

                    BGa getScript = (BGa) back.GetComponent("BGa");
                    getScript.tip = tip; 
    }
    
    private void SetEpisode(){
            switch(O_Menu.menuLevel){
                case 12:
                        episode = Player.adventureCurrentEpisode;
                    break;
                case 14:
                        episode = 2;
                    break;
                case 17:
                        episode = 5;
                    break;
                case 18:
                        episode = 8;
                    break;
                default: 
                    // Levels above 80 change episode only at 100 in Adventure mode, so level 90
                    // keeps the current background. Any other unlisted level, such as 30, falls
                    // back to episode 1.
                    if(O_Menu.menuLevel>80){
                        if(O_Menu.menuLevel == 100){
                            switch(O_Gameplay.gameMode){
                                case "Adventure":
                                    episode = Player.adventureCurrentEpisode;
                                      break;
                                default: break;
                            }
                        }
                    }else{
                        episode = 1;
                    }
                    break;
            } 
    }
    
    private void O_CheatsSetEpisode(){
            if (Input.GetKeyDown(KeyCode.Alpha1)) {
                episode = 1;
            }
            if (Input.GetKeyDown(KeyCode.Alpha2)) {
                episode = 2;
            }
            if (Input.GetKeyDown(KeyCode.Alpha3)) {
                episode = 3;
            }
            if (Input.GetKeyDown(KeyCode.Alpha4)) {
                episode = 4;
            }
            if (Input.GetKeyDown(KeyCode.Alpha5)) {
                episode = 5;
            }
            if (Input.GetKeyDown(KeyCode.Alpha6)) {
                episode = 6;
            }
            if (Input.GetKeyDown(KeyCode.Alpha7)) {
                episode = 7;
            }
    }
    
    void Start(){
        disBG = (GameObject)Resources.Load("BG/disBG");
        for(int i=1; i<=8; i++) prefabBG[i] = (GameObject) Resources.Load("BG/BG0"+i+"p");
        
        int tip = 1;
        episode = tip;
        // Setting both values to 1 keeps ChangeBG from starting a switch on the first frames.
        episodeOLD = tip; 
        // back is static, so a later BG instance reuses the existing background instead of
        // creating a second one.
        if (back == null) C_BG(tip);
        
        O_Gameplay.currentEpisode = tip;
    }
}
