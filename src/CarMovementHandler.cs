using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The movement handler of the car.
/// </summary>
public class CarMovementHandler : RuntimeConfigurable
{
	/// <summary>
	/// Can be used to access the car instance.
	/// </summary>
	[SerializeField]
	public Car car;

	[SerializeField]
	Vector3 verticalMove;

	/// <summary>
	/// The vertical speed of the car
	/// </summary>
	[ConfiguredAtRuntime]
	[SerializeField]
	float verticalSpeed;

	[SerializeField]
	Vector3 horizontalMove;

	[ConfiguredAtRuntime]
	[SerializeField]
	float hoverHeight = 1f;

	/// <summary>
	/// The horizontal speed of the car
	/// </summary>
	[ConfiguredAtRuntime]
	[SerializeField]
	float horizontalSpeed = 2f;

	/// <summary>
	/// The speed at which the car loses speed boost, per second
	/// </summary>
	[ConfiguredAtRuntime]
	[SerializeField]
	float speedBoostLossPerSecond = 0.2f;

	/// <summary>
	/// The maximum speed of the car, in terms of increments from its minimum
	/// </summary>
	[ConfiguredAtRuntime]
	[SerializeField]
	float speedBoostMax = 1f;

	/// <summary>
	/// The speed at which the car turns while airborne
	/// </summary>
	[SerializeField]
	[ConfiguredAtRuntime]
	float steerSpeed = 2f;

	float speedBoost;
	
	[SerializeField] [ConfiguredAtRuntime]
	Vector2 rollBounds;

	[SerializeField] [ConfiguredAtRuntime]
	Vector2 pitchBounds;

	[SerializeField] [ConfiguredAtRuntime]
	Vector2 yawBounds;

	[SerializeField]
	Rigidbody _controller;

	[SerializeField]
	Transform body;

	[SerializeField]
	public Camera camera;

	[ConfiguredAtRuntime]
	[SerializeField]
	Vector3 cameraOffset;

	[ConfiguredAtRuntime]
	[SerializeField]
	Vector3 cameraLookOffset;

	LinkedList<Quaternion> lastControllerRotations = new LinkedList<Quaternion>();

	/// <summary>
	/// The smoothing of the car's turns.
	/// Larger numbers yield a smoother turn but less responsive control.
	/// </summary>
	[ConfiguredAtRuntime]
	[SerializeField]
	public int cameraTurningSmoothing = 60;

	[ConfiguredAtRuntime]
	[SerializeField]
	public float cameraTurningLerpTime = 0.2f;

	/// <summary>
	/// The smoothing of the camera's turns.
	/// Larger numbers yield a smoother camera but less responsive control.
	/// </summary>
	[ConfiguredAtRuntime]
	[SerializeField]
	public int cameraLookingSmoothing = 6;

	LinkedList<Quaternion> lastLookRotations = new LinkedList<Quaternion>();

	/// <summary>
	/// The time it takes the camera to turn to a new facing.
	/// </summary>
	[ConfiguredAtRuntime]
	[SerializeField]
	public float cameraLookingLerpTime = 0.2f;

	[SerializeField]
	Transform pivot;

	bool lockPosition;

	bool lockControlsAndMoveForward;

	[ConfiguredAtRuntime]
	float weight
	{
		get
		{
			return controller.mass;
		}

		set
		{
			controller.mass = value;
		}
	}

	/// <summary>
	/// Called by the LUACar.
	/// </summary>
	/// <param name="speed"></param>
	public void ApplySpeedBoost(float speed)
	{
		// A boost of 1 is the base multiplier, so the cap is speedBoostMax above it: with max 1
		// the boost never exceeds 2.
		speedBoost = Mathf.Min(speedBoostMax + 1, speedBoost + speed);
	}

	/// <summary>
	/// Called by the LUACar.
	/// </summary>
	/// <param name="speed"></param>
	public void ApplySpeedBoostUncapped(float speed)
	{
		speedBoost = speed;
	}

	/// <summary>
	/// The rigidbody of the car.
	/// </summary>
	public Rigidbody controller
	{
		get
		{
			return _controller;
		}
	}
	
	/// <summary>
	/// Toggles the gravity of the controller. Called by the LUACar.
	/// </summary>
	/// <param name="value"></param>
	public void ToggleGravity(bool value)
	{
		controller.useGravity = value;
	}

	/// <summary>
	/// Order matters: velocity and rotation clamping come before hover adjusts height and tilt, and
	/// the camera and body then follow the settled rigidbody.
	/// </summary>
	protected void Update()
	{
		UpdateSpeedBoost();
		UpdateVelocity();
		UpdateRotation();
		UpdateHover();
		UpdateCamera();
		UpdateBody();
	}

