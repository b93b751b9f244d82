/*
 * How a weapon aims: Normal, Scope or RenderTexture.
 */
namespace Mirinia.Smokehead.Store
{
    public enum ScopeType
    {
        Normal,
        Scope,
        RenderTexture
    }
}
