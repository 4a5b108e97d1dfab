/*
 * Shows the application version, prefixed with "v ", at startup.
 */
using UnityEngine;
using TMPro;


public class VersionTextScript : MonoBehaviour
{
    public TextMeshProUGUI textMesh;
    void Start()
    {
        textMesh.text = "v " + Application.version;
    }

 

}
