// Stand-ins for the UnityFS flight-simulation helpers that the game's scripts name as field types
// only: empty behaviours, as MirrorWing is; nothing calls a member.
using UnityEngine;

public class SteerableNosewheel : MonoBehaviour
{
}

public class WheelBrake : MonoBehaviour
{
}
