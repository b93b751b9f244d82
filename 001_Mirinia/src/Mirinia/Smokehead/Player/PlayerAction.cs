using UnityEngine;
using Mirinia.Smokehead.Player.Interface;

namespace Mirinia.Smokehead.Player
{
    /// <summary>
    /// Player Action.
    /// </summary>
    public class PlayerAction : IPlayerAction
    {
        /// <summary>
        /// Deligate.
        /// </summary>
        delegate void UpdateAction();

        /// <summary>
        /// Each event is null until its first handler is added and becomes null again once the last
        /// one is removed, so every raise below checks for null first. Start and stop events come
        /// in pairs and are always added and removed together by the Add/Remove methods.
        /// </summary>
        private event UpdateAction OnStartJumpAction;
        private event UpdateAction OnStopJumpAction;
        private event UpdateAction OnStartCrouchAction;
        private event UpdateAction OnStopCrouchAction;
        private event UpdateAction OnStartFireAction;
        private event UpdateAction OnStopFireAction;
        private event UpdateAction OnStartZoomAction;
        private event UpdateAction OnStopZoomAction;
        private event UpdateAction OnStartReloadAction;
        private event UpdateAction OnStopReloadAction;
        private event UpdateAction OnStartGrenadeAction;
        private event UpdateAction OnStopGrenadeAction;
        private event UpdateAction OnStartChangePrimaryWeaponAction;
        private event UpdateAction OnStopChangePrimaryWeaponAction;
        private event UpdateAction OnStartChangeSecondaryWeaponAction;
        private event UpdateAction OnStopChangeSecondaryWeaponAction;
        private event UpdateAction OnStartChangeKnifeAction;
        private event UpdateAction OnStopChangeKnifeAction;
        private event UpdateAction OnStartNextWeaponAction;
        private event UpdateAction OnStopNextWeaponAction;
        private event UpdateAction OnStartPreviousWeaponAction;
        private event UpdateAction OnStopPreviousWeaponAction;
        #region START-STOP ACTION
        /// <summary>
        /// Starts the jump action.
        /// </summary>
        public void StartJumpAction(){
            // Calling a null event would throw a NullReferenceException, so with no subscribers
            // this method does nothing. Handlers run in the order they were added. If one handler
            // throws, the handlers after it are skipped.
            if (OnStartJumpAction != null) {
                OnStartJumpAction();
            }
        }

        /// <summary>
        /// Stops the jump action.
        /// </summary>
        public void StopJumpAction(){
            // With no subscribers this is a no-op. A stop is raised even if no start came before
            // it, so handlers should not assume the two calls are matched.
            if (OnStopJumpAction != null) {
                OnStopJumpAction();
            }
        }

        /// <summary>
        /// Starts the crouch action.
        /// </summary>
        public void StartCrouchAction(){
            if (OnStartCrouchAction != null) {
                OnStartCrouchAction();
            }
        }

        /// <summary>
        /// Stops the crouch action.
        /// </summary>
        public void StopCrouchAction(){
            if (OnStopCrouchAction != null) {
                OnStopCrouchAction();
            }
        }

        /// <summary>
        /// Starts the fire action.
        /// </summary>
        public void StartFireAction(){
            if (OnStartFireAction != null) {
                OnStartFireAction();
            }
        }

        /// <summary>
        /// Stops the fire action.
        /// </summary>
        public void StopFireAction(){
            if (OnStopFireAction != null) {
                OnStopFireAction();
            }
        }

        /// <summary>
        /// Starts the zoom action.
        /// </summary>
        public void StartZoomAction(){
            if (OnStartZoomAction != null) {
                OnStartZoomAction();
            }
        }

        /// <summary>
        /// Stops the zoom action.
        /// </summary>
        public void StopZoomAction(){
            if (OnStopZoomAction != null) {
                OnStopZoomAction();
            }
        }

