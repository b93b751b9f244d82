namespace Mirinia.Smokehead.Store
{
    public enum CostType
    {
        Gold,
        Cash
    }
}
