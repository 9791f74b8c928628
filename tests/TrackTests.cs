using System.Linq;
using UnityEngine;
using Xunit;

public class TrackTests
{
	[Fact]
	public void TimeStandsStillUntilADifficultyIsPickedOnceAndItPurgesWhatItLeavesOut()
	{
		Play.Load("Game");
		Play.Frames(1);
		// Time stays frozen until a difficulty is picked, and the hard-only wall still exists.
		Assert.Equal(0, Time.timeScale);
		Assert.NotNull(Play.Named("Hard wall"));
		// Index 1 is expected to select MEDIUM, which purges the hard-only wall.
		Play.Race(1);
		DifficultyManager manager = Play.Find<DifficultyManager>();
		Assert.Equal(Difficulty.MEDIUM, manager.difficulty);
		Assert.Equal(1, Time.timeScale);
		Assert.Null(Play.Named("Hard wall"));
		// A second choice must be ignored.
		manager.Select(Difficulty.HARD);
		Assert.Equal(Difficulty.MEDIUM, manager.difficulty);

		Play.Load("Menu");
		// A manager added outside the game scene keeps its preset HARD difficulty and can still
		// supply sections.
		DifficultyManager preset = new GameObject("Preset").AddComponent<DifficultyManager>();
		Play.Field(preset, "_difficulty", Difficulty.HARD);
		Play.Field(preset, "randomSectionsDirectory", "Sections/");
		Play.Frames(1);
		preset.GetRandomSection(2, out GameObject prefab, out int size);
		Assert.Equal(Difficulty.HARD, preset.difficulty);
		Assert.NotNull(prefab);
	}

	[Fact]
	public void SlotsAreFilledBySectionsThatFitTheFallbackWhereNoneDoesAndLoadedGeneratorsToo()
	{
		Play.Race(1);
		GameObject[] slots = Enumerable.Range(0, 3).Select(i => Play.Named("Slot " + i)).ToArray();
		// Section sizes across the three slots add up to 3.
		Assert.Equal(3, slots.Sum(slot => slot.FindComponents<RandomSection>(RedUtil.FindMode.CHILDREN_AND_SELF).Sum(section => section.sectionSize)));
		// Slots must be bare placeholders, with no road, renderer or collider.
		Assert.All(slots, slot => Assert.Null(slot.GetComponent<Road>() ?? slot.GetComponent<Renderer>() ?? (object)slot.GetComponent<Collider>()));
		Assert.Single(Object.FindObjectsOfType<RandomSectionGenerator>());

		DifficultyManager manager = Play.Find<DifficultyManager>();
		manager.GetRandomSection(1, out GameObject prefab, out int size);
		Assert.Equal("Short", prefab.name);
		// No section fits size 0, so the fallback comes back with a size of 1.
		manager.GetRandomSection(0, out prefab, out size);
		Assert.Equal("Fallback", prefab.name);
		Assert.Equal(1, size);

		// A generator inside a prefab placed by SubPrefab must also fill its slot on the next
		// frame.
		GameObject loaded = new GameObject("Loaded");
		new GameObject("Loaded slot").transform.SetParent(loaded.transform);
		loaded.transform.GetChild(0).gameObject.AddComponent<RandomSectionGenerator>();
		Resources.Add("Props/Loaded", loaded);
		new GameObject("Holder").AddComponent<SubPrefab>().prefab = loaded;
		Play.Frames(1);
		Assert.Single(Play.Named("Loaded slot").FindComponents<RandomSection>(RedUtil.FindMode.CHILDREN_AND_SELF));
	}

	[Fact]
	public void RandomizersKeepOneChildOrEachWithItsChance()
	{
		Play.Load("Game");
		// With chance 1 every barrel stays and with chance 0 none do, while Cones keep exactly one
		// child.
		Play.Field(Play.Named("Barrels").GetComponent<Randomizer>(), "chance", 1f);
		Play.Frames(1);
		Assert.Equal(1, Play.Named("Cones").transform.childCount);
		Assert.Equal(3, Play.Named("Barrels").transform.childCount);
		Play.Load("Game");
		Play.Field(Play.Named("Barrels").GetComponent<Randomizer>(), "chance", 0f);
		Play.Frames(1);
		Assert.Equal(0, Play.Named("Barrels").transform.childCount);
	}

	[Fact]
	public void ColorRandomizerGivesTargetsTheBiasedColourAndInvertedTargetsTheOtherAfterTwoFrameEnds()
	{
		Play.Load("Game");
		Play.Field(Play.Find<ColorRandomizer>(), "bias", 1f);
		ColorToggle booster = Play.Named("Booster").GetComponent<ColorToggle>();
		ColorToggle gate = Play.Named("Gate").GetComponent<ColorToggle>();
		// The biased colour appears only after the second frame, and the inverted gate gets the
		// opposite colour.
		Play.Frames(1);
		Assert.Equal(ToggleColor.Blue, booster.color);
		Play.Frames(1);
		Assert.Equal(ToggleColor.Orange, booster.color);
		Assert.Equal("Orange", booster.GetComponent<Renderer>().sharedMaterial.name);
		Assert.Equal(ToggleColor.Blue, gate.color);
	}

	[Fact]
	public void KeypadMovesTheCarToItsPointAndUnsetPointsDoNothing()
	{
		Play.Race();
		Transform car = Play.Car.transform;
		Play.Press(KeyCode.Keypad1);
		Play.Near(Play.Named("Checkpoint 1").transform.position, car.position);
		// Keypad 5 has no point set, so the car stays at checkpoint 1, around z = 95.
		Play.Press(KeyCode.Keypad5);
		Assert.InRange(car.position.z, 94.9f, 95.1f);
	}

	[Fact]
	public void SubPrefabPlacesAScaledCopyHideOnPlayRemovesComponentsAndRotatorSpins()
	{
		Play.Race();
		Transform pylon = Play.Named("Pylon(Clone)").transform;
		Assert.Equal(Play.Named("Pylons").transform, pylon.parent);
		Play.Near(new Vector3(7, 1, 30), pylon.position);
		Play.Near(new Vector3(1, 4, 1), pylon.lossyScale);
		Assert.Null(Play.Named("Marker").GetComponent<Renderer>());
		Transform sign = Play.Named("Sign").transform;
		float yaw = sign.rotation.eulerAngles.y;
		// The sign should turn 45 degrees over 30 frames.
		Play.Frames(30);
		Assert.Equal(yaw + 45, sign.rotation.eulerAngles.y, 1);
	}
}
