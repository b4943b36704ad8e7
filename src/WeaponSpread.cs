/// <summary>
/// Largest random tilt of a shot, in degrees either way, before FireSettings.aimAngleOffset
/// narrows it (WeaponBase.ComputeSpreadRotation).
/// </summary>
public static class WeaponSpread
{
	public static float maxAngle = 10f;
}
