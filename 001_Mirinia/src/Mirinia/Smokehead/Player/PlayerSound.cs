/*
 * Plays the clip listed for an action as a one-shot on the required AudioSource, which is fetched
 * on first use. An action with no entry plays nothing.
 */
using System;
using UnityEngine;

namespace Mirinia.Smokehead.Player
{
    /// <summary>
    /// The player's own sounds (hit, die, ...), one clip per action.
    /// </summary>
    [RequireComponent(typeof(AudioSource))]
    public class PlayerSound : MonoBehaviour
    {
        [Serializable]
        public struct ActionClip
        {
            public ActionType actionType;
            public AudioClip clip;
        }

        [SerializeField] private ActionClip[] clips = new ActionClip[0];
        private AudioSource audioSource;

        public void Play(ActionType actionType)
        {
            if (audioSource == null)
                audioSource = GetComponent<AudioSource>();
            // Only the first matching entry plays; any later entry for the same action is never
            // reached.
            foreach (ActionClip actionClip in clips)
            {
                if (actionClip.actionType == actionType)
                {
                    audioSource.PlayOneShot(actionClip.clip);
                    return;
                }
            }
        }
    }
}
