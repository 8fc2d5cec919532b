/*
 * Keeps an ice overlay on cell (ix, iy) and removes it, with sound, splinters and a cleared
 * fieldDim3 entry, one frame after levelBehaviour reaches 90, which happens when that entry
 * already reads zero or on ApplyDamage.
 */
using UnityEngine;

public class O_FieldIce : MonoBehaviour
{

    public int tip, ix, iy;
    public int levelBehaviour = 0;
    
    void Update()
    {
        switch (levelBehaviour)
        {
            case 0:
                if (O_Level.fieldDim3[ix, iy] == 0)
                {
                    levelBehaviour = 90;
                }
  
                break;

            case 90:

                this.Delete();

                break;

        }

    }

    void Delete()
    {

        O_Audio.SoundDestroyIce();
        O_Level.fieldDim3[ix, iy] = 0;
        Create.ParticlePieceSplinter(this.gameObject, 3, 1);

        Destroy(this.gameObject);

    }


    void ApplyDamage(int ntip)
    {
        // In this state damage leaves the ice untouched.
        if (O_Level.fieldDim2[ix, iy] == 700 && O_ArtifactIce.levelBeh == 0)
        {
            return;
        }

        if (levelBehaviour < 90)
            levelBehaviour = 90;

    }

    void Start()
    {
    }

}
