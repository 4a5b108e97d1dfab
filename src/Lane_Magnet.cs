/*
 * Holds only a tunable magnetStrength, defaulting to 9.81, with no behavior.
 */
using UnityEngine;

public class Lane_Magnet : MonoBehaviour
{
    public float magnetStrength = 9.81f;
}
