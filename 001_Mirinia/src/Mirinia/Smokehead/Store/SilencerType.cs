/*
 * An enum with no named members; its default value is zero.
 */
namespace Mirinia.Smokehead.Store
{
    public enum SilencerType
    {
    }
}
