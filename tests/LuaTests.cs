using UnityEngine;
using Xunit;

public class LuaTests
{
	/// <summary>
	/// Puts the car at z for one frame, then moves it back to z = -5 so the next call counts as a
	/// fresh entry.
	/// </summary>
	static void Pass(float z)
	{
		Play.Car.transform.position = new Vector3(0, 1, z);
		Play.Frames(1);
		Play.Car.transform.position = new Vector3(0, 1, -5);
		Play.Frames(1);
	}

	[Fact]
	public void BoosterBoostsTheCarOnItsOwnColourOnly()
	{
		Play.Race();
		ColorToggle booster = Play.Named("Booster").GetComponent<ColorToggle>();
		booster.color = Play.Car.toggleHandler.colorToggle.color.Opposite();
		Pass(10);
		Assert.Equal(0, Play.Lua("return boosts").Number);
		// Six frames let the booster's cooldown run out before the matching-colour pass.
		Play.Frames(6);
		booster.color = Play.Car.toggleHandler.colorToggle.color;
		// Resetting to 1 makes the 1.9 to 2 range measure this one boost.
		Play.Field(Play.Car.movementHandler, "speedBoost", 1f);
		Pass(10);
		Assert.Equal(1, Play.Lua("return boosts").Number);
		Assert.InRange((float)Play.Field(Play.Car.movementHandler, "speedBoost"), 1.9f, 2f);
	}

	[Fact]
	public void GateOpensToTheCarsColourCountsAPassAndLosesTheRaceWhenClosed()
	{
		Play.Race();
		ColorToggle gate = Play.Named("Gate").GetComponent<ColorToggle>();
		Collider box = Play.Named("Gate").GetComponent<Collider>();
		gate.color = Play.Car.toggleHandler.colorToggle.color;
		Assert.True(box.isTrigger);
		Pass(25);
		Assert.Equal(1, Play.Lua("return gates").Number);
		// Switching the car's colour closes the gate, turning it into a solid collider.
		Play.Press(KeyCode.Space);
		Assert.False(box.isTrigger);
		Pass(25);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("Game Over", Play.Named("Menu").GetComponent<UnityEngine.UI.Image>().sprite.name);
	}

	[Fact]
	public void CarHitboxEnteringATriggerCallsItsLuaFunction()
	{
		Play.Race();
		Play.Car.transform.position = new Vector3(0, 1, 4);
		Play.Frames(1);
		Assert.True(Play.Find<AudioSource>().isPlaying);
		Assert.Equal("Open Wings", Play.Find<Animator>().state);
	}

	[Fact]
	public void BoosterAndTriggerIgnoreAReentryWithinTheirCooldown()
	{
		Play.Race();
		Play.Lua("starts = 0 function OnStart() starts = starts + 1 end");
		Play.Named("Booster").GetComponent<ColorToggle>().color = Play.Car.toggleHandler.colorToggle.color;
		// z = 4 is the trigger and z = 10 the booster. Two back-to-back entries and a third after
		// six frames must count as two.
		foreach(float z in new[] { 4f, 10f })
		{
			Pass(z);
			Pass(z);
			Play.Frames(6);
			Pass(z);
		}
		Assert.Equal(2, Play.Lua("return starts").Number);
		Assert.Equal(2, Play.Lua("return boosts").Number);
	}

	[Fact]
	public void LuaStartsAndFadesTheMusicOpensTheWingsAndSetsTheBillboardTexture()
	{
		Play.Race();
		AudioSource music = Play.Find<AudioSource>();
		Play.Lua("StartBGM(0.5)");
		Assert.True(music.isPlaying);
		Assert.Equal(0.5f, music.volume);
		Play.Lua("StopBGM(0.5)");
		Play.Frames(15);
		// Partway through the 0.5 fade, the volume should have fallen to about half of 0.5.
		Assert.InRange(music.volume, 0.2f, 0.3f);
		Play.Frames(20);
		Assert.False(music.isPlaying);
		Play.Lua("OpenWings(0.5)");
		Assert.Equal(4, Play.Find<Animator>().speed);
		Play.Lua("billboard:SetTexture('Finish')");
		Assert.Equal("Finish", Play.Named("Billboard").GetComponent<Renderer>().sharedMaterial.mainTexture.name);
	}
}
