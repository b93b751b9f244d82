namespace Mirinia.Smokehead.Store
{
    /// <summary>
    /// The model of an attachment, which the gun models show; Non shows none.
    /// </summary>
    public enum GunAccessories
    {
        Non,
        DeadRingerSnakeEyes,
        Suppressor,
        RedDot,
        LaserDot
    }
}
