/*
 * No named values; ArmourScriptableData stores one, which defaults to 0.
 */
namespace Mirinia.Smokehead.Store
{
    public enum CharacterAccessories
    {
    }
}
