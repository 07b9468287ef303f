using System.Collections.Generic;
using UnityEngine;
using Singleton;

/// <summary>
/// Shows battle screen overlays (hits, low HP, a gun's scope, a skill's effect) by name. An
/// overlay is one of this manager's children of that name, or is made once from its prefab under
/// the manager and kept for the next Show; Hide and Reset find it by the same name.
/// </summary>
public class ScreenEffectManager : MonoBehaviour
{
	private Dictionary<string, BaseScreenEffect> _effects = new Dictionary<string, BaseScreenEffect>();

	public void ShowUI(bool show)
	{
		gameObject.SetActive(show);
	}

	public void Show(string assetBundle, string prefabName)
	{
		BaseScreenEffect effect = _Find(prefabName);
		if (effect == null)
		{
			GameObject prefab = Singleton<ResourceManager>.Instance.LoadAsset<GameObject>(assetBundle, prefabName, LoadedAssetType.Battle);
			if (prefab == null)
				return;
			effect = _Create(prefab, prefabName);
		}
		effect.Show();
	}

	public void Show(GameObject prefab)
	{
		BaseScreenEffect effect = _Find(prefab.name);
		if (effect == null)
			effect = _Create(prefab, prefab.name);
		effect.Show();
	}

	public void Hide(string name)
	{
		BaseScreenEffect effect = _Find(name);
		if (effect != null)
			effect.Hide();
	}

	public void Reset(string name)
	{
		BaseScreenEffect effect = _Find(name);
		if (effect != null)
			effect.ResetPosition();
	}

	public void OnDrag(Vector2 delta)
	{
		foreach (BaseScreenEffect effect in _effects.Values)
		{
			if (effect != null && effect.gameObject.activeSelf)
				effect.OnDrag(delta);
		}
	}

	BaseScreenEffect _Find(string name)
	{
		BaseScreenEffect effect;
		if (_effects.TryGetValue(name, out effect) && effect != null)
			return effect;

		Transform child = transform.Find(name);
		if (child == null)
			return null;

		effect = child.GetComponent<BaseScreenEffect>();
		if (effect == null)
			effect = child.gameObject.AddComponent<BaseScreenEffect>();
		_effects[name] = effect;
		return effect;
	}

	BaseScreenEffect _Create(GameObject prefab, string name)
	{
		GameObject go = Instantiate(prefab, transform);
		go.name = name;
		go.SetActive(false);

		BaseScreenEffect effect = go.GetComponent<BaseScreenEffect>();
		if (effect == null)
			effect = go.AddComponent<BaseScreenEffect>();
		_effects[name] = effect;
		return effect;
	}
}
