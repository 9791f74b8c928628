/*
 * Holds the chosen difficulty, removes scene objects whose DifficultySelector excludes it, and
 * supplies random section prefabs for it. Select works only while the difficulty is NONE: it loads
 * RandomSection resources, keeps those allowed in the difficulty, has each generator that has not
 * yet generated call Generate, and purges. Awake runs Select for a difficulty set in the
 * inspector, and Start purges again.
 */
using System.Collections;
using System.Collections.Generic;
using RedUtil;
using System;
using System.Linq;
using UnityEngine;

public class DifficultyManager : MonoBehaviour
{
	[SerializeField] Difficulty _difficulty;
	[SerializeField] string randomSectionsDirectory;

	List<RandomSection> randomSections = new List<RandomSection>();

	public static DifficultyManager instance
	{
		get
		{
			return FindObjectOfType<DifficultyManager>();
		}
	}

	public Difficulty difficulty
	{
		get
		{
			return _difficulty;
		}
	}

	bool doPurge
	{
		get
		{
			return difficulty != Difficulty.NONE;
		}
	}

	void Awake()
	{
		if(difficulty != Difficulty.NONE)
		{
			// Resets to NONE first, because Select returns early once a difficulty is set.
			Difficulty mode = difficulty;
			_difficulty = Difficulty.NONE;
			Select(mode);
		}
	}

	public void Select(Difficulty difficulty)
	{
		if(_difficulty != Difficulty.NONE)
			return;

		_difficulty = difficulty;

		RandomSection[] randomSections = Resources.LoadAll<RandomSection>(randomSectionsDirectory);
		foreach(RandomSection section in randomSections)
		{
			DifficultySelector selector = section.GetComponent<DifficultySelector>();
			
			// Sections with no selector are skipped, not kept.
			if(selector == null || !selector.AppearsIn(difficulty))
				continue;

			this.randomSections.Add(section);
		}

		RandomSectionGenerator[] generators = FindObjectsOfType<RandomSectionGenerator>();
		foreach(RandomSectionGenerator generator in generators)
		{
			if(generator == null || generator.generated)
				continue;

			generator.Generate();
		}

		PurgeScene();
	}

	void Start()
	{
		PurgeScene();
	}

	public void PurgeScene()
	{
		PurgeList(FindObjectsOfType<DifficultySelector>());
	}

	public void Purge(object obj)
	{
		GameObject gameObj = null;

		if(obj is GameObject)
			gameObj = obj as GameObject;

		if(obj is MonoBehaviour)
			gameObj = (obj as MonoBehaviour).gameObject;

		if(gameObj == null)
			return;

		PurgeList(gameObj.FindComponents<DifficultySelector>(RedUtil.FindMode.CHILDREN_AND_SELF));
	}

	public void PurgeList(System.Collections.IEnumerable objects)
	{
		// While no difficulty is chosen, nothing is destroyed.
		if(!doPurge)
			return;

		foreach(object obj in objects)
		{
			DifficultySelector selector = null;

			if(obj is GameObject)
				selector = (obj as GameObject).GetComponent<DifficultySelector>();

			if(obj is MonoBehaviour)
				selector = (obj as MonoBehaviour).GetComponent<DifficultySelector>();

			if(selector == null)
				continue;

			if(!selector.AppearsIn(difficulty))
				GameObject.Destroy(selector.gameObject);
		}
	}

	public void GetRandomSection(int size, out GameObject prefab, out int actualSize)
	{
		List<RandomSection> choices = new List<RandomSection>();
		RandomSection backup = null;
		
		foreach(RandomSection section in randomSections)
		{
			// Size -1 marks the fallback section; if there are several, the last one wins.
			if(section.sectionSize == -1)
			{
				backup = section;
				continue;
			}

			if(section.sectionSize > size)
				continue;

			choices.Add(section);
		}

		if(choices.Count > 0)
		{
			// Random.value can be 1, which would give index Count, so Min keeps it on the last
			// element: with 3 choices and value 1, index 3 becomes 2.
			RandomSection choice = choices[Mathf.Min(Mathf.FloorToInt(UnityEngine.Random.value * choices.Count), choices.Count - 1)];
			prefab = choice.gameObject;
			actualSize = choice.sectionSize;
		}
		else
		{
			prefab = backup.gameObject;
			// Reports size 1 instead of the backup's -1.
			actualSize = 1;
		}
	}
}
