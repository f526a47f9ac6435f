/*
 * Waits `time` seconds, then stops this object's particle system. One second later it destroys the
 * whole GameObject.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AutoDestroy : MonoBehaviour
{
    public float time;
    public float delayDestroy;
    ParticleSystem myPar;
    
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(AutoDes());
    }

    IEnumerator AutoDes()   
    {
        yield return new WaitForSeconds(time);
        myPar = GetComponent<ParticleSystem>();
        myPar.Stop();
        // Stopping only ends emission, so this second leaves already emitted particles visible
        // before Destroy removes them.
        yield return new WaitForSeconds(1f);
        Destroy(this.gameObject);
    }

}
