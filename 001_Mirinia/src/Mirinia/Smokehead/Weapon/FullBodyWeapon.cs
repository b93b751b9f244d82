/*
 * Base component for full-body weapon models; it holds only a fire clip set in the Inspector.
 */
using UnityEngine;

namespace Mirinia.Smokehead.Weapon
{
    public class FullBodyWeapon : MiriniaMonoBehaviour
    {
        public AudioClip fireClip;
    }
}
