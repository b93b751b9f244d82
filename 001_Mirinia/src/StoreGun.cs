/*
 * Shows a store's gun preview by switching accessory models on and off and swapping the gun
 * texture to match a weapon's current selections. The GunScriptableData overload reads the current
 * silencer, scope, texture and tactical device. It passes each accessory to the category overload
 * and the texture path to the texture loader, while the Accessories overload handles only
 * textures. Each accessory category has its own array of models, and only entries matching the
 * requested accessory stay active. Two rotation helpers reset the preview's X and Y angles and
 * switch its rotation mode.
 */
using Mirinia.Smokehead.Store;
using Mirinia.Smokehead.Store.Scriptable.Weapon;
using UnityEngine;

public class StoreGun : MonoBehaviour
{
    /// <summary>
    /// Each entry pairs a model object with the accessory value it shows, and every loop over these
    /// arrays skips entries whose object is null.
    /// </summary>
    [SerializeField] private AccessorieStruct[] scilencer = default;
    [SerializeField] private AccessorieStruct[] scope = default;
    [SerializeField] private AccessorieStruct[] tacDevice = default;
    [SerializeField] private Renderer gunRenderer = default;
    public GameObject parent = default;
    [SerializeField] private ModalRotation modalRotation = default;
    [SerializeField] private Transform modal = default;
    [SerializeField] private Material gunMaterial = default;
    private Camera camera = default;

    private void Start()
    {
    }

    /// <summary>
    /// A missing silencer, scope or tactical device hides every model of that category, but a
    /// missing texture leaves the last loaded texture in place.
    /// </summary>
    public void UpdateModal(Mirinia.Smokehead.Store.Scriptable.Weapon.GunScriptableData gunData)
    {
        if (gunData.CurrentSilencer() != null)
        {
            this.UpdateModal(GunAccessoriesCategory.Silencer, gunData.CurrentSilencer().GunAccessories);
        }
        else
        {
            this.DisableAllModels(this.scilencer);
        }

        if (gunData.CurrentScope() != null)
        {
            this.UpdateModal(GunAccessoriesCategory.Scope, gunData.CurrentScope().GunAccessories);
        }
        else
        {
            this.DisableAllModels(this.scope);
        }

        if (gunData.CurrentTexture() != null)
        {
            this.UpdateTexture(gunData.CurrentTexture().FullBodyPath());
        }

        if (gunData.CurrentTacticalDevice() != null)
        {
            this.UpdateModal(GunAccessoriesCategory.TacDevice, gunData.CurrentTacticalDevice().GunAccessories);
        }
        else
        {
            this.DisableAllModels(this.tacDevice);
        }
    }

    /// <summary>
    /// Any category other than these three, Texture included, falls through the switch and changes
    /// nothing.
    /// </summary>
    public void UpdateModal(Mirinia.Smokehead.Store.GunAccessoriesCategory category, Mirinia.Smokehead.Store.GunAccessories type)
    {
        switch (category)
        {
            case GunAccessoriesCategory.Silencer:
                this.UpdateScilencer(type);
                break;
            case GunAccessoriesCategory.Scope:
                this.UpdateScope(type);
                break;
            case GunAccessoriesCategory.TacDevice:
                this.UpdateTacticalDevice(type);
                break;
        }
    }

    private void DisableAllModels(AccessorieStruct[] itemList)
    {
        for (int i = 0; i < itemList.Length; i++)
        {
            if (itemList[i].obj == null)
            {
                continue;
            }

            itemList[i].obj.SetActive(false);
        }
    }

    /// <summary>
    /// Only Texture accessories are applied here, so calls with any other category do nothing.
    /// </summary>
    public void UpdateModal(Accessories accessories)
    {
        switch (accessories.GunAccessoriesCategory)
        {
            case GunAccessoriesCategory.Texture:
                this.UpdateTexture(accessories.FullBodyPath());
                break;
        }
    }

    /// <summary>
    /// Every model is switched off first, and then each entry whose accessoriesType equals type is
    /// switched on. With entries for A and B and type B, only B ends active, and passing Non leaves
    /// all of them off.
    /// </summary>
    private void UpdateScilencer(Mirinia.Smokehead.Store.GunAccessories type)
    {
        for (int i = 0; i < this.scilencer.Length; i++)
        {
            if (this.scilencer[i].obj == null)
            {
                continue;
            }

            // activeSelf, not activeInHierarchy: a model under a hidden panel is switched off too.
            if (this.scilencer[i].obj.activeSelf)
            {
                this.scilencer[i].obj.SetActive(false);
            }

            if (type is not GunAccessories.Non && this.scilencer[i].accessoriesType == type)
            {
                this.scilencer[i].obj.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Does the same off-then-match pass as UpdateScilencer, over the scope models.
    /// </summary>
    private void UpdateScope(Mirinia.Smokehead.Store.GunAccessories type)
    {
        for (int i = 0; i < this.scope.Length; i++)
        {
            if (this.scope[i].obj == null)
            {
                continue;
            }

            if (this.scope[i].obj.activeSelf)
            {
                this.scope[i].obj.SetActive(false);
            }

            if (type is not GunAccessories.Non && this.scope[i].accessoriesType == type)
            {
                this.scope[i].obj.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Does the same off-then-match pass as UpdateScilencer, over the tactical device models.
    /// </summary>
    private void UpdateTacticalDevice(Mirinia.Smokehead.Store.GunAccessories type)
    {
        for (int i = 0; i < this.tacDevice.Length; i++)
        {
            if (this.tacDevice[i].obj == null)
            {
                continue;
            }

            if (this.tacDevice[i].obj.activeSelf)
            {
                this.tacDevice[i].obj.SetActive(false);
            }

            if (type is not GunAccessories.Non && this.tacDevice[i].accessoriesType == type)
            {
                this.tacDevice[i].obj.SetActive(true);
            }
        }
    }

    private void UpdateTexture(string path)
    {
        // Resources.Load returns null when no Texture2D exists at the path, and that null is still
        // assigned below, which clears the texture.
        var texture = Resources.Load<Texture2D>(path);

        if (this.gunRenderer != null)
        {
            // Renderer.material gives this renderer its own material instance, so gunMaterial is
            // written separately below.
            this.gunRenderer.material.mainTexture = texture;
        }

        this.gunMaterial.mainTexture = texture;
    }

    /// <summary>
    /// Keeps only the Z angle, so a modal at (30, 45, 90) becomes (0, 0, 90).
    /// </summary>
    public void ResetModalRotation()
    {
        if (this.modal != null)
        {
            this.modal.eulerAngles = new Vector3
            (
                0,
                0,
                this.modal.eulerAngles.z
            );
        }
    }

    /// <summary>
    /// canRotate is always the opposite of automatic: true gives canRotate false and
    /// automaticRotation true, and false gives the reverse.
    /// </summary>
    public void SetModalRotation(bool automatic)
    {
        if (automatic)
        {
            this.modalRotation.canRotate = false;
        }
        else
        {
            this.modalRotation.canRotate = true;
        }

        this.modalRotation.automaticRotation = automatic;
    }
}
