/*
 * Kills the player on entering this trigger: with destroy set it calls Death(true) and removes the
 * player's whole root object, otherwise Death(false) unless the player's shield is up. With
 * isfallingfountain set, each enable turns the collider off for 0.8 seconds before it can hit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BottomCollider : MonoBehaviour
{
    public bool destroy;
    public bool isfallingfountain;
    Collider2D collider;

    // Use this for initialization
    void Start()
    {
        collider = GetComponent<Collider2D>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnEnable()
    {
        if (isfallingfountain)
        {
            StartCoroutine(delay());
        }
    }
    /// <summary>
    /// Fetches the collider itself because OnEnable runs before Start on the first enable, when the
    /// field is still unset.
    /// </summary>
    IEnumerator delay()
    {

        if (!collider)
        {
            collider = GetComponent<Collider2D>();
        }
        collider.enabled = false;
        yield return new WaitForSeconds(.8f);
        collider.enabled = true;

    }
    public void OnTriggerEnter2D(Collider2D hit)
    {
        if (hit.tag == "Player")
        {
            if (destroy)
            {
                hit.GetComponentInParent<PlayerMove>().Death(true);
                Destroy(hit.transform.root.gameObject);
            }
            else
            {
                if (!hit.GetComponentInParent<PlayerMove>().shield)
                {
                    hit.GetComponentInParent<PlayerMove>().Death(false);//death by bottom collider normal

                }
            }
        }
    }
}
