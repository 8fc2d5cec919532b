// O_ParticleFlyScore: the score sparkle flying off the field (Create.FlyScore). Its behaviour comes with
// part 5 (bonuses and effects); its callers use no member of it.
using UnityEngine;

public class O_ParticleFlyScore : MonoBehaviour {
}
