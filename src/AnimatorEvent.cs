/*
 * Plays a clip through the shared one-shot audio source whenever the animator enters the state
 * this behaviour is attached to.
 */
using UnityEngine;

public class AnimatorEvent : StateMachineBehaviour
{
    public AudioClip clip;
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        guimanager.instance.OneShotAudioSource.PlayOneShot(clip);
    }
}
