/*
 * Builds a centred row of page dots. Each page gets a background dot and a highlight dot cloned
 * from two template objects, and Select shows only the highlight at the chosen index.
 */
using System.Collections.Generic;
using UnityEngine;

public class DragPanelScrollIndicator : MonoBehaviour
{
	public GameObject prefabIndicator;
	public GameObject prefabIndicatorBack;

	public float margin = 10f;

	List<GameObject> prefabList = new List<GameObject>();
	List<GameObject> prefabBackList = new List<GameObject>();

	void Awake()
	{
		// Templates stay hidden so that only their clones appear. Highlights start hidden too,
		// until Select turns one on.
		prefabIndicator.SetActive(false);
		prefabIndicatorBack.SetActive(false);
	}

	public void Init(int count)
	{
		int createCount = count;

		// An unchanged count reuses the existing dots and only resets the selection to the first
		// page.
		if (createCount == prefabList.Count)
		{
			Select(0);
			return;
		}

		Clear();

		// Centres the row on this object. For example, 3 dots with margin 10 start at -10, giving
		// positions -10, 0 and 10.
		float defaultPos = (((float)createCount - 1f) / 2f) * -margin;

		for (int i = 0; i < createCount; ++i)
		{
			GameObject prefabObj = Instantiate(prefabIndicator) as GameObject;
			GameObject prefabBackObj = Instantiate(prefabIndicatorBack) as GameObject;

			prefabObj.transform.parent = transform;
			prefabBackObj.transform.parent = transform;

			PluginUtil.InitLocalTransform(prefabObj.transform);
			PluginUtil.InitLocalTransform(prefabBackObj.transform);

			prefabObj.transform.localPosition = new Vector3(defaultPos + (margin * i), 0f, 0f);
			prefabBackObj.transform.localPosition = prefabObj.transform.localPosition;

			prefabBackObj.SetActive(true);

			prefabList.Add(prefabObj);
			prefabBackList.Add(prefabBackObj);
		}

		Select(0);
	}

	void Clear()
	{
		for (int i = 0; i < prefabList.Count; ++i)
		{
			Destroy(prefabList[i]);
		}

		prefabList.Clear();

		for (int i = 0; i < prefabBackList.Count; ++i)
		{
			Destroy(prefabBackList[i]);
		}

		prefabBackList.Clear();
	}

	public void Select(int index)
	{
		for (int i = 0; i < prefabList.Count; ++i)
		{
			if (index == i)
			{
				prefabList[i].SetActive(true);
			}
			else
			{
				prefabList[i].SetActive(false);
			}
		}
	}
}
