/*
 * A component declaring no fields, methods or Unity messages at all.
 */
using UnityEngine;

public class BossBaseCollisionScript : MonoBehaviour
{
}
