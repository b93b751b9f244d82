/*
 * Holds an armour item's catalogue data: its kind, its CharacterAccessories value, a resistance
 * percentage for each body part and for grenade and knife hits, and its health. Every field has a
 * public getter and setter.
 */
using System;
using UnityEngine;

namespace Mirinia.Smokehead.Store.Scriptable
{
    /// <summary>
    /// Something the player wears: its health and how much damage it takes off each body part.
    /// </summary>
    [Serializable]
    public class ArmourScriptableData : StoreScriptableData
    {
        [SerializeField] private ArmourType armourType;
        [SerializeField] private CharacterAccessories characterAccessories;
        /// <summary>
        /// Percentages in the damage × (1 − p / 100) form that PlayerRPC.OnHit applies; for
        /// example, 30 turns a 50-point hit into 35.
        /// </summary>
        [SerializeField] private float legDamageResistancePercentage;
        [SerializeField] private float handDamageResistancePercentage;
        [SerializeField] private float torsoDamageResistancePercentage;
        [SerializeField] private float headDamageResistancePercentage;
        /// <summary>
        /// In OnHit's form, grenade and knife values replace the body-part value for those weapons,
        /// whatever part was hit.
        /// </summary>
        [SerializeField] private float grenadeDamageResistancePercentage;
        [SerializeField] private float knifeDamageResistancePercentage;
        /// <summary>
        /// In PlayerRPC.OnHit, armour health is spent before health: ArmorHealth 20 against a
        /// 35-point hit leaves 0 armour and takes 15 health.
        /// </summary>
        [SerializeField] private int health;

        public ArmourType ArmoutType { get => armourType; set => armourType = value; }
        public CharacterAccessories CharacterAccessories { get => characterAccessories; set => characterAccessories = value; }
        public float LegDamageResistancePercentage { get => legDamageResistancePercentage; set => legDamageResistancePercentage = value; }
        public float HandDamageResistancePercentage { get => handDamageResistancePercentage; set => handDamageResistancePercentage = value; }
        public float TorsoDamageResistancePercentage { get => torsoDamageResistancePercentage; set => torsoDamageResistancePercentage = value; }
        public float HeadDamageResistancePercentage { get => headDamageResistancePercentage; set => headDamageResistancePercentage = value; }
        public float GrenadeDamageResistancePercentage { get => grenadeDamageResistancePercentage; set => grenadeDamageResistancePercentage = value; }
        public float KnifeDamageResistancePercentage { get => knifeDamageResistancePercentage; set => knifeDamageResistancePercentage = value; }
        public int Health { get => health; set => health = value; }
    }
}
