// Stand-in for the OUYA SDK's controller enums: the buttons, sticks, players and deadzone kinds the game names.

public enum OuyaButton
{
	O,
	U,
	Y,
	A,
	LB,
	RB,
	LT,
	RT,
	DU,
	DD,
	DL,
	DR,
	START,
	SELECT,
	SYSTEM
}

public enum OuyaJoystick
{
	LeftStick,
	RightStick,
	DPad
}

public enum OuyaPlayer
{
	P01 = 1,
	P02 = 2,
	P03 = 3,
	P04 = 4
}

public enum DeadzoneType
{
	AxialClip
}
