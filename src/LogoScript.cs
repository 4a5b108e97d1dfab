/*
 * Reveals a logo letter by letter from two rows of letter transforms. Awake hides every letter,
 * turned on its side and pushed out along local z. Each call of DisplayNextLetterText1 or
 * DisplayNextLetterText2 then shows that row's next letter. It tweens the letter to z 2 and
 * upright over the given time, and fades its shader color through a property block. The row
 * indices only grow, so a call after the last letter only returns true, which lets a caller step
 * the reveal until it gets true.
 */
using UnityEngine;
using DG.Tweening;
using InControl;

public class LogoScript : MonoBehaviour
{
    GameManager gm;

    public Transform[] text1;
    /// <summary>
    /// Index of the next text1 letter, running from 0 up to text1.Length; the shown code only
    /// increments it.
    /// </summary>
    int i1;
    public Transform[] text2;
    int i2;

    public AudioClip clip;
    public float vol;
    public float pitch;

    MaterialPropertyBlock block;

    void Awake()
    {
        gm = GameManager.Instance;
        block = new MaterialPropertyBlock();

        // Row 1 starts at z -12 and row 2 at z 20, and both tween to z 2, so the rows come in from
        // opposite directions along local z.
        foreach (Transform t in text1)
        {
            Vector3 t1 = t.localPosition;
            t.localPosition = new Vector3(t1.x, t1.y, -12);
            t.localEulerAngles = new Vector3(-90, 45, 0);
            t.gameObject.SetActive(false);
        }
        foreach (Transform t in text2)
        {
            Vector3 t1 = t.localPosition;
            t.localPosition = new Vector3(t1.x, t1.y, 20);
            t.localEulerAngles = new Vector3(-90, 45, 0);
            t.gameObject.SetActive(false);
        }
    }

    void Start()
    {
    }

    public bool DisplayNextLetterText1(float time)
    {
        bool b = false;

        if (i1 < text1.Length)
        {
            block = new MaterialPropertyBlock();
            Renderer rend = text1[i1].GetComponent<Renderer>();
            if (rend)
            {
                rend.GetPropertyBlock(block);
                block.SetColor("_MainColor", Color.black);
                rend.SetPropertyBlock(block);
            }

            // The sound fires at 80% of the move, e.g. 0.4 s into a 0.5 s reveal, and plays at the
            // logo's position, not the letter's.
            DOVirtual.DelayedCall(time * 0.8f, () => gm.audioManager.PlayPositioned(clip, transform.position, vol, pitch));

            text1[i1].gameObject.SetActive(true);

            text1[i1].DOLocalMoveZ(2, time);
            text1[i1].DOLocalRotate(new Vector3(90, 0, 0), time);

            if (rend)
            {
                DOVirtual.Color(Color.black, new Color(1, 196f / 255f, 0, 1), time, value =>
                {
                    block.SetColor("_MainColor", value);
                    rend.SetPropertyBlock(block);
                });
            }

            i1++;
        }
        else
        {
            b = true;
        }

        return b;
    }

    public bool DisplayNextLetterText2(float time)
    {
        bool b = false;

        if (i2 < text2.Length)
        {
            block = new MaterialPropertyBlock();
            Renderer rend = text2[i2].GetComponent<Renderer>();
            if (rend)
            {
                rend.GetPropertyBlock(block);
                block.SetColor("_MainColor", Color.white);
                rend.SetPropertyBlock(block);
            }

            text2[i2].gameObject.SetActive(true);

            text2[i2].DOLocalMoveZ(2, time);
            text2[i2].DOLocalRotate(new Vector3(90, 0, 0), time);

            if (rend)
            {
                // Row 2's color fade lasts three times the move, e.g. 1.5 s for a 0.5 s reveal.
                DOVirtual.Color(Color.white, new Color(1, 0.3923041f, 0), time * 3, value =>
                {
                    block.SetColor("_MainColor", value);
                    rend.SetPropertyBlock(block);
                });
            }

            i2++;
        }
        else
        {
            b = true;
        }

        return b;
    }
}