        /// <summary>
        /// Starts the reload action.
        /// </summary>
        public void StartReloadAction(){
            if (OnStartReloadAction != null) {
                OnStartReloadAction();
            }
        }

        /// <summary>
        /// Stops the reload action.
        /// </summary>
        public void StopReloadAction(){
            if (OnStopReloadAction != null) {
                OnStopReloadAction();
            }
        }

        /// <summary>
        /// Starts the grenade action.
        /// </summary>
        public void StartGrenadeAction(){
            if (OnStartGrenadeAction != null) {
                OnStartGrenadeAction();
            }
        }

        /// <summary>
        /// Stops the grenade action.
        /// </summary>
        public void StopGrenadeAction(){
            if (OnStopGrenadeAction != null) {
                OnStopGrenadeAction();
            }
        }

        /// <summary>
        /// Starts the knife action.
        /// </summary>
        public void StartKnifeAction(){
            // This raises the same event as StartChangeKnifeAction, so subscribers added through
            // AddKnifeChangeAction receive both calls, and nothing can tell them apart.
            if (OnStartChangeKnifeAction != null) {
                OnStartChangeKnifeAction();
            }
        }

        /// <summary>
        /// Stops the knife action.
        /// </summary>
        public void StopKnifeAction(){
            // This shares the stop-knife event with StopChangeKnifeAction, so both reach the same
            // handlers.
            if (OnStopChangeKnifeAction != null) {
                OnStopChangeKnifeAction();
            }
        }

        /// <summary>
        /// Starts the change primary weapon action.
        /// </summary>
        public void StartChangePrimaryWeaponAction(){
            if (OnStartChangePrimaryWeaponAction != null) {
                OnStartChangePrimaryWeaponAction();
            }
        }
            
        /// <summary>
        /// Stops the change primary weapon action.
        /// </summary>
        public void StopChangePrimaryWeaponAction(){
            if (OnStopChangePrimaryWeaponAction != null) {
                OnStopChangePrimaryWeaponAction();
            }
        }

        /// <summary>
        /// Starts the change secondary weapon action.
        /// </summary>
        public void StartChangeSecondaryWeaponAction(){
            if (OnStartChangeSecondaryWeaponAction != null) {
                OnStartChangeSecondaryWeaponAction();
            }
        }
            
        /// <summary>
        /// Stops the change secondary weapon action.
        /// </summary>
        public void StopChangeSecondaryWeaponAction(){
            if (OnStopChangeSecondaryWeaponAction != null) {
                OnStopChangeSecondaryWeaponAction();
            }
        }

        /// <summary>
        /// Starts the change knife action.
        /// </summary>
        public void StartChangeKnifeAction(){
            // This raises the event that StartKnifeAction also raises.
            if (OnStartChangeKnifeAction != null) {
                OnStartChangeKnifeAction();
            }
        }

        /// <summary>
        /// Stops the change knife action.
        /// </summary>
        public void StopChangeKnifeAction(){
            // This raises the event that StopKnifeAction also raises.
            if (OnStopChangeKnifeAction != null) {
                OnStopChangeKnifeAction();
            }
        }

        /// <summary>
        /// Starts the next weapon action.
        /// </summary>
        public void StartNextWeaponAction(){
            if (OnStartNextWeaponAction != null) {
                OnStartNextWeaponAction();
            }
        }
            
        /// <summary>
        /// Stops the next weapon action.
        /// </summary>
        public void StopNextWeaponAction(){
            if (OnStopNextWeaponAction != null) {
                OnStopNextWeaponAction();
            }
        }

        /// <summary>
        /// Starts the previous weapon action.
        /// </summary>
        public void StartPreviousWeaponAction(){
            if (OnStartPreviousWeaponAction != null) {
                OnStartPreviousWeaponAction();
            }
        }
            
        /// <summary>
        /// Stops the previous weapon action.
        /// </summary>
        public void StopPreviousWeaponAction(){
            if (OnStopPreviousWeaponAction != null) {
                OnStopPreviousWeaponAction();
            }
        }
        #endregion END START-STOP ACTION

