using UnityEngine;

/// <summary>
/// Moves the runner's CharacterController every physics step. On the ground the velocity turns
/// toward inputMoveDirection times the top speed by at most acceleration1 per second; in the air
/// gravity1 pulls it down. inputJump pressed while grounded starts a jump as high as
/// jumping.baseHeight under the current gravity1.
/// </summary>
[RequireComponent(typeof(CharacterController))]
[AddComponentMenu("Character/Character Motor")]
public class CharacterMotor : MonoBehaviour {

	// Set by the input script every frame.
	[System.NonSerialized]
	public Vector3 inputMoveDirection = Vector3.zero;
	[System.NonSerialized]
	public bool inputJump = false;

	// Boost raises this to start quickly from standstill; GravityJump raises gravity1 to dive.
	public float acceleration1 = 10f;
	public float gravity1 = 150f;

	[System.Serializable]
	public class CharacterMotorMovement {
		public float maxForwardSpeed = 1000f;
	}

	[System.Serializable]
	public class CharacterMotorJumping {
		public bool enabled = true;
		public float baseHeight = 60f;

		// True from the take-off until the next landing.
		[System.NonSerialized]
		public bool jumping = false;
		// True from the take-off while the jump input stays on.
		[System.NonSerialized]
		public bool holdingJumpButton = false;
	}

	public CharacterMotorMovement movement = new CharacterMotorMovement();
	public CharacterMotorJumping jumping = new CharacterMotorJumping();

	// A jump input counts only for this long after it turned on, so a jump input still on at
	// landing does not bounce the runner straight back up.
	private const float jumpPressWindow = 0.2f;

	private CharacterController controller;
	private Vector3 velocity = Vector3.zero;
	private bool grounded = false;
	private bool lastInputJump = false;
	private float jumpPressAge = 100f;

	public void Awake () {
		controller = GetComponent (typeof(CharacterController)) as CharacterController;
	}

	public void SetVelocity (Vector3 newVelocity) {
		velocity = newVelocity;
	}

	public void FixedUpdate () {
		float dt = Time.deltaTime;
		if (dt <= 0)
			return;

		if (inputJump && !lastInputJump)
			jumpPressAge = 0;
		else
			jumpPressAge += dt;
		if (!inputJump)
			jumping.holdingJumpButton = false;
		lastInputJump = inputJump;

		if (grounded) {
			// Turn the ground velocity toward the wanted one, no faster than acceleration1 allows.
			Vector3 desired = inputMoveDirection * movement.maxForwardSpeed;
			Vector3 change = new Vector3 (desired.x - velocity.x, 0, desired.z - velocity.z);
			float maxChange = acceleration1 * dt;
			if (change.magnitude > maxChange)
				change = change.normalized * maxChange;
			velocity += change;

			// Keep pressing into the ground so the controller reports it below.
			velocity.y = Mathf.Min (0, velocity.y) - gravity1 * dt;

			if (jumping.enabled && inputJump && jumpPressAge < jumpPressWindow) {
				velocity.y = Mathf.Sqrt (2 * jumping.baseHeight * gravity1);
				jumping.jumping = true;
				jumping.holdingJumpButton = true;
				jumpPressAge = 100f;
				grounded = false;
			}
		}
		else {
			velocity.y -= gravity1 * dt;
		}

		Vector3 lastPosition = transform.position;
		CollisionFlags flags = controller.Move (velocity * dt);

		// What the controller really did: walls stop the run, the ground or a ceiling stops the fall.
		velocity = (transform.position - lastPosition) / dt;
		grounded = (flags & CollisionFlags.CollidedBelow) != 0;
		if (grounded)
			jumping.jumping = false;
	}
}
