/*
 * Shows a trophy as locked by giving lockedMat to the first Renderer on it or its children, found
 * in Start.
 */
using UnityEngine;

public class TrophyScript : MonoBehaviour
{
    public Material lockedMat;
    public Renderer rend;

    void Start()
    {
        rend = GetComponentInChildren<Renderer>();
    }

    public void LockTrophy()
    {
        rend.material = lockedMat;
    }
}
