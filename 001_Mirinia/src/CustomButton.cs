/*
 * A Button that, after the normal click handling, plays clickSound once through an AudioSource
 * found in Awake on the object tagged ClickSoundManager.
 */
using UnityEngine;

using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]

public class CustomButton : Button
{
    public AudioClip clickSound;
    AudioSource gameAudioSource;

    protected override void Awake()
    {
        base.Awake();
        // The lookup runs once, so the tagged object must already exist when this button wakes.
        gameAudioSource = GameObject.FindGameObjectWithTag("ClickSoundManager").GetComponent<AudioSource>();
    }

    public override void OnPointerClick(PointerEventData eventData)
    {
        base.OnPointerClick(eventData);
        if (clickSound != null)
        {
            gameAudioSource.PlayOneShot(clickSound);
        }
    }
}
