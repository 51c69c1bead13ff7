/// <summary>
/// The purchase check. The game stays locked until a purchase goes through; the state lives only
/// in this static field, so nothing saved can unlock it.
/// </summary>
public class OuyaGetInfo
{
	private const string productId = "full_game";
	private static bool unlocked = false;

	public static bool GameUnlocked()
	{
		return unlocked;
	}

	public static void UnlockGame()
	{
		unlocked = true;
	}

	/// <summary>
	/// Asks the store for the full game; only a purchased answer unlocks it.
	/// </summary>
	public static void RequestPurchase()
	{
		OuyaSDK.requestPurchase(productId, delegate(bool purchased)
		{
			if (purchased)
			{
				UnlockGame();
			}
		});
	}
}
