// Stand-in for the OUYA SDK's OuyaSDK: the system menu button listeners and the store, which always answers unpaid.
using System.Collections.Generic;

public static class OuyaSDK
{
	public interface IMenuButtonUpListener
	{
		void OuyaMenuButtonUp();
	}

	private static List<IMenuButtonUpListener> menuButtonUpListeners = new List<IMenuButtonUpListener>();

	public static void registerMenuButtonUpListener(IMenuButtonUpListener listener)
	{
		if (!menuButtonUpListeners.Contains(listener))
			menuButtonUpListeners.Add(listener);
	}

	public static void unregisterMenuButtonUpListener(IMenuButtonUpListener listener)
	{
		menuButtonUpListeners.Remove(listener);
	}

	// The console's system menu button was released: every registered listener hears it
	// (a destroyed component hears nothing).
	public static void InvokeMenuButtonUp()
	{
		foreach (IMenuButtonUpListener listener in menuButtonUpListeners.ToArray())
		{
			UnityEngine.Object component = listener as UnityEngine.Object;
			if (component is object && !component)
				menuButtonUpListeners.Remove(listener);
			else
				listener.OuyaMenuButtonUp();
		}
	}

	// A purchase request to the store. There is no store here, so the answer is always "not purchased".
	public static void requestPurchase(string product, System.Action<bool> onResult)
	{
		onResult(false);
	}
}
