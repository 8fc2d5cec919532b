// Mini-game 7: mini-game 6 with icicles not to click
using UnityEngine;

public class O_MiniGame7 : O_MiniGame6
{
    int wrongMax;

    void Awake()
    {
        // Runs before base.Start, so the templates and the spawn cycle see three kinds: two
        // snowflakes to every icicle.
        kinds = new string[] { "snowflake", "snowflake", "icicle" };
    }

    protected override void Start()
    {
        base.Start();
        wrongMax = (int)hash["wrongMax"];
    }

    protected override void Wrong()
    {
        // Wrong clicks end the game once they reach wrongMax from the file.
        if (++wrong >= wrongMax)
            O_Menu.menuLevel = 87;
    }
}
