/*
 * Emits pooled water particles and pulls them toward targetTrans. A coroutine calls
 * ReCreateWaterParticle at once and then every createDelayTime seconds. Each call revives the
 * first particle whose life is false, or instantiates a new one if none is, so the pool only
 * grows. Update moves every pooled particle part of the way to the target each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WaterCreator : MonoBehaviour
{
    public GameObject Water;
    public float moveSpeed;
    public float createDelayTime;
    public float lifeTime = 3f;
    public int currentColor;
    public Transform targetTrans;
    private DynamicParticle myWaterPar;
    public List<DynamicParticle> listWater;

    void Start()
    {
        listWater = new List<DynamicParticle>();
        myWaterPar = new DynamicParticle();
        StartCoroutine("CreateWaterParticle");
    }

    void Update()
    {
        for (int i = 0; i < listWater.Count; i++)
        {
            // Lerp by moveSpeed times deltaTime closes a share of the remaining gap, so particles
            // slow near the target: moveSpeed 2 at 0.02 s a frame closes 4% per frame. Inactive
            // pooled particles are moved too.
            listWater[i].transform.position = Vector3.Lerp(listWater[i].transform.position, targetTrans.position, moveSpeed * Time.deltaTime);
        }
    }

    private IEnumerator CreateWaterParticle()
    {
        while (true)
        {
            ReCreateWaterParticle();

            yield return new WaitForSeconds(createDelayTime);
        }
    }

    //create target generation position
    public void ReCreateWaterParticle()
    {
        bool isCreateNew = false;

        for (int i = 0; i < listWater.Count; i++)
        {
            //if the particle is dead(inactive)
            //respawn the particle
            if (!listWater[i].life)
            {
                listWater[i].life = true;
                listWater[i].transform.position = this.transform.position;
                listWater[i].transform.gameObject.SetActive(true);
                listWater[i].startTime = Time.time;
                listWater[i].particleLifeTime = lifeTime;
                listWater[i].particle.color = DefaultColor.GetColor(currentColor);
                listWater[i].color = currentColor;
                isCreateNew = true;
                // Only one particle is revived per call.
                break;
            }
        }

        //If there is no particle ready to reproduce
        //Create a new particle
        if (!isCreateNew)
        {
            myWaterPar = Instantiate(Water, transform.position, Quaternion.identity).GetComponent<DynamicParticle>();
            myWaterPar.particleLifeTime = lifeTime;
            myWaterPar.particle.color = DefaultColor.GetColor(currentColor);
            myWaterPar.color = currentColor;
            listWater.Add(myWaterPar);
        }
    }
}
