/*
 * Holds a single camera time value, six by default, for other components to read.
 */
using UnityEngine;

public class PreviewCamSettings : MonoBehaviour
{
    public float cameraTime = 6f;
}
