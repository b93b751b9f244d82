/*
 * Contract for seven player actions: jump, crouch, fire, zoom, reload, grenade and knife. Each
 * action has Start and Stop calls, and Add and Remove methods that take an IPlayerReaction.
 */
namespace Mirinia.Smokehead.Player.Interface
{
	public interface IPlayerAction
	{
		void StartJumpAction();
		void StopJumpAction();
		void StartCrouchAction();
		void StopCrouchAction();
		void StartFireAction();
		void StopFireAction();
		void StartZoomAction();
		void StopZoomAction();
		void StartReloadAction();
		void StopReloadAction();
		void StartGrenadeAction();
		void StopGrenadeAction();
		void StartKnifeAction();
		void StopKnifeAction();
		
		/// <summary>
		/// The registration methods mirror the seven actions in the same order; the knife pair is
		/// named KnifeChange, not Knife.
		/// </summary>
		void AddJumpAction(IPlayerReaction jumpReaction);
		void RemoveJumpAction(IPlayerReaction jumpReaction);
		void AddCrouchAction(IPlayerReaction crouchReaction);
		void RemoveCrouchAction(IPlayerReaction crouchReaction);
		void AddFireAction(IPlayerReaction fireReaction);
		void RemoveFireAction(IPlayerReaction fireReaction);
		void AddZoomAction(IPlayerReaction zoomReaction);
		void RemoveZoomAction(IPlayerReaction zoomReaction);
		void AddReloadAction(IPlayerReaction reloadReaction);
		void RemoveReloadAction(IPlayerReaction reloadReaction);
		void AddGrenadeAction(IPlayerReaction grenadeReaction);
		void RemoveGrenadeAction(IPlayerReaction grenadeReaction);
		void AddKnifeChangeAction(IPlayerReaction knifeReacion);
		void RemoveKnifeChangeAction(IPlayerReaction knifeReacion);
	}
}
