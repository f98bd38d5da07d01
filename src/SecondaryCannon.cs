/*
 * A component with no members; attached, it does nothing each frame.
 */
using UnityEngine;

public class SecondaryCannon : MonoBehaviour
{
}
