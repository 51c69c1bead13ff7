using UnityEngine;

// Require a character controller to be attached to the same game object
[RequireComponent (typeof(CharacterMotor))]
[AddComponentMenu ("Character/FPS Input Controller")]
public class FPSInputControllerOneButton : MonoBehaviour {

	public NewCon NewCon;

	private CharacterMotor motor;

	private int brake;

	private bool jump;
	private int controlType;

	// Use this for initialization
	public void Awake () {
		motor = GetComponent (typeof(CharacterMotor)) as CharacterMotor;
		// A missing Controls key reads as 0, selecting the first scheme.
		controlType = PlayerPrefs.GetInt("Controls");
	}

	public bool IsJumping () {
		return jump;}

	// Update is called once per frame
	public void Update () {
		// Scheme 0 runs while action is held; other schemes brake while held.
		if(controlType == 0){
			if(NewCon.action){
				brake = 1;
			}else{
				brake = 0;
			}
		}else {
			if(NewCon.action){
			brake = 0;
			}else{
			brake = 1;
			}
		}
		// Build the movement vector from the current brake value
		
		var directionVector = new Vector3(0, 0, brake);
		// With z only 0 or 1, this leaves the vector unchanged: 1 squared is 1.
		if (directionVector != Vector3.zero) {
			// Get the length of the directon vector and then normalize it
			// Dividing by the length is cheaper than normalizing when we already have the length anyway
			var directionLength = directionVector.magnitude;
			directionVector = directionVector / directionLength;
			
			// Make sure the length is no bigger than 1
			directionLength = Mathf.Min(1f, directionLength);
	        
			// Make the input vector more sensitive towards the extremes and less sensitive in the middle
			// This makes it easier to control slow speeds when using analog sticks
			directionLength = directionLength * directionLength;
	        
			// Multiply the normalized direction vector by the modified length
			directionVector = directionVector * directionLength;
		}
		// Scheme 0 latches jump: actionup sets it, actiondown clears it and wins within one frame.
		// Otherwise jump follows action.
		if(controlType == 0){
			if(NewCon.actionup){
				jump = true;
			}
			if(NewCon.actiondown){
				jump = false;
			}
		}else{
			if(NewCon.action){
				jump = true;
			}
			if(!NewCon.action){
				jump = false;
			}
		}
			
		// Apply the direction to the CharacterMotor
		motor.inputMoveDirection = transform.rotation * directionVector;
		motor.inputJump = jump;
	}
}