	void UpdateSpeedBoost()
	{
		// Decays the boost toward 1 each frame: with boost 2, loss 0.2 and deltaTime 0.1 it
		// becomes 1 + 1 × (1 - 0.2 × 0.1) = 1.98.
		speedBoost = (speedBoost - 1) * (1f - speedBoostLossPerSecond * Time.deltaTime) + 1;
	}

	/// <summary>
	/// Locks the position of the car.
	/// </summary>
	public void LockVelocity()
	{
		lockPosition = true;
	}

	/// <summary>
	/// Unlocks the position of the car.
	/// </summary>
	public void UnlockVelocity()
	{
		lockPosition = false;
	}

	/// <summary>
	/// Locks the controls of the car.
	/// </summary>
	public void LockControlsAndMoveForward()
	{
		lockControlsAndMoveForward = true;
	}

	/// <summary>
	/// Unlocks the controls of the car.
	/// </summary>
	public void UnlockControls()
	{
		lockControlsAndMoveForward = false;
	}

	/// <summary>
	/// Does nothing while the position is locked, so neither input nor forced driving pushes the
	/// car.
	/// </summary>
	void UpdateVelocity()
	{
		if(lockPosition)
			return;

		Vector3 verticalMove = this.verticalMove;
		Vector3 rotationChange = new Vector3();
		float left = 0f;
		float right = 0f;

		if(!lockControlsAndMoveForward)
		{
			float horizontal = Input.GetAxis("Horizontal");
			float vertical = Input.GetAxis("Vertical");

			left = (horizontal < 0) ? -horizontal : 0;
			// Zero input counts as right with weight zero, so it never steers.
			right = (horizontal >= 0) ? horizontal : 0;

			verticalMove *= vertical * verticalSpeed;
			rotationChange += right * Vector3.up * steerSpeed;
			rotationChange += left * Vector3.down * steerSpeed;

			// Turns around the pivot instead of the rigidbody centre, shifting the car as it
			// steers.
			controller.transform.RotateAround(pivot.transform.position, Vector3.up, rotationChange.y * Time.deltaTime);
		}
		else
		{
			// With controls locked the car pushes forward at full vertical speed and never steers.
			verticalMove *= verticalSpeed;
			rotationChange.y = 0;
		}

		// x should be zero
		Vector3 euler = controller.transform.rotation.eulerAngles;
		// Pitch is dropped so thrust stays level whatever the nose angle.
		euler.x = 0;
		
		Quaternion flatRotation = Quaternion.Euler(euler);

		verticalMove += right * -horizontalMove * horizontalSpeed;
		verticalMove += left * horizontalMove * horizontalSpeed;
		Vector3 finalForce = flatRotation * verticalMove * speedBoost * Time.deltaTime;

		// VelocityChange ignores mass, so weight does not slow acceleration.
		controller.AddForceAtPosition(finalForce, pivot.transform.position, ForceMode.VelocityChange);
	}

	/// <summary>
	/// Casts 1.5 times the hover height downward and lifts the car to hover above the first road
	/// surface found; it never lowers the car.
	/// </summary>
	void UpdateHover()
	{
		Ray ray = new Ray(controller.transform.position, Vector3.down);
		float rayHeight = 1.5f * hoverHeight;

		// Triggers and colliders without a Road component are ignored.
		System.Func<RaycastHit, bool> isIgnored = (hit) => hit.collider.isTrigger || hit.collider.gameObject.GetComponent<Road>() == null;

		Vector3 position = controller.transform.position;
		Vector3 euler = controller.transform.rotation.eulerAngles;

		foreach(RaycastHit hit in Physics.RaycastAll(ray, rayHeight))
		{
			if(isIgnored(hit))
				continue;

			position.y = Mathf.Max(hit.point.y + hit.normal.y * hoverHeight, position.y);

			euler.z = 
				Quaternion.LookRotation(controller.transform.TransformDirection(Vector3.forward), hit.normal)
				.eulerAngles.z;

			Vector3 xEuler = Quaternion.LookRotation(controller.transform.TransformDirection(Vector3.right), hit.normal).eulerAngles;
			if(xEuler.z > 180) xEuler.z -= 360;
			xEuler.z = Mathf.Max(pitchBounds.x, Mathf.Min(pitchBounds.y, xEuler.z));

			euler.x = xEuler.z;
			break;
		}

		controller.transform.position = position;

		// Tilt eases toward the road over cameraTurningLerpTime; the rigidbody takes only the
		// eased pitch and roll and keeps its own yaw.
		Quaternion rotation = Quaternion.Lerp(body.transform.rotation, Quaternion.Euler(euler), Time.deltaTime / cameraTurningLerpTime);
		Vector3 unlerpedBody = controller.transform.rotation.eulerAngles;
		Vector3 lerpedBody = rotation.eulerAngles;
		unlerpedBody.x = lerpedBody.x;
		unlerpedBody.z = lerpedBody.z;
		
		controller.transform.rotation = Quaternion.Euler(unlerpedBody);
		this.body.transform.rotation = rotation;
	}

