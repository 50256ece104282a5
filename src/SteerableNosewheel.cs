/*
 * A component with no members; adding it gives no behaviour.
 */
using UnityEngine;

public class SteerableNosewheel : MonoBehaviour
{
}
