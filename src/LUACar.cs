using UnityEngine;
using MoonSharp.Interpreter;
#pragma warning disable 1591

/// <summary>
/// Wrapper around the car object
/// </summary>
public class LUACar
{
	/// <summary>
	/// Hidden from MoonSharp so scripts cannot reach the Car component itself.
	/// </summary>
	[MoonSharpHidden]
	Car car;

	/// <summary>
	/// Built by Car.Start; Lua scripts cannot create their own.
	/// </summary>
	protected internal LUACar(Car car)
	{
		this.car = car;
	}

	/// <summary>
	/// The car's transform
	/// </summary>
	public Transform transform
	{
		get
		{
			// Refers to the car's body transform, not the rigidbody's.
			return car.body.transform;
		}
	}

	/// <summary>
	/// The car's position (in world space)
	/// </summary>
	public Vector3 position
	{
		get
		{
			return transform.position;
		}

		set
		{
			transform.position = value;
		}
	}

	/// <summary>
	/// The car's velocity
	/// </summary>
	public Vector3 velocity
	{
		get
		{
			return car.movementHandler.controller.velocity;
		}

		set
		{
			// Sets the rigidbody velocity directly, bypassing the speed boost.
			car.movementHandler.controller.velocity = value;
		}
	}

	/// <summary>
	/// The car's rotation (in unit euler angles)
	/// </summary>
	public Vector3 rotation
	{
		get
		{
			return transform.rotation.eulerAngles;
		}

		set
		{
			// Takes degrees per axis, as Quaternion.Euler does.
			transform.rotation = Quaternion.Euler(value);
		}
	}

	/// <summary>
	/// The camera position
	/// </summary>
	public Vector3 cameraPosition
	{
		get
		{
			// Reflects the camera as placed in the movement handler's latest Update.
			return car.movementHandler.camera.transform.position;
		}
	}

	/// <summary>
	/// Camera rotation (in unit euler angles)
	/// </summary>
	public Vector3 cameraRotation
	{
		get
		{
			return car.movementHandler.camera.transform.rotation.eulerAngles;
		}
	}

	/// <summary>
	/// The time it takes to rotate the camera to a new facing
	/// </summary>
	public float cameraRotationTime
	{
		get
		{
			return car.movementHandler.cameraLookingLerpTime;
		}

		set
		{
			car.movementHandler.cameraLookingLerpTime = value;
		}
	}

	/// <summary>
	/// Applies a speed boost.
	/// Does not break the speed cap.
	/// </summary>
	/// <param name="boost">The speed boost to add</param>
	public void ApplySpeedBoost(float boost)
	{
		// The result is capped at speedBoostMax plus one.
		car.movementHandler.ApplySpeedBoost(boost);
	}

	/// <summary>
	/// Sets the speed boost.
	/// Allows you to break the speed cap. Be careful.
	/// </summary>
	/// <param name="boost">The speed boost to set</param>
	public void ApplySpeedBoostUncapped(float boost)
	{
		// Replaces the boost multiplier outright instead of adding to it.
		car.movementHandler.ApplySpeedBoostUncapped(boost);
	}

	/// <summary>
	/// Disables gravity for the car. It flies.
	/// </summary>
	public void DisableGravity()
	{
		car.movementHandler.ToggleGravity(false);
	}

	/// <summary>
	/// Enables gravity for the car. It obtains land.
	/// </summary>
	public void EnableGravity()
	{
		car.movementHandler.ToggleGravity(true);
	}

	/// <summary>
	/// Locks the camera on the given position.
	/// The camera does not move unless the position changes.
	/// </summary>
	/// <param name="position">The world position to lock</param>
	public void LockCameraPosition(Vector3 position)
	{
		// Leaves any rotation lock in place.
		car.movementHandler.LockCamera(null, position);
	}

	/// <summary>
	/// Locks the camera on the given rotation.
	/// The camera does not rotate unless the euler angles change.
	/// </summary>
	/// <param name="euler">The euler angles</param>
	public void LockCameraRotation(Vector3 euler)
	{
		// Leaves any position lock in place.
		car.movementHandler.LockCamera(euler);
	}

	/// <summary>
	/// Unlocks the camera.
	/// </summary>
	public void UnlockCamera()
	{
		car.movementHandler.UnlockCamera();
	}

	/// <summary>
	/// Locks the car on the current position.
	/// The car does not respond to input
	/// and does not move.
	/// </summary>
	public void LockPosition()
	{
		car.movementHandler.LockVelocity();
	}

	/// <summary>
	/// Unlocks the position of the car.
	/// </summary>
	public void UnlockPosition()
	{
		car.movementHandler.UnlockVelocity();
	}

	/// <summary>
	/// Locks the controls of the car.
	/// The car steers itself on its own,
	/// independent of the actual rotation of the controller
	/// (which is horizontal)
	/// </summary>
	public void LockControl()
	{
		car.movementHandler.LockControlsAndMoveForward();
		// Stops physics from turning the rigidbody while it drives forward on its own.
		car.movementHandler.controller.freezeRotation = true;
	}
}
