/*
 * A Toggle that plays a click sound when clicked, and on every value change plays popUpSound, runs
 * its EasyTween open animation and recolours its label. The isActive flag limits the animation to
 * the change from off to on and is cleared when the toggle turns off. Awake registers the handler
 * and applies the current isOn once, so the starting colour matches.
 */
using UnityEngine;

using UnityEngine.UI;

using UnityEngine.EventSystems;
public class CustomToogle : Toggle
{
    public AudioClip clickSound;
    public AudioClip popUpSound;
    public EasyTween easyTween;
    AudioSource gameAudioSource;
    /// <summary>
    /// SettingsPanel.OnValueChange uses this number as the index of the panel to show or hide.
    /// </summary>
    public int buttonNo;
    public Text buttonName;
    public Color selected;
    public Color unSelected;
    /// <summary>
    /// True while the toggle is on and has already played its tween.
    /// </summary>
    bool isActive;

    protected override void Awake()
    {
        base.Awake();
        gameAudioSource = GameObject.FindGameObjectWithTag("ClickSoundManager").GetComponent<AudioSource>();
        onValueChanged.AddListener(OnValueToggled);
        // When the toggle starts on, this first call also plays popUpSound and the tween.
        OnValueToggled(isOn);
    }

    public override void OnPointerClick(PointerEventData eventData)
    {
        base.OnPointerClick(eventData);
        if (clickSound != null)
        {
            gameAudioSource.PlayOneShot(clickSound); 
        }
    }
    
    public void OnValueToggled(bool value)
    {
        if (value)
        {
            if (popUpSound != null)
            {
                gameAudioSource.PlayOneShot(popUpSound);
            }
            if (!isActive && easyTween!=null)
            {
                easyTween.ChangeSetState(false);
                easyTween.OpenCloseObjectAnimation();
                isActive = true;
            }
            if (buttonName != null)
            {
                buttonName.color = selected;
            }
        }
        else
        {
            if (buttonName != null)
            {
                buttonName.color = unSelected;
            }
            isActive = false;
        }
    }
}
