/*
 * Drives the in-game HUD controls. At Start it loads weapon icons for the player's first three
 * weapons. It also manages the selected-weapon highlight, the crouch button sprite, and the
 * grenade button with its count.
 */
using UnityEngine;
using UnityEngine.UI;
using Mirinia.Inputcontrol;
using Mirinia.Smokehead.Store.Scriptable.Weapon;
using Mirinia.Smokehead.Player.Data;

public class GamePlayUIManager : MonoBehaviour {

	public PlayerData playerData;
	public Image crouch;
	public Sprite crouchDown;
	public Sprite crouchUp;
	public GameObject grenadeButton;
	public Text grenadeCount;
	public Image selectedGun;
	public Image [] weapons;
	public GameObject[] weaponSelected;
	public LFJoystick joyStick;

	void Start()
	{
		// Three slots are fixed here, so CurrentWeaponList and the weapons array must each hold at
		// least three entries.
		for (int i = 0; i < 3; i++)
		{
			BaseWeaponScriptableData weapon = playerData.CurrentWeaponList () [i];
			ObjectManager manager = DataManager.instance.objectManager;

			weapons[i].sprite = manager.GetSprite(TypeOfList.InGameGun,weapon.ItemName);
		}
		selectedGun.sprite = weapons [0].sprite;
	}

	void OnEnable()
	{
		joyStick.OnPointerUp (null);
	}

	public void OnGrenadeThrough(int remainGrenadeCount)
	{
		if(remainGrenadeCount >0)
		{
			grenadeButton.SetActive(true);
			// A count of zero or less hides the button rather than showing 0.
			grenadeCount.text =string.Empty + remainGrenadeCount;
		}
		else
		{
			grenadeButton.SetActive(false);
		}
	}

	public void SetCrouch(bool isCrouch)
	{
		if(isCrouch)
		{
			crouch.sprite = crouchUp;
		}
		else
		{
			crouch.sprite = crouchDown;
		}
	}
	
	public void WeaponChange(int index)
	{
		// Indices above 2 leave the HUD unchanged, matching the three icon slots.
		if(index > 2)
		{
			return;
		}
		selectedGun.sprite = weapons [index].sprite;
		for (int i = 0; i < 3; i++) {
			if(i == index)
			{
				weaponSelected[i].SetActive(true);
			}
			else
			{
				weaponSelected[i].SetActive(false);
			}
		}
	}
}
