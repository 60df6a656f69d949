using UnityEngine;

/// <summary>
/// Which outside services the game uses, decided once from the branding at start.
/// </summary>
public static class Services
{
	/// <summary>
	/// True when video ads go through the ad service (BELBERIAAds); false opens the
	/// AdvertisementPanel instead.
	/// </summary>
	public static bool advertisement;

	/// <summary>
	/// Must run after Branding.Initialize, which switches advertisements off on other platforms.
	/// </summary>
	public static void Initialize()
	{
		advertisement = Branding.advertisements;

		Debug.Log("[Services] Available... Advertisement: " + advertisement);
	}
}
