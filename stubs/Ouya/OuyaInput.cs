// Stand-in for the OUYA SDK's OuyaInput: controller buttons and sticks read from the engine's input ids
// ("P1.O", "P1.LeftStick.x", "P1.DPad.x" ...), with the deadzone and the one-frame input reset.
using UnityEngine;

public static class OuyaInput
{
	private static DeadzoneType deadzoneType = DeadzoneType.AxialClip;
	private static float deadzone;
	private static float triggerThreshold;
	private static bool continuousScanning;
	private static bool singlePlayerSecure;

	public static void SetContinuousScanning(bool scan)
	{
		continuousScanning = scan;
	}

	public static void SetSinglePlayerSecure(bool secure)
	{
		singlePlayerSecure = secure;
	}

	public static void SetDeadzone(DeadzoneType type, float radius)
	{
		deadzoneType = type;
		deadzone = radius;
	}

	public static void SetTriggerThreshold(float threshold)
	{
		triggerThreshold = threshold;
	}

	// The controllers are the engine's input ids, always present: there is nothing to scan.
	public static void UpdateControllers()
	{
	}

	// Like Input.ResetInputAxes: every button and stick reads as released for the rest of this frame.
	public static void ResetInput()
	{
		Engine.ResetInputThisFrame();
	}

	private static string Id(OuyaPlayer player, string control)
	{
		return "P" + (int)player + "." + control;
	}

	private static bool IsReset()
	{
		return Engine.InputResetThisFrame;
	}

	public static bool GetButton(OuyaButton button, OuyaPlayer player)
	{
		return !IsReset() && Engine.Held(Id(player, button.ToString()));
	}

	public static bool GetButtonDown(OuyaButton button, OuyaPlayer player)
	{
		return !IsReset() && Engine.Down(Id(player, button.ToString()));
	}

	public static bool GetButtonUp(OuyaButton button, OuyaPlayer player)
	{
		return !IsReset() && Engine.Up(Id(player, button.ToString()));
	}

	public static Vector2 GetJoystick(OuyaJoystick joystick, OuyaPlayer player)
	{
		if (IsReset())
			return new Vector2(0f, 0f);
		float x = Engine.Axis(Id(player, joystick + ".x"));
		float y = Engine.Axis(Id(player, joystick + ".y"));
		if (joystick == OuyaJoystick.DPad)
		{
			// The d-pad buttons held count as full deflection along their axis.
			if (GetButton(OuyaButton.DR, player)) x += 1f;
			if (GetButton(OuyaButton.DL, player)) x -= 1f;
			if (GetButton(OuyaButton.DU, player)) y += 1f;
			if (GetButton(OuyaButton.DD, player)) y -= 1f;
			x = Mathf.Clamp(x, -1f, 1f);
			y = Mathf.Clamp(y, -1f, 1f);
		}
		if (deadzoneType == DeadzoneType.AxialClip)
		{
			if (Mathf.Abs(x) < deadzone) x = 0f;
			if (Mathf.Abs(y) < deadzone) y = 0f;
		}
		return new Vector2(x, y);
	}
}
