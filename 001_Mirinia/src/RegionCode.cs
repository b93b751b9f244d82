/// <summary>
/// Regions in declared order; unlike CloudRegionCode, au is 4 and other is 5.
/// </summary>
public enum RegionCode
{
	eu,
	us,
	asia,
	jp,
	au,
	other
}
