/*
 * Shows a timed card about a killer. SetWhoKilledInfo looks the killer up in the room and reads
 * their profile from JSON stored on the player. It fills in name, kill sign, rank and weapon, then
 * hides the card after killerScreenDisableTime seconds through Invoke.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Mirinia.Smokehead.GamePlayUI {
	public class KilledScreen : MonoBehaviour {
		[SerializeField]
		Text killerName;
		[SerializeField]
		Image killerSign,killerRank,killerWeapon;
		[SerializeField]
		Text killerWeaponName;
		[SerializeField]
		float killerScreenDisableTime;

		public void SetWhoKilledInfo(WhoKilled whoKilled)
		{
			PhotonPlayer photonPlayer = PhotonPlayer.Find(whoKilled.playerId);
			// A killer who has left the room has no info to show: the card stays hidden.
			if(photonPlayer == null)
			{
				gameObject.SetActive(false);
				return;
			}
			string playerInfoString = photonPlayer.GetLocalInfo();
			PlayerInfo playerInfo = 
					Newtonsoft.Json.JsonConvert.DeserializeObject<PlayerInfo>(playerInfoString);

			// When the killer is the local player, the card stays hidden.
			if(whoKilled.playerId.Equals(PhotonNetwork.player.ID))
			{
				gameObject.SetActive(false);
				return;
			}
			killerName.text = playerInfo.name;
			killerSign.sprite = DataManager.instance.objectManager.GetSprite(TypeOfList.KillSign, 
					GameManager.instance.KillSignData.GetKillSign(playerInfo.killSignId).id+string.Empty);
			killerRank.sprite = GameManager.instance.RankData.CurrentRank(playerInfo.rankId).image;

			Mirinia.Smokehead.Store.Scriptable.Weapon.BaseWeaponScriptableData weapon 
						= DataManager.instance.GetWeapon(whoKilled.weaponId);
			killerWeapon.sprite = DataManager.instance.objectManager.GetSprite(TypeOfList.MainScreen,
														weapon.ItemName);
			killerWeaponName.text = weapon.name;
			gameObject.SetActive(true);
			// A second call within the delay does not cancel the first pending DisableScreen.
			Invoke("DisableScreen",killerScreenDisableTime);
		}

		void DisableScreen()
		{
			gameObject.SetActive(false);
		}
	}
}
