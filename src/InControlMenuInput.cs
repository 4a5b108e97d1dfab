/*
 * Points the scene's InControl UI input module at GameManager's characterActions, so menu submit,
 * cancel and movement come from its Submit, Cancel and MoveMenu actions. This happens once in
 * Start, and the assigned actions are logged.
 */
using UnityEngine;
using InControl;

public class InControlMenuInput : MonoBehaviour
{
    public GameManager gm;
    public InControlInputModule inputModule;

    private void Start()
    {
        gm = GameManager.Instance;
        SetControls();
    }

    void SetControls()
    {
        if (inputModule != null)
        {
            inputModule.SubmitAction = gm.characterActions.Submit;
            inputModule.CancelAction = gm.characterActions.Cancel;
            inputModule.MoveAction = gm.characterActions.MoveMenu;
            Debug.Log(inputModule.SubmitAction);
            Debug.Log(inputModule.CancelAction);
            Debug.Log(inputModule.MoveAction);
        }
        else
        {
            Debug.Log("It didn't do the thing");
        }
    }

    private void OnEnable()
    {
        
    }
}
