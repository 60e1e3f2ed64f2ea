/*
 * Gives one trigger a role chosen by destroytype: collectible orb, breakable orb spawner, level
 * finish, spear activator, wave starter or shuriken-breakable hut. OnTriggerEnter2D matches the
 * hitting collider's tag to the role and acts through LevelManager, the shared guimanager instance
 * or this object's Animator and colliders. The hut role also uses Start, which picks the first
 * break stage, and Update, which fades the hut's child sprites to white after it breaks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class CollisionTrigger : MonoBehaviour
{
    public enum DestroyType
    {
        orb, orbspawner, finish, spearenable, breakablehut, wavestop
    }

    public DestroyType destroytype;
    public GameObject orb, bomb;
    public GameObject OnCollect;
    /// <summary>
    /// Shown in order, one per shuriken hit; the hit after the last stage breaks the hut.
    /// </summary>
    public Sprite[] hutbreakstages;
    public SpriteRenderer breakable;
    bool gowhite;

    int currhutimage;
    SpriteRenderer[] hutsprites;


    public AudioClip clip;
    void Start()
    {

        if (destroytype == DestroyType.breakablehut)
        {
            // Levels below 4 skip stage 0, so with three stages the hut breaks on the third hit
            // instead of the fourth.
            if (LevelManager.levelno<4)
            {
                currhutimage = 1;
            }
            else
            {
                currhutimage = 0;
            }

        }
    }


    void Update()
    {
        // Child sprites are fetched anew each frame, after the breakable child has been destroyed;
        // fading stops once this object's own sprite is white.
        if (gowhite && GetComponent<SpriteRenderer>().color != Color.white)
        {

            hutsprites = GetComponentsInChildren<SpriteRenderer>();
            foreach (SpriteRenderer tempsprite in hutsprites)
            {
                tempsprite.color = Color.Lerp(tempsprite.color, Color.white, 2 * Time.deltaTime);
            }
        }
    }

    public void OnTriggerEnter2D(Collider2D hit)
    {
        ////////collecting orbs at base position
        if (hit.tag == "Player" && destroytype == DestroyType.orb)
        {
            Instantiate(OnCollect, transform.position, Quaternion.identity);
            guimanager.instance.OneShotAudioSource.PlayOneShot(clip);
            FindObjectOfType<LevelManager>().orbsCollected += 1;
            Destroy(gameObject);
        }
        else if (destroytype == DestroyType.orbspawner && (hit.tag == "shuriken" || hit.tag == "Player" && hit.GetComponentInParent<PlayerMove>().isdash))
        {
            // && binds tighter than ||, so this opens for any shuriken or for a dashing player.
            // Range(0, 100) yields 0 to 99, giving orb and bomb even odds.
            int randomno = Random.Range(0, 100);
            Instantiate(randomno < 50 ? orb : bomb, transform.position, Quaternion.identity);
            GetComponent<Animator>().SetTrigger("explode");
            // Collider off so hits during the explode animation spawn nothing more.
            GetComponent<Collider2D>().enabled = false;
            StartCoroutine(Destroy());
        }
        else if (hit.tag == "Player" && destroytype == DestroyType.finish)
        {
            GetComponentInParent<LevelManager>().MoveToFinalWaves();
        }
        else if (hit.tag == "Player" && destroytype == DestroyType.spearenable)
        {
            GetComponent<Animator>().enabled = true;
            guimanager.instance.OneShotAudioSource.PlayOneShot(clip);
            GetComponent<Collider2D>().enabled = false;
        }
        else if (hit.tag == "Player" && destroytype == DestroyType.wavestop)
        {
            GetComponentInParent<LevelManager>().StartWaves();//start wave
            // Deactivated so the waves start only once.
            gameObject.SetActive(false);
        }
        else if (hit.tag == "shuriken" && destroytype == DestroyType.breakablehut)
        {
            if (currhutimage < hutbreakstages.Length)
            {
                breakable.sprite = hutbreakstages[currhutimage];

                currhutimage += 1;
            }
            else
            {
                gowhite = true;
                // Once broken, the visual child is removed, the collider is disabled so later
                // shurikens pass, and the shuriken button's animator stops.
                Destroy(breakable.gameObject);//hutbroken visual destroy
                GetComponent<BoxCollider2D>().enabled = false;
                if (guimanager.instance.istutorial)
                {
                    FindObjectOfType<Tutorial>().SetButtonStates(true, true, true, false, false,false);//player mouvemnet enable dash shuriken etc to disable
                }
                guimanager.instance.btns.shurikenbtn.GetComponent<Animator>().enabled = false;
            }
        }
    }
    /// <summary>
    /// Waits two thirds of the current animator state's length, then calls Object.Destroy;
    /// StartCoroutine(Destroy()) picks this parameterless overload.
    /// </summary>
    public IEnumerator Destroy()
    {
        yield return new WaitForSeconds(GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length / 1.5f);//so that animation complete destroy it
        Destroy(gameObject);
    }
}
