using System.IO;
using UnityEngine;
using Xunit;

public class CarTests
{
	[Fact]
	public void VerticalDrivesHorizontalSteersTheCarHoversInBoundsAndTheCameraFollows()
	{
		Play.Race();
		CarMovementHandler handler = Play.Car.movementHandler;
		Transform car = handler.controller.transform;
		Play.Field(handler, "speedBoost", 3f);
		Play.Axis("Vertical", 1, 10);
		// The boost's excess over 1 should shrink by a factor of 1 - 0.2/60 each frame. Starting
		// from 3, after 10 frames that is 1 + 2 * 0.9672 ≈ 2.934, checked to three decimal places.
		Assert.Equal(1 + 2 * System.MathF.Pow(1 - 0.2f / 60, 10), (float)Play.Field(handler, "speedBoost"), 3);
		Play.Frames(20);
		Assert.True(car.position.z > 5);
		Assert.InRange(car.position.y, 0.95f, 1.05f);
		Play.Axis("Horizontal", 1, 10);
		Assert.InRange(car.rotation.eulerAngles.y, 5, 15);
		Assert.True(car.position.x > 0.1f);
		car.rotation = Quaternion.Euler(0, 170, 0);
		Play.Frames(1);
		// A yaw of 170 is expected to be pulled back to 90 within a single frame.
		Assert.Equal(90, car.rotation.eulerAngles.y, 1);
		Vector3 offset = handler.camera.transform.position - car.position;
		// The camera should sit √45 ≈ 6.71 units from the car, measured as a straight-line
		// distance.
		Assert.Equal(System.MathF.Sqrt(45), new System.Numerics.Vector3(offset.x, offset.y, offset.z).Length(), 2);
	}

	[Fact]
	public void SpaceSwitchesTheColourAndTheCarsMaterialsAndLightsFollowAndLuaHears()
	{
		Play.Race();
		Play.Lua("function OnPlayerSwitchColor() heard = true end");
		Play.Press(KeyCode.Space);
		Color orange = Play.Find<GlobalAssets>().orangeMaterial.color;
		CarColorToggle toggle = Play.Car.toggleHandler.colorToggle;
		GameObject body = Play.Named("Body");
		Assert.Equal(ToggleColor.Orange, toggle.color);
		Assert.Equal(orange, ((Material)Play.Field(toggle, "material")).color);
		Assert.Equal(orange, body.GetComponent<Renderer>().sharedMaterial.color);
		Assert.Equal(orange, ((Material[])Play.Field(body.GetComponent<CarColor>(), "materials"))[0].color);
		Assert.Equal(orange, Play.Named("Light").GetComponent<Light>().color);
		Assert.True(Play.Lua("return heard").Boolean);
		Play.Press(KeyCode.Space);
		Assert.Equal(ToggleColor.Blue, toggle.color);
	}

	[Fact]
	public void RaceScriptReadsAndDrivesTheCar()
	{
		Play.Race();
		Car car = Play.Car;
		CarMovementHandler handler = car.movementHandler;
		Transform camera = handler.camera.transform;
		Play.Axis("Vertical", 1, 30);
		Play.Near(car.body.position, Play.LuaVector("car.position"));
		Play.Near(handler.controller.velocity, Play.LuaVector("car.velocity"));
		Play.Near(car.body.rotation.eulerAngles, Play.LuaVector("car.rotation"));
		Play.Near(camera.position, Play.LuaVector("car.cameraPosition"));
		Play.Near(camera.rotation.eulerAngles, Play.LuaVector("car.cameraRotation"));
		Play.Lua("car.cameraRotationTime = 0.1");
		Assert.Equal(0.1f, handler.cameraLookingLerpTime);
		// ApplySpeedBoost(1) after an uncapped 5 must leave 2, not 6, so the capped call does not
		// add to the existing boost.
		Play.Lua("car:ApplySpeedBoostUncapped(5)");
		Assert.Equal(5f, Play.Field(handler, "speedBoost"));
		Play.Lua("car:ApplySpeedBoost(1)");
		Assert.Equal(2f, Play.Field(handler, "speedBoost"));
		Play.Lua("car:DisableGravity()");
		Assert.False(handler.controller.useGravity);
		Play.Lua("car:EnableGravity()");
		Assert.True(handler.controller.useGravity);

		Play.Lua("car:LockPosition() car:LockCameraPosition(car.position) car:LockCameraRotation(car.rotation)");
		Vector3 locked = car.body.position, look = car.body.rotation.eulerAngles;
		float speed = handler.controller.velocity.z;
		// While the position is locked, the car must lose forward speed and the camera must stay
		// at the locked pose.
		Play.Frames(120);
		Assert.True(handler.controller.velocity.z < speed);
		Play.Near(locked, camera.position);
		Play.Near(look, camera.rotation.eulerAngles);
		Play.Lua("car:UnlockPosition()");
		speed = handler.controller.velocity.z;
		Play.Frames(10);
		Assert.True(handler.controller.velocity.z > speed);
		Play.Lua("car:UnlockCamera()");
		Play.Frames(1);
		// Once unlocked, the camera should drop back more than 5 units behind the car within one
		// frame.
		Assert.True(camera.position.z < car.body.position.z - 5);

		Play.Lua("car:LockControl()");
		speed = handler.controller.velocity.z;
		// With control locked, releasing the throttle must not slow the car.
		Play.Axis("Vertical", 0, 10);
		Assert.True(handler.controller.velocity.z >= speed);
		Assert.True(handler.controller.freezeRotation);
	}

	[Fact]
	public void ConfigIsReadAtStartAndAMissingFileIsWrittenFromTheCurrentValuesAndLoadsBackTheSame()
	{
		Play.Load("Game");
		Play.Frames(1);
		// With the shipped data path, the value read at start is 30.
		Assert.Equal(30f, Play.Field(Play.Car.movementHandler, "verticalSpeed"));
		// A first run: the folder beside the data folder holds no Configs yet.
		string data = Application.dataPath;
		string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		string file = Path.Combine(folder, "Configs/Test.json");
		string firstRun = Path.Combine(folder, "Data");
		Directory.CreateDirectory(firstRun);
		try
		{
			Play.Load("Game");
			// The data path is redirected after the scene loads but before its first frame, so
			// Start looks for Configs beside the empty Data folder.
			Application.dataPath = firstRun;
			CarMovementHandler handler = Play.Car.movementHandler;
			Play.Field(handler, "configurationFile", "Test.json");
			Play.Field(handler, "verticalSpeed", 12f);
			Play.Field(handler, "cameraOffset", new Vector3(1, 2, 3));
			handler.cameraTurningSmoothing = 7;
			handler.controller.mass = 3;
			Play.Frames(1);
			Assert.True(File.Exists(file));

			Application.dataPath = data;
			// The real data path is restored for the reload and redirected again before the first
			// frame, so only the config read sees the temp folder.
			Play.Load("Game");
			Application.dataPath = firstRun;
			handler = Play.Car.movementHandler;
			Play.Field(handler, "configurationFile", "Test.json");
			Play.Frames(1);
			Assert.Equal(12f, Play.Field(handler, "verticalSpeed"));
			Play.Near(new Vector3(1, 2, 3), (Vector3)Play.Field(handler, "cameraOffset"));
			Assert.Equal(7, handler.cameraTurningSmoothing);
			Assert.Equal(3, handler.controller.mass);
		}
		finally
		{
			// This runs even when an assertion fails, so later tests see the real data path and no
			// temp files are left.
			Application.dataPath = data;
			Directory.Delete(folder, true);
		}
	}
}
