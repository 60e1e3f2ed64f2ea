/*
 * Removes its object after delaydestroy seconds when that is positive, or, when it is 0, as soon
 * as the attached ParticleSystem stops playing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestroyParticle : MonoBehaviour
{

    public float delaydestroy;
    // Use this for initialization
    IEnumerator Start()
    {
        yield return new WaitForSeconds(delaydestroy);
        if (delaydestroy > 0)
        {
            Destroy(gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (delaydestroy == 0 && !GetComponent<ParticleSystem>().isPlaying)
        {
            Destroy(gameObject);
        }
    }
}
