/*
 * A component that declares no fields, methods or Unity messages.
 */
using UnityEngine;

public class EnemyScript : MonoBehaviour
{
}
