// Stand-in for the character controller asset's PlayerMachine, PlayerInputController and PlayerInput (RpgPlayerController and Gravity drive them).
using UnityEngine;

public struct PlayerInput
{
	public Vector3 MoveInput;
	public Vector2 MouseInput;
	public bool JumpInput;
}

// Holds the input the game writes each step; it never reads Input itself.
public class PlayerInputController : MonoBehaviour
{
	static PlayerInputController _instance;

	// Found in the scene, or made on first use, so callers never get null.
	public static PlayerInputController Instance
	{
		get
		{
			if (_instance == null) _instance = FindObjectOfType<PlayerInputController>();
			if (_instance == null) _instance = new GameObject("PlayerInputController").AddComponent<PlayerInputController>();
			return _instance;
		}
	}

	public PlayerInput Current { get; set; }

	void Awake() { _instance = this; }
}

// Moves its object each physics step by Current.MoveInput (z forward, x sideways, in the object's frame,
// kept in the plane normal to Up) times WalkSpeed. Turning is left to the game's motor.
public class PlayerMachine : MonoBehaviour
{
	public float WalkSpeed = 4f;
	public Vector3 Up = Vector3.up;

	public void RotateGravity(Vector3 up) { Up = up.sqrMagnitude > 0f ? up.normalized : Vector3.up; }

	void FixedUpdate()
	{
		Vector3 move = PlayerInputController.Instance.Current.MoveInput;
		if (move.sqrMagnitude < 1e-8f) return;
		Vector3 dir = Vector3.ProjectOnPlane(transform.rotation * move, Up);
		if (dir.sqrMagnitude > 1f) dir = dir.normalized;
		transform.position += dir * WalkSpeed * Time.deltaTime;
	}
}
