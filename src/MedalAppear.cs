/*
 * Plays a medal's appear effect each time the object is enabled while a game manager exists. The
 * image snaps to white and zero width, then over appearTime widens to full scale and fades to
 * black, with a sound played at the start.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class MedalAppear : MonoBehaviour
{
    GameManager gm;

    public float appearTime = 0.25f;
    Image im;

    [Header("Audio")]
    public AudioClip clip;
    public float volume = 0.5f;
    public float pitch = 1;

    void Awake()
    {
        im = GetComponent<Image>();
    }

    void OnEnable()
    {
        gm = GameManager.Instance;
        if (gm)
        {
            Appear();
        }
    }

    public void Appear()
    {
        im.color = new Color(1, 1, 1, 1);
        transform.localScale = new Vector3(0, 1, 1);
        transform.DOScaleX(1, appearTime);
        im.DOColor(new Color(0, 0, 0, 1), appearTime);
        gm.audioManager.PlayLocal(clip, volume, pitch);
    }
}
