/*
 * A button pressed when an object tagged Ball enters its trigger. Pressing fires the press event,
 * disables the trigger so it cannot fire again, flattens the visual along Z over 0.2 seconds and
 * plays one or two positioned sounds through the audio manager. UnPressButton reverses this and
 * re-enables the trigger. A button set to start off begins flattened with its trigger disabled.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;

public class ButtonPressable : MonoBehaviour
{
    private GameManager gm;

    public Collider triggerCol;
    public Transform scaleObj;
    public bool isOnButton = true;

    [Header("Audio")]
    public AudioClip clip;
    public float volume;
    public float pitch;

    public AudioClip clip2;
    public float volume2;
    public float pitch2;

    public UnityEvent _OnPress;
    public UnityEvent _OnUnPress;

    void Start()
    {
        gm = GameManager.Instance;

        if (isOnButton == false)
        {
            triggerCol.enabled = false;
            scaleObj.localScale = new Vector3(scaleObj.localScale.x,
                scaleObj.localScale.y, .05f);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Ball"))
        {
            PressButton();
        }
    }

    public void PressButton()
    {
        _OnPress.Invoke();

        triggerCol.enabled = false;

        scaleObj.DOScaleZ(.05f, .2f);

        gm.audioManager.PlayPositioned(clip, transform.position, volume, pitch);

        // The second sound is optional and is skipped when clip2 is unassigned.
        if (clip2)
        {
            gm.audioManager.PlayPositioned(clip2, transform.position, volume2, pitch2);
        }
    }

    public void UnPressButton()
    {
        _OnUnPress.Invoke();

        triggerCol.enabled = true;

        scaleObj.DOScaleZ(1f, .2f);
    }
}
