namespace Mirinia.Smokehead.Store
{
    public enum GunAccessories
    {
        Non,
        DeadRingerSnakeEyes
    }
}
