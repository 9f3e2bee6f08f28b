/*
 * Empty component, listed in the Add Component menu, running in edit mode.
 */
using UnityEngine;

[AddComponentMenu("UnityFS/Helpers/Mirror Wing")]
[ExecuteInEditMode]
public class MirrorWing : MonoBehaviour
{
}