        #region ACTION INTERFACES
        /// <summary>
        /// Adds the jump action.
        /// </summary>
        /// <param name="jumpReaction">Jump reaction.</param>
        public void AddJumpAction(IPlayerReaction jumpReaction){
            // The method group binds to this reaction instance. If jumpReaction is null, the call
            // throws here before either event changes. Adding the same reaction twice makes it run
            // twice per raise.
            OnStartJumpAction = OnStartJumpAction + jumpReaction.OnStartJumpReaction;
            // The stop handler is added right after the start handler so the pair stays registered
            // together. Removing only one of them would leave a handler that still gets called.
            OnStopJumpAction = OnStopJumpAction + jumpReaction.OnStopJumpReaction;
        }

        /// <summary>
        /// Removes the jump action.
        /// </summary>
        /// <param name="jumpReaction">Jump reaction.</param>
        public void RemoveJumpAction(IPlayerReaction jumpReaction){
            // Delegate subtraction matches on both target and method, and removes the most
            // recently added occurrence. For example, after two adds and one remove, one call per
            // raise is left. Removing a reaction that was never added leaves the event unchanged.
            OnStartJumpAction = OnStartJumpAction - jumpReaction.OnStartJumpReaction;
            // Once its last handler is removed, the event goes back to null, and StopJumpAction
            // then does nothing.
            OnStopJumpAction = OnStopJumpAction - jumpReaction.OnStopJumpReaction;
        }

        /// <summary>
        /// Adds the crouch action.
        /// </summary>
        /// <param name="crouchReaction">Crouch reaction.</param>
        public void AddCrouchAction(IPlayerReaction crouchReaction){
            OnStartCrouchAction = OnStartCrouchAction + crouchReaction.OnStartCrouchReaction;
            OnStopCrouchAction = OnStopCrouchAction + crouchReaction.OnStopCrouchReaction;
        }

        /// <summary>
        /// Removes the crouch action.
        /// </summary>
        /// <param name="crouchReaction">Crouch reaction.</param>
        public void RemoveCrouchAction(IPlayerReaction crouchReaction){
            OnStartCrouchAction = OnStartCrouchAction - crouchReaction.OnStartCrouchReaction;
            OnStopCrouchAction = OnStopCrouchAction - crouchReaction.OnStopCrouchReaction;
        }

        /// <summary>
        /// Adds the fire action.
        /// </summary>
        /// <param name="fireReaction">Fire reaction.</param>
        public void AddFireAction(IPlayerReaction fireReaction){
            OnStartFireAction = OnStartFireAction + fireReaction.OnStartFireReaction;
            OnStopFireAction = OnStopFireAction + fireReaction.OnStopFireReaction;
        }

        /// <summary>
        /// Removes the fire action.
        /// </summary>
        /// <param name="fireReaction">Fire reaction.</param>
        public void RemoveFireAction(IPlayerReaction fireReaction){
            OnStartFireAction = OnStartFireAction - fireReaction.OnStartFireReaction;
            OnStopFireAction = OnStopFireAction - fireReaction.OnStopFireReaction;
        }

        /// <summary>
        /// Adds the zoom action.
        /// </summary>
        /// <param name="zoomReaction">Zoom reaction.</param>
        public void AddZoomAction(IPlayerReaction zoomReaction){
            OnStartZoomAction = OnStartZoomAction + zoomReaction.OnStartZoomReaction;
            OnStopZoomAction = OnStopZoomAction + zoomReaction.OnStopZoomReaction;
        }

        /// <summary>
        /// Removes the zoom action.
        /// </summary>
        /// <param name="zoomReaction">Zoom reaction.</param>
        public void RemoveZoomAction(IPlayerReaction zoomReaction){
            OnStartZoomAction = OnStartZoomAction - zoomReaction.OnStartZoomReaction;
            OnStopZoomAction = OnStopZoomAction - zoomReaction.OnStopZoomReaction;
        }

