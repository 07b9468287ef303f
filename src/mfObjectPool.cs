using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Copies of one prefab, kept inactive under this object until spawned.
/// </summary>
public class mfObjectPool : MonoBehaviour
{
	GameObject _prefab;
	bool _increasement;
	int _increasementSize;
	List<mfObjectPoolElement> _elements = new List<mfObjectPoolElement>();
	Stack<mfObjectPoolElement> _idleElements = new Stack<mfObjectPoolElement>();

	public void Init(GameObject prefab, ObjectPoolData data)
	{
		// The values are copied, as callers change and reuse one ObjectPoolData for several pools.
		if (data == null)
		{
			data = new ObjectPoolData();
		}
		_prefab = prefab;
		_increasement = data.increasement;
		_increasementSize = data.increasementSize;
		_Grow(data.initSize);
	}

	/// <summary>
	/// An idle copy, made active; null when all are in use and the pool may not grow.
	/// </summary>
	public mfObjectPoolElement Spawn()
	{
		mfObjectPoolElement element = _PopIdle();
		if (element == null)
		{
			if (!_increasement)
			{
				return null;
			}
			_Grow(Mathf.Max(1, _increasementSize));
			element = _PopIdle();
			if (element == null)
			{
				return null;
			}
		}

		element.spawnedFromPool = true;
		element.gameObject.SetActive(true);
		return element;
	}

	/// <summary>
	/// Takes a despawned copy back under the pool.
	/// </summary>
	public void Restore(mfObjectPoolElement element)
	{
		element.gameObject.SetActive(false);
		element.transform.SetParent(transform, false);
		_idleElements.Push(element);
	}

	/// <summary>
	/// Destroys every copy, in use or not.
	/// </summary>
	public void Clear()
	{
		for (int i = 0; i < _elements.Count; ++i)
		{
			if (_elements[i] != null)
			{
				_elements[i].pool = null;
				Destroy(_elements[i].gameObject);
			}
		}
		_elements.Clear();
		_idleElements.Clear();
	}

	mfObjectPoolElement _PopIdle()
	{
		while (_idleElements.Count > 0)
		{
			mfObjectPoolElement element = _idleElements.Pop();
			if (element != null)
			{
				return element;
			}
		}
		return null;
	}

	void _Grow(int count)
	{
		if (_prefab == null)
		{
			return;
		}

		_elements.RemoveAll(element => element == null);
		for (int i = 0; i < count; ++i)
		{
			GameObject instance = Instantiate(_prefab, transform);
			instance.name = _prefab.name;
			instance.SetActive(false);

			mfObjectPoolElement element = instance.GetComponent<mfObjectPoolElement>();
			if (element == null)
			{
				element = instance.AddComponent<mfObjectPoolElement>();
			}
			element.pool = this;
			element.spawnedFromPool = false;

			_elements.Add(element);
			_idleElements.Push(element);
		}
	}
}
