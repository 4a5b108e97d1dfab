/*
 * Replaces the displayed car with a random prefab, gives it a random body and decal material,
 * grows it from scale 0.1 to 1 over one second and plays a particle burst. spawnedCar and
 * spawnedRend keep the current car between calls, and CheckCarSpawn reports whether a car
 * currently exists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Obstacle_CarDisplaySpawner : MonoBehaviour
{
    public GameObject[] carPrefabs;

    public Material[] carMats;
    public Material[] decalMats;

    public Transform spawnPos;


    public ParticleSystem pSys;

    [SerializeField] private GameObject spawnedCar;
    [SerializeField] private Renderer spawnedRend;

    public void SpawnCar()
    {
        if (spawnedCar != null)
        {
            Destroy(spawnedCar);
        }

        GameObject rndCar = carPrefabs[Random.Range(0, carPrefabs.Length)];

        // Parenting to spawnPos keeps the car moving with it; its position and rotation are then
        // set to match spawnPos exactly.
        spawnedCar = Instantiate(rndCar, spawnPos);
        spawnedCar.transform.position = spawnPos.position;
        spawnedCar.transform.rotation = spawnPos.rotation;
        spawnedCar.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);

        spawnedRend = spawnedCar.GetComponentInChildren<Renderer>();

        // Renderer.materials hands back an array, so the slots are edited on that array and the
        // whole array is assigned back. The car's renderer needs at least two material slots, with
        // the body in slot 0 and the decal in slot 1.
        Material[] tempMat = spawnedRend.materials;
        tempMat[0] = carMats[Random.Range(0, carMats.Length)];
        tempMat[1] = decalMats[Random.Range(0, decalMats.Length)];
        spawnedRend.materials = tempMat;

        spawnedCar.transform.DOScale(Vector3.one, 1f).SetEase(Ease.Linear);

        pSys.Play();
    }

    IEnumerator ChangeMats()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        spawnedRend.materials[0] = carMats[Random.Range(0, carMats.Length)];
        spawnedRend.materials[1] = decalMats[Random.Range(0, decalMats.Length)];

        yield return null;
    }

    public bool CheckCarSpawn()
    {
        if (spawnedCar == null)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

}
