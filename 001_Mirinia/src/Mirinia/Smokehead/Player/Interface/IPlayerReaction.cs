/*
 * Paired start and stop callbacks for each player action, with the grenade's pin-out and throw as
 * its pair; PlayerBaseNetwork implements them all as empty virtual methods.
 */
namespace Mirinia.Smokehead.Player.Interface
{
    /// <summary>
    /// What a player script does when one of the player's actions starts or stops.
    /// </summary>
    public interface IPlayerReaction
    {
        void OnStartJumpReaction();
        void OnStopJumpReaction();
        void OnStartCrouchReaction();
        void OnStopCrouchReaction();
        void OnStartFireReaction();
        void OnStopFireReaction();
        void OnStartZoomReaction();
        void OnStopZoomReaction();
        void OnStartReloadReaction();
        void OnStopReloadReaction();
        void OnGrenadePinOutReaction();
        void OnGrenadeThrowReaction();
        void OnStartPrimaryWeaponChangeReaction();
        void OnStopPrimaryWeaponChangeReaction();
        void OnStartSecondaryWeaponChangeReaction();
        void OnStopSecondaryWeaponChangeReaction();
        void OnStartKnifeChangeReaction();
        void OnStopKnifeChangeReaction();
        /// <summary>
        /// The weapon-cycling members end in Action, not Reaction; implementers must use these
        /// exact names.
        /// </summary>
        void OnStartNextWeaponAction();
        void OnStopNextWeaponAction();
        void OnStartPreviousWeaponAction();
        void OnStopPreviousWeaponAction();
    }
}
