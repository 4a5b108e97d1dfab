/*
 * Raises and lowers a bollard rigidbody between this object's position (activated) and 1.55 units
 * below it (deactivated). Start places it instantly from the activated flag, and the other methods
 * tween it over 0.25 seconds with DOTween. The Obstacle variants also recolor the base red when
 * raised and green when lowered, and ActivateObstacle plays the AudioSource that Start caches.
 */
using DG.Tweening;
using UnityEngine;

public class Obstacle_Bollard : MonoBehaviour
{
    public bool activated;
    public Rigidbody bollard;
    public Renderer baseObjectRend;
    public MaterialPropertyBlock block;

    AudioSource source;

    void Start()
    {
        if (activated)
        {
            bollard.transform.localPosition = Vector3.zero;
            ChangeBaseColor(Color.red);
        }
        else
        {
            bollard.transform.localPosition = new Vector3(0, -1.55f, 0);
            ChangeBaseColor(Color.green);
        }

        source = GetComponent<AudioSource>();
    }



    /// <summary>
    /// A MaterialPropertyBlock sets _MainColor on material slot 1 of the base renderer only,
    /// without creating a new material. Existing block values on that slot are read first, so they
    /// are kept.
    /// </summary>
    public void ChangeBaseColor(Color col)
    {
        block = new MaterialPropertyBlock();
        baseObjectRend.GetPropertyBlock(block, 1); //get material in index 1
        block.SetColor("_MainColor", col);
        baseObjectRend.SetPropertyBlock(block, 1);
    }

    /// <summary>
    /// The Bollard variants move the post but leave the base color unchanged.
    /// </summary>
    public void ToggleBollard()
    {
        activated = !activated;
        if (activated)
        {
            // Tween targets are world positions taken from this object's transform, while Start
            // sets the bollard's local position.
            bollard.DOMove(transform.position, 0.25f);
            return;
        }

        bollard.DOMove(transform.position + new Vector3(0, -1.55f, 0), 0.25f);
    }
    public void ActivateBollard()
    {
        activated = true;
        bollard.DOMove(transform.position, 0.25f);
    }
    public void DeactivateBollard()
    {
        activated = false;
        bollard.DOMove(transform.position + new Vector3(0, -1.55f, 0), 0.25f);
    }

    public void ToggleObstacle()
    {
        activated = !activated;
        if (activated)
        {
            bollard.DOMove(transform.position, 0.25f);
            ChangeBaseColor(Color.red);
            return;
        }
        bollard.DOMove(transform.position + new Vector3(0, -1.55f, 0), 0.25f);
        ChangeBaseColor(Color.green);
    }
    public void ActivateObstacle()
    {
        activated = true;
        bollard.DOMove(transform.position, 0.25f);
        source.Play();
        ChangeBaseColor(Color.red);
    }
    public void DeactivateObstacle()
    {
        activated = false;
        bollard.DOMove(transform.position + new Vector3(0, -1.55f, 0), 0.25f);
        ChangeBaseColor(Color.green);
    }
}
