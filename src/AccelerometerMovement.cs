/*
 * An empty script, with no fields or behaviour of its own.
 */
using UnityEngine;

public class AccelerometerMovement : MonoBehaviour
{
}
