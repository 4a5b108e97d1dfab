/*
 * Hands this object's text wheel and 3D cheat text to the game manager's unlock manager and has it
 * reset its text whenever this object becomes active.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using MText;
using TMPro;
using InControl;
using UnityEngine.UI;
using UnityEngine.Playables;
using DG.Tweening;

public class TextWheelManager : MonoBehaviour
{
    private GameManager gm;
    public GameObject textWheel;
    public Modular3DText cheatText3D;

    void Start()
    {
        gm = GameManager.Instance; 
        gm.unlockManager.textWheel = textWheel;
        gm.unlockManager.cheatText3D = cheatText3D;
        gm.unlockManager.ResetAllText();
    }

    private void OnEnable()
    {
        // Unity runs OnEnable before Start on first activation, so the references are wired here
        // too; Start repeats the same wiring and reset.
        if(gm == null)
        {
            gm = GameManager.Instance;
            gm.unlockManager.textWheel = textWheel;
            gm.unlockManager.cheatText3D = cheatText3D;
        }


        gm.unlockManager.ResetAllText();
    }
}
