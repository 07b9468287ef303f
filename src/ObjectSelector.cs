using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows one of its objects at a time; callers pass an enum value as the index, so Objs follows the
/// enum order.
/// </summary>
public class ObjectSelector : MonoBehaviour
{
	public List<GameObject> Objs = new List<GameObject>();

	int _selectedIndex = 0;

	/// <summary>
	/// -1 after Disable.
	/// </summary>
	public int SelectedIndex
	{
		get { return _selectedIndex; }
	}

	/// <summary>
	/// Activates the object at index and deactivates the others; an index outside Objs shows none
	/// and returns null.
	/// </summary>
	public GameObject Select(int index)
	{
		GameObject selected = null;

		for (int i = 0; i < Objs.Count; ++i)
		{
			if (Objs[i] == null)
				continue;

			if (i == index)
			{
				selected = Objs[i];
			}
			else
			{
				Objs[i].SetActive(false);
			}
		}

		if (selected != null)
			selected.SetActive(true);

		_selectedIndex = index;
		return selected;
	}

	public T Select<T>(int index) where T : Component
	{
		GameObject selected = Select(index);
		if (selected == null)
			return null;

		return selected.GetComponent<T>();
	}

	public void Disable()
	{
		for (int i = 0; i < Objs.Count; ++i)
		{
			if (Objs[i] != null)
				Objs[i].SetActive(false);
		}

		_selectedIndex = -1;
	}
}
