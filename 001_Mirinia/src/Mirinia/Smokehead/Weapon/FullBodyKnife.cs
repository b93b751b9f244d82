/*
 * Marks a full-body weapon as a knife and adds no members of its own.
 */
using UnityEngine;

namespace Mirinia.Smokehead.Weapon
{
    public class FullBodyKnife : FullBodyWeapon
    {
    }
}
