/*
 * A serializable mission record: private fields marked for Unity serialization, each exposed
 * through a matching read-write property, so the inspector and code see the same values.
 */
using System;
using UnityEngine;

namespace Mirinia.Smokehead.Player.Data
{
    /// <summary>
    /// One mission: what to do (its type), where it counts (its dependant), how far the player got.
    /// </summary>
    [Serializable]
    public class PlayerMission
    {
        [SerializeField] private string description;
        [SerializeField] private MissionType missionType;
        [SerializeField] private MissionDependant missionDependant;
        /// <summary>
        /// Nothing here keeps CurrentCompleted within TotalToComplete or ties Completed to them;
        /// CurrentGame reads a zero total as 100% and caps any overshoot there.
        /// </summary>
        [SerializeField] private int currentCompleted;
        [SerializeField] private int totalToComplete;
        [SerializeField] private bool completed;

        public string Description { get => description; set => description = value; }
        public MissionType MissionType { get => missionType; set => missionType = value; }
        public MissionDependant MissionDependant { get => missionDependant; set => missionDependant = value; }
        public int CurrentCompleted { get => currentCompleted; set => currentCompleted = value; }
        public int TotalToComplete { get => totalToComplete; set => totalToComplete = value; }
        public bool Completed { get => completed; set => completed = value; }
    }
}