	/// <summary>
	/// Maps 0..360 to -180..180 before clamping so bounds can be negative: 350 becomes -10.
	/// </summary>
	Vector3 EnsureBounds(Vector3 eulerAngles)
	{
		if(eulerAngles.x > 180) eulerAngles.x -= 360;
		if(eulerAngles.y > 180) eulerAngles.y -= 360;
		if(eulerAngles.z > 180) eulerAngles.z -= 360;

		eulerAngles.x = Mathf.Max(pitchBounds.x, Mathf.Min(pitchBounds.y, eulerAngles.x));
		eulerAngles.y = Mathf.Max(yawBounds.x, Mathf.Min(yawBounds.y, eulerAngles.y));
		eulerAngles.z = Mathf.Max(rollBounds.x, Mathf.Min(rollBounds.y, eulerAngles.z));

		return eulerAngles;
	}

	Quaternion SmoothControllerRotation(Quaternion newRotation)
	{
		return SmoothRotation(newRotation, lastControllerRotations, cameraTurningSmoothing);
	}

	Quaternion SmoothLookRotation(Quaternion newRotation)
	{
		return SmoothRotation(newRotation, lastLookRotations, cameraLookingSmoothing);
	}

	/// <summary>
	/// Averages the last smoothing rotations. Slerping with weight 1/i keeps a running mean: the
	/// first replaces the zero start, the second is blended in by half, the third by a third.
	/// </summary>
	Quaternion SmoothRotation(Quaternion newRotation, LinkedList<Quaternion> rotations, int smoothing)
	{
		rotations.AddLast(newRotation);

		// One entry is added per call, so dropping one keeps the list at most smoothing long.
		if(rotations.Count > smoothing)
			rotations.RemoveFirst();

		int i = 0;
		Quaternion sum = new Quaternion(0, 0, 0, 0);
		foreach(Quaternion quat in rotations)
		{
			i++;
			sum = Quaternion.Slerp(sum, quat, 1f / i);
		}

		return sum;
	}

	void UpdateRotation()
	{
		Vector3 euler = controller.transform.rotation.eulerAngles;
		controller.transform.rotation = Quaternion.Euler(EnsureBounds(euler));
	}

	Quaternion? lookLock = null;
	Vector3? positionLock = null;

	/// <summary>
	/// Locks the camera on a certain look or position.
	/// The camera will not update its rotation until it is unlocked.
	/// </summary>
	/// <param name="look"></param>
	/// <param name="pos"></param>
	public void LockCamera(Vector3? look, Vector3? pos = null)
	{
		// A null argument keeps the existing lock instead of clearing it.
		lookLock = (look == null) ? lookLock : Quaternion.Euler(look.Value);
		positionLock = (pos == null) ? positionLock : pos.Value;
	}

	/// <summary>
	/// Unlocks the camera on its position and rotation.
	/// </summary>
	public void UnlockCamera()
	{
		lookLock = null;
		positionLock = null;
	}

	void UpdateCamera()
	{
		Vector3 position;
		if(positionLock != null)
		{
			position = positionLock.Value;
		}
		else
		{
			// The camera sits at cameraOffset rotated by the smoothed facing, so it swings behind
			// the car gradually.
			Quaternion flatControllerRotation = SmoothControllerRotation(controller.transform.rotation);
			position = controller.transform.position + flatControllerRotation * cameraOffset;
		}

		Quaternion rotation =
			(lookLock != null)
			? lookLock.Value
			: Quaternion.LookRotation(controller.transform.position + cameraLookOffset - position);

		rotation = SmoothLookRotation(rotation);

		camera.transform.position = position;
		// Position snaps while rotation eases over cameraLookingLerpTime on top of the averaging.
		camera.transform.rotation = Quaternion.Lerp(camera.transform.rotation, rotation, Time.deltaTime / cameraLookingLerpTime);
	}

	void UpdateBody()
	{
		body.position = controller.transform.position;
	}
}