        /// <summary>
        /// Adds the reload action.
        /// </summary>
        /// <param name="reloadReaction">Reload reaction.</param>
        public void AddReloadAction(IPlayerReaction reloadReaction){
            OnStartReloadAction = OnStartReloadAction + reloadReaction.OnStartReloadReaction;
            OnStopReloadAction = OnStopReloadAction + reloadReaction.OnStopReloadReaction;
        }

        /// <summary>
        /// Removes the reload action.
        /// </summary>
        /// <param name="reloadReaction">Reload reaction.</param>
        public void RemoveReloadAction(IPlayerReaction reloadReaction){
            OnStartReloadAction = OnStartReloadAction - reloadReaction.OnStartReloadReaction;
            OnStopReloadAction = OnStopReloadAction - reloadReaction.OnStopReloadReaction;
        }

        /// <summary>
        /// Adds the grenade action.
        /// </summary>
        /// <param name="grenadeReaction">Grenade reaction.</param>
        public void AddGrenadeAction(IPlayerReaction grenadeReaction){
            // For the grenade, the start of the command goes to the pin-out reaction and the stop
            // goes to the throw reaction. So the throw happens when the command ends, not when it
            // begins.
            OnStartGrenadeAction = OnStartGrenadeAction + grenadeReaction.OnGrenadePinOutReaction;
            OnStopGrenadeAction = OnStopGrenadeAction + grenadeReaction.OnGrenadeThrowReaction;
        }

        /// <summary>
        /// Removes the grenade action.
        /// </summary>
        /// <param name="grenadeReaction">Grenade reaction.</param>
        public void RemoveGrenadeAction(IPlayerReaction grenadeReaction){
            // Removal has to name the same pin-out and throw methods that were used when adding,
            // or the handlers stay subscribed.
            OnStartGrenadeAction = OnStartGrenadeAction - grenadeReaction.OnGrenadePinOutReaction;
            OnStopGrenadeAction = OnStopGrenadeAction - grenadeReaction.OnGrenadeThrowReaction;
        }

        /// <summary>
        /// Adds the primary weapon change action.
        /// </summary>
        /// <param name="primaryWeaponReacion">Primary weapon reacion.</param>
        public void AddPrimaryWeaponChangeAction(IPlayerReaction primaryWeaponReacion){
            OnStartChangePrimaryWeaponAction = OnStartChangePrimaryWeaponAction + primaryWeaponReacion.OnStartPrimaryWeaponChangeReaction;
            OnStopChangePrimaryWeaponAction = OnStopChangePrimaryWeaponAction + primaryWeaponReacion.OnStopPrimaryWeaponChangeReaction;
        }

        /// <summary>
        /// Removes the primary weapon change action.
        /// </summary>
        /// <param name="primaryWeaponReacion">Primary weapon reacion.</param>
        public void RemovePrimaryWeaponChangeAction(IPlayerReaction primaryWeaponReacion){
            OnStartChangePrimaryWeaponAction = OnStartChangePrimaryWeaponAction - primaryWeaponReacion.OnStartPrimaryWeaponChangeReaction;
            OnStopChangePrimaryWeaponAction = OnStopChangePrimaryWeaponAction - primaryWeaponReacion.OnStopPrimaryWeaponChangeReaction;
        }

        /// <summary>
        /// Adds the secondary weapon change action.
        /// </summary>
        /// <param name="secondaryWeaponReacion">Secondary weapon reacion.</param>
        public void AddSecondaryWeaponChangeAction(IPlayerReaction secondaryWeaponReacion){
            OnStartChangeSecondaryWeaponAction = OnStartChangeSecondaryWeaponAction + secondaryWeaponReacion.OnStartSecondaryWeaponChangeReaction;
            OnStopChangeSecondaryWeaponAction = OnStopChangeSecondaryWeaponAction + secondaryWeaponReacion.OnStopSecondaryWeaponChangeReaction;
        }

