using Gameplay;

/// <summary>
/// Action names of the weapon selector's buttons, its icon sprite names and its price format.
/// </summary>
public static class ShopTags
{
	public const string Primary = "Primary";
	public const string Secondary = "Secondary";
	public const string Rifle = "Rifle";
	public const string Machinegun = "Machinegun";
	public const string RocketLauncher = "RocketLauncher";
	public const string Plasma = "Plasma";
	public const string Minigun = "Minigun";

	public const string LeaderIcon = "LeaderIcon";
	public const string LockIcon = "LockIcon";

	// The same price-and-currency format the HUD uses.
	public static readonly string PriceDemoTemplate = StringTable.Get(1397);
}
