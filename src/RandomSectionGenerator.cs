/*
 * Replaces a run of neighbouring placeholder objects with prefabs chosen by DifficultyManager.
 * Generate gathers the unbroken run of siblings that carry a generator around this one. It then
 * repeatedly asks the manager for a prefab and a size given the count still left, consumes that
 * many placeholders from the front, and builds the prefab at the first of them. At the end it
 * destroys the placeholders' renderers, colliders and Road components, and the other generators.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public class RandomSectionGenerator : MonoBehaviour {
	private DifficultyManager manager;
	/// <summary>
	/// Set on this generator and on every other generator its run consumed, so callers can tell
	/// which ones are already handled.
	/// </summary>
	public bool generated { get; private set; }

	void Start () {
		generated = false;
	}

	public void Generate()
	{
		// The run is read from siblings, so a generator with no parent does nothing.
		if (transform.parent == null)
			return;
		manager = DifficultyManager.instance;
		List<RandomSectionGenerator> sections = GetRandomSections();
		int remaining = sections.Count;
		Debug.LogWarning("This random section is "+remaining+" pieces long");
		List<Object> purge = new List<Object>();
		while (remaining > 0)
		{
			int size;
			GameObject prefab;
			manager.GetRandomSection(remaining, out prefab, out size);
			Transform target = null;
			// The returned size must not exceed sections.Count, because sections[i] is indexed
			// directly.
			for(int i = 0; i < size; i++) {
				RandomSectionGenerator section = sections[i];
				if (target == null)
					target = section.transform;
				foreach (Renderer r in section.FindComponents<Renderer>(RedUtil.FindMode.CHILDREN_AND_SELF)) {
					purge.Add(r);
				}
				foreach (Collider c in section.FindComponents<Collider>(RedUtil.FindMode.CHILDREN_AND_SELF)) {
					purge.Add(c);
				}
				foreach (Road r in section.FindComponents<Road>(RedUtil.FindMode.CHILDREN_AND_SELF)) {
					purge.Add(r);
				}


				// This generator keeps its own component; only its renderers, colliders and roads
				// are purged.
				if (section == this)
					continue;

				purge.Add(section);
				section.generated = true;
			}
			// Removing the consumed entries makes sections[0] the start of the next piece.
			sections.RemoveRange(0, size);
			Build(target, prefab);
			remaining -= size;
		}

		// Everything collected is destroyed only after all pieces are built.
		foreach (Object obj in purge) {
			Destroy(obj);
		}
		generated = true;
	}

	List<RandomSectionGenerator> GetRandomSections()
	{
		int index = transform.GetSiblingIndex();

		List<RandomSectionGenerator> sections = new List<RandomSectionGenerator>();
		Func<Transform, bool> addGenerator = t =>
		{
			RandomSectionGenerator g = t.gameObject.FindComponent<RandomSectionGenerator>(RedUtil.FindMode.CHILDREN_AND_SELF);
			if (g == null)
				return false;
			sections.Add(g);
			return true;
		};

		// A sibling without a generator clears the list, so only the run directly before this one
		// survives. For example, siblings [G, X, G, this, G, X] give [G at 2, this, G at 4].
		for (int i = 0; i < index; i++)
		{
			if(!addGenerator(transform.parent.GetChild(i)))
				sections.Clear();
		}
		sections.Add(this);
		for (int i = index + 1; i < transform.parent.childCount; i++)
		{
			// Scanning forward stops at the first sibling without a generator.
			if (!addGenerator(transform.parent.GetChild(i)))
				break;
		}
		return sections;
	}

	void Build(Transform first, GameObject prefab)
	{
		// The instance takes the first placeholder's position and rotation and becomes its child,
		// then is handed to DifficultyManager.Purge and Util.RefreshLoadedObjects.
		GameObject obj = Instantiate(prefab);
		obj.transform.position = first.position;
		obj.transform.SetParent(first);
		obj.transform.rotation = first.rotation;

		manager.Purge(obj);
		Util.RefreshLoadedObjects(obj);
	}
}