        /// <summary>
        /// Removes the secondary weapon change action.
        /// </summary>
        /// <param name="secondaryWeaponReacion">Secondary weapon reacion.</param>
        public void RemoveSecondaryWeaponChangeAction(IPlayerReaction secondaryWeaponReacion){
            OnStartChangeSecondaryWeaponAction = OnStartChangeSecondaryWeaponAction - secondaryWeaponReacion.OnStartSecondaryWeaponChangeReaction;
            OnStopChangeSecondaryWeaponAction = OnStopChangeSecondaryWeaponAction - secondaryWeaponReacion.OnStopSecondaryWeaponChangeReaction;
        }

        /// <summary>
        /// Adds the knife change action.
        /// </summary>
        /// <param name="knifeReacion">Knife reacion.</param>
        public void AddKnifeChangeAction(IPlayerReaction knifeReacion){
            // These handlers are called by both the Knife and the ChangeKnife start/stop methods.
            OnStartChangeKnifeAction = OnStartChangeKnifeAction + knifeReacion.OnStartKnifeChangeReaction;
            OnStopChangeKnifeAction = OnStopChangeKnifeAction + knifeReacion.OnStopKnifeChangeReaction;
        }

        /// <summary>
        /// Removes the knife change action.
        /// </summary>
        /// <param name="knifeReacion">Knife reacion.</param>
        public void RemoveKnifeChangeAction(IPlayerReaction knifeReacion){
            OnStartChangeKnifeAction = OnStartChangeKnifeAction - knifeReacion.OnStartKnifeChangeReaction;
            OnStopChangeKnifeAction = OnStopChangeKnifeAction - knifeReacion.OnStopKnifeChangeReaction;
        }

        /// <summary>
        /// Adds the next weapon change action.
        /// </summary>
        /// <param name="weaponReaction">Weapon reaction.</param>
        public void AddNextWeaponChangeAction(IPlayerReaction weaponReaction){
            // The reaction members share their names with the action methods. They are still the
            // IPlayerReaction handlers, not calls back into this class.
            OnStartNextWeaponAction = OnStartNextWeaponAction + weaponReaction.OnStartNextWeaponAction;
            OnStopNextWeaponAction = OnStopNextWeaponAction + weaponReaction.OnStopNextWeaponAction;
        }

        /// <summary>
        /// Removes the next weapon change action.
        /// </summary>
        /// <param name="weaponReaction">Weapon reaction.</param>
        public void RemoveNextWeaponChangeAction(IPlayerReaction weaponReaction){
            OnStartNextWeaponAction = OnStartNextWeaponAction - weaponReaction.OnStartNextWeaponAction;
            OnStopNextWeaponAction = OnStopNextWeaponAction - weaponReaction.OnStopNextWeaponAction;
        }

        /// <summary>
        /// Adds the previous weapon change action.
        /// </summary>
        /// <param name="weaponReaction">Weapon reaction.</param>
        public void AddPreviousWeaponChangeAction(IPlayerReaction weaponReaction){
            OnStartPreviousWeaponAction = OnStartPreviousWeaponAction + weaponReaction.OnStartPreviousWeaponAction;
            OnStopPreviousWeaponAction = OnStopPreviousWeaponAction + weaponReaction.OnStopPreviousWeaponAction;
        }

        /// <summary>
        /// Removes the previous weapon change action.
        /// </summary>
        /// <param name="weaponReaction">Weapon reaction.</param>
        public void RemovePreviousWeaponChangeAction(IPlayerReaction weaponReaction){
            OnStartPreviousWeaponAction = OnStartPreviousWeaponAction - weaponReaction.OnStartPreviousWeaponAction;
            OnStopPreviousWeaponAction = OnStopPreviousWeaponAction - weaponReaction.OnStopPreviousWeaponAction;
        }
        #endregion ACTION INTERFACES
    }
}
