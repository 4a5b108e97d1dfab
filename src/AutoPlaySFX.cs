/*
 * Plays clip1 whenever this object is enabled and clip2 whenever it is disabled, either at the
 * parent's position or through the local pool; a missing clip is skipped.
 */
using DG.Tweening;
using UnityEngine;

public class AutoPlaySFX : MonoBehaviour
{
    GameManager gm;

    public AudioClip clip1;
    public float vol1;
    public float pitch1;
    public AudioClip clip2;
    public float vol2;
    public float pitch2;

    public bool positioned;

    /// <summary>
    /// Awake runs before the first OnEnable on the same object, so gm is ready for the first play,
    /// provided GameManager.Instance already exists.
    /// </summary>
    private void Awake()
    {
        gm = GameManager.Instance;
    }

    private void OnEnable()
    {
        if (positioned)
        {
            if (clip1)
            {
                gm.audioManager.PlayPositioned(clip1, transform.parent.position, vol1, pitch1);
            }
        }
        else
        {
            if (clip1)
            {
                gm.audioManager.PlayLocal(clip1, vol1, pitch1);
            }
        }
    }
    private void OnDisable()
    {
        if (positioned)
        {
            if (clip2)
            {
                gm.audioManager.PlayPositioned(clip2, transform.parent.position, vol2, pitch2);
            }
        }
        else
        {
            if (clip2)
            {
                gm.audioManager.PlayLocal(clip2, vol2, pitch2);
            }
        }
    }
}
