/*
 * Keeps a ten-entry top-score table in static arrays indexed 1 to 10, shows it, and saves it to a
 * plist file. Slot 0 of each array is unused. Start finds the row text objects, fills default
 * names and scores, sets the file path and loads the file, writing the defaults when the file is
 * missing. U_M_Scores merges the current player's adventure score through DimCompare and writes
 * every row to the screen. S_Scores copies the arrays into scoresHash and saves it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class O_M_Scores : MonoBehaviour
{
	public const string bCloseName = "bClose";
    public GameObject bClose;
	public static Hashtable scoresHash = new Hashtable();
    public static GameObject[] textN = new GameObject[11];
    public static GameObject[] textPlayer = new GameObject[11];
    public static GameObject[] textMaxScore = new GameObject[11];
    public static string[] player = new string[11];
	public static int[] maxScore = new int[11];
    public static string pathToFile;
		
    void Update()
    {
        UMenu.ButtonLight(bClose, 1);
        if(O_Cursor.globalClickedObject) O_Clicked(O_Cursor.globalClickedObject.name);
    }

    void O_Clicked(string name)
    {
        switch(name)
        {
            case bCloseName:
                UMenu.MenuOb(O_Menu.M_Scores, O_Menu.M_Extras, "Left", 16);
                O_Cursor.globalClickedObject = null;
                break;
        }
    }

    /// <summary>
    /// Bubble sort, descending by score, over slots 1 to 10, moving names along with scores. Pass i
    /// compares pairs j and j+1 for j up to 10-i, so pass 1 sinks the lowest score to slot 10.
    /// Equal scores are never swapped, so ties keep their order.
    /// </summary>
    public static void DimTransformation()
	{
        int tempScore = 0;
        string tempPlayer = string.Empty;
        for(int i = 1; i <= 10; i++)
        {
            for(int j = 1; j <= 10 - i; j++)
            {
                if(maxScore[j] < maxScore[j + 1])
                {
                    tempScore = maxScore[j];
                    tempPlayer = player[j];
                    maxScore[j] = maxScore[j + 1];
                    player[j] = player[j + 1];
                    maxScore[j + 1] = tempScore;
                    player[j + 1] = tempPlayer;
                }
            }
        }
	}

    /// <summary>
    /// If the player's name is already listed, that entry is raised only when the new score is
    /// higher. Otherwise the score replaces slot 10 if it is at least equal to it. Sorting before
    /// the check keeps slot 10 the lowest. Example with the defaults 10000 down to 5500: a new
    /// player with 6200 replaces 5500 and sorts up to slot 9, below 6500.
    /// </summary>
    public static void DimCompare()
    {
        string playerName = O_Menu.playerName[O_Menu.currentPlayer];
        bool createScores = true;
        DimTransformation();
        for(int i = 1; i <= 10; i++)
        {
                if(playerName == player[i])
                {
                    createScores = false;
                    if(Player.adventureScore > maxScore[i])
                    {
                        maxScore[i] = Player.adventureScore;
                    }
                }
        }
        DimTransformation();
        if(Player.adventureScore >= maxScore[10] && createScores)
        {
            maxScore[10] = Player.adventureScore;
            player[10] = O_Menu.playerName[O_Menu.currentPlayer];
        }
        DimTransformation();
    }

    public static void U_M_Scores()
    {
        DimCompare();
        for(int i = 1; i <= 10; i++)
        {
            Utilites.U_Text(textN[i], string.Empty + i);
            Utilites.U_Text(textPlayer[i], player[i]);
            Utilites.U_Text(textMaxScore[i], string.Empty + maxScore[i]);
        }
    }

	void AllText()
	{
        Utilites.SetText(bCloseName, this.gameObject, "buttonClose", null);
        Utilites.SetText("textTitle", this.gameObject, "textTopScores", null);
		Utilites.SetText("textPlayer", this.gameObject, "textPlayer", null);
        Utilites.SetText("textMaxScore", this.gameObject, "textMaxScore", null);
	}

    void Start()
    {
        this.transform.localPosition = new Vector3(0, 0, 0);
        Utilites.SetAnimDiam(this.gameObject);
		AllText();
        bClose = UMenu.SetButton(this.gameObject, string.Empty, bCloseName);
        for(int i = 1; i <= 10; i++)
        {
            // Each row needs children named text1..text10, textPlayer1..10 and textMaxScore1..10;
            // Find returns null for a missing child and .gameObject then throws.
            textN[i] = this.gameObject.transform.Find("text" + i).gameObject;
            textPlayer[i] = this.gameObject.transform.Find("textPlayer" + i).gameObject;
            textMaxScore[i] = this.gameObject.transform.Find("textMaxScore" + i).gameObject;
        }
		InitScores();
    }
	
    public static void S_Scores()
    {
		for(int i = 1; i <= 10; i++)
		{
			Utilites.HashSet(scoresHash, "player" + i, player[i]);
			Utilites.HashSet(scoresHash, "maxScore" + i, maxScore[i]);
		}
		PListSerializer.SavePlistToFile(pathToFile, scoresHash);
    }

    public static void L_Scores()
    {
        // A missing file is created from whatever the arrays currently hold, which on the first
        // run are the defaults from InitScores.
        if(System.IO.File.Exists(pathToFile))
        {
	        PListSerializer.LoadPlistFromFile(pathToFile, scoresHash);
            for(int i = 1; i <= 10; i++)
            {
                player[i] = (string)scoresHash["player" + i];
                maxScore[i] = (int)scoresHash["maxScore" + i];
            }
        }
        else
        {
            S_Scores();
        }
    }

    void InitScores()
    {
        for(int i = 1; i <= 10; i++)
        {
            player[i] = (string)text.tips["textTopScoresPlayer" + i];
            // Defaults fall by 500 per slot: slot 1 gets 10000 and slot 10 gets 5500, so the table
            // starts sorted.
            maxScore[i] = 10500 - i * 500;
        }
        pathToFile = O_Menu.pathConfig + "/Scores.plist";
        L_Scores();
    }
}
