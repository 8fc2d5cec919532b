// O_MiniGame7: the "Church" mini-game (snow queen's friend, gameType 8). O_MiniGame6's rule with the Snow Queen's
// objects: every third one falling is her "icicle", not to be clicked. A click on an icicle or on nothing is wrong;
// the level file's "wrongMax" wrong clicks lose (menu 87). Won without a miss: the accuracy achievement
// (tipsAchievementsAA_MG7).
using UnityEngine;

public class O_MiniGame7 : O_MiniGame6
{
    int wrongMax;

    void Awake()
    {
        kinds = new string[] { "snowflake", "snowflake", "icicle" };
    }

    protected override void Start()
    {
        base.Start();
        wrongMax = (int)hash["wrongMax"];
    }

    protected override void Wrong()
    {
        if (++wrong >= wrongMax)
            O_Menu.menuLevel = 87;
    }
}
