using Mirinia.Smokehead.Player.Data;
using Mirinia.Smokehead.Store;
using Mirinia.Smokehead.Store.Scriptable;
using UnityEngine;

/// <summary>
/// The character model of the store (and of a player in a match): it wears the jacket and mask
/// models the data names, turns on its stand, and plays its idle and dance animations.
/// </summary>
public class StoreCharacter : MonoBehaviour
{
    private const string IDLE = "Idle";
    private const string DANCE = "Dance";
    private const string ACCESSORY_ANIMATION = "AccessoryAnimation";

    [SerializeField] private CharacterAccessorieStruct[] jackets = new CharacterAccessorieStruct[0];
    [SerializeField] private CharacterAccessorieStruct[] masks = new CharacterAccessorieStruct[0];
    [SerializeField] private Animator animator;
    [SerializeField] private ModalRotation modalRotation;
    [SerializeField] private Transform modal;
    [SerializeField] private int numberOfDances = 3;

    public bool isIdeal;
    private int currentDance;

    /// <summary>
    /// Shows the jacket or mask model of the given kind and hides the others of that slot.
    /// </summary>
    public void CustomiseModal(ArmourType armourType, CharacterAccessories accessories)
    {
        CharacterAccessorieStruct[] models = armourType == ArmourType.Jacket ? jackets : masks;
        for (int i = 0; i < models.Length; i++)
        {
            if (models[i].obj != null)
            {
                models[i].obj.SetActive(models[i].accessoriesType == accessories);
            }
        }
    }

    /// <summary>
    /// Dresses the model in the player's current jacket and mask.
    /// </summary>
    public void CustomiseModal(PlayerData playerData)
    {
        CustomiseModal(ArmourType.Jacket, playerData.CurrentJacket().CharacterAccessories);
        CustomiseModal(ArmourType.Mask, playerData.CurrentMask().CharacterAccessories);
    }

    /// <summary>
    /// Shows the character with the jacket and mask it comes with.
    /// </summary>
    public void UpdateBody(CharacterScriptableData character)
    {
        CustomiseModal(ArmourType.Jacket, character.CharacterJacket().CharacterAccessories);
        CustomiseModal(ArmourType.Mask, character.CharacterMask().CharacterAccessories);
    }

    /// <summary>
    /// Places the model in front of the camera at the given offset, at the given scale.
    /// </summary>
    public void SetModalAccordingToCamera(Camera camera, Vector3 positionFromCamera, int scale)
    {
        transform.position = camera.transform.position + camera.transform.rotation * positionFromCamera;
        transform.localScale = Vector3.one * scale;
    }

    public void SetIdelAnimation()
    {
        isIdeal = true;
        animator.SetTrigger(IDLE);
    }

    /// <summary>
    /// Steps to the next (1) or previous (-1) dance, wrapping around.
    /// </summary>
    public void SetDanceAnimation(int step)
    {
        currentDance = ((currentDance + step) % numberOfDances + numberOfDances) % numberOfDances;
        isIdeal = false;
        animator.SetInteger(DANCE, currentDance);
    }

    /// <summary>
    /// Plays the animation that goes with the character's outfit.
    /// </summary>
    public void ChangeAnimation(CharacterAccessories accessories)
    {
        isIdeal = false;
        animator.SetInteger(ACCESSORY_ANIMATION, (int)accessories);
    }

    public void ResetModalRotation()
    {
        if (modal != null)
        {
            modal.localRotation = Quaternion.identity;
        }
    }

    /// <summary>
    /// True turns the model by itself; false hands rotation to the player.
    /// </summary>
    public void SetRotation(bool automatic)
    {
        modalRotation.automaticRotation = automatic;
        modalRotation.canRotate = !automatic;
    }
}
