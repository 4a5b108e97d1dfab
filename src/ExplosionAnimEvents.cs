/*
 * Holds public steps for an explosion effect: swapping its emission texture through a property
 * block, randomizing its rotation, playing particles and a sound, and deactivating it. The block
 * is read from the renderer once in Awake. Later texture writes therefore keep the other
 * properties the block held at that moment.
 */
using UnityEngine;

public class ExplosionAnimEvents : MonoBehaviour
{
    private GameManager gm;
    
    public Texture[] emissionMaps;
    public Renderer targetRend;
    public ParticleSystem particles;
    MaterialPropertyBlock block;

    public AudioClip clip;
    public float vol;
    public float pitch;

    void Awake()
    {
        gm = GameManager.Instance;
        block = new MaterialPropertyBlock();

        if (targetRend)
        {
            targetRend.GetPropertyBlock(block);
        }

    }

    public void Map1()
    {
        // Map1 to Map3 read emissionMaps indexes 0 to 2, so all three work only with at least
        // three entries.
        block.SetTexture("_EmissionTexture", emissionMaps[0]);
        
        if (targetRend)
        {
            targetRend.SetPropertyBlock(block);
        }
    }

    public void Map2()
    {
        block.SetTexture("_EmissionTexture", emissionMaps[1]);
        
        if (targetRend)
        {
            targetRend.SetPropertyBlock(block);
        }
    }

    public void Map3()
    {
        block.SetTexture("_EmissionTexture", emissionMaps[2]);
        
        if (targetRend)
        {
            targetRend.SetPropertyBlock(block);
        }
    }

    public void DisableObject()
    {
        // Deactivating, rather than destroying, leaves the object available to be enabled again.
        gameObject.SetActive(false);
    }

    public void SetRandomRot()
    {
        transform.rotation = Quaternion.Euler(Random.Range(0f, 360f), Random.Range(0f, 360f), Random.Range(0f, 360f));
    }

    public void PlayParticles()
    {
        if (particles)
        {
            particles.Play();
        }
    }
    
    public void PlaySFXPositioned()
    {
        gm.audioManager.PlayPositioned(clip, transform.position, vol, pitch);
    }
}
