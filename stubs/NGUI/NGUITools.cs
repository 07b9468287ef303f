// Stand-in for NGUI: NGUITools, helpers for finding components, cameras and UI sounds (sounds go to the engine's silent audio).
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;

public static class NGUITools
{
	public static AudioMixerGroup soundManagerSfxGroup;

	static AudioListener mListener;

	public static T FindInParents<T>(GameObject go) where T : Component
	{
		return go != null ? FindInParents<T>(go.transform) : null;
	}

	public static T FindInParents<T>(Transform trans) where T : Component
	{
		for (Transform t = trans; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}

	public static bool GetActive(GameObject go)
	{
		return go != null && go.activeInHierarchy;
	}

	public static Camera FindCameraForLayer(int layer)
	{
		int mask = 1 << layer;
		Camera cam = Camera.main;
		if (cam != null && (cam.cullingMask & mask) != 0) return cam;

		Camera[] cameras = Camera.allCameras;
		for (int i = 0; i < cameras.Length; ++i)
		{
			if (cameras[i] != null && cameras[i].enabled && (cameras[i].cullingMask & mask) != 0) return cameras[i];
		}
		return null;
	}

	public static void MarkParentAsChanged(GameObject go)
	{
		// Only widgets are told here. NGUI's MarkParentAsChanged tells every UIRect, panels
		// included.
		UIWidget[] ws = go.GetComponentsInChildren<UIWidget>();
		for (int i = 0; i < ws.Length; ++i) ws[i].ParentHasChanged();
	}

	public static AudioSource PlaySound(AudioClip clip)
	{
		return PlaySound(clip, 1f, 1f);
	}

	// Plays the clip once on the audio listener's object, through the sound manager's effect group.
	internal static AudioSource PlaySound(AudioClip clip, float volume, float pitch)
	{
		// Unlike NGUI, the volume is not scaled by NGUITools.soundVolume before playing.
		if (clip == null || volume <= 0.01f) return null;

		if (mListener == null || !mListener.enabled || !mListener.gameObject.activeInHierarchy)
		{
			mListener = Object.FindObjectOfType<AudioListener>();
			if (mListener == null)
			{
				Camera cam = Camera.main;
				if (cam == null) cam = Object.FindObjectOfType<Camera>();
				if (cam != null) mListener = cam.gameObject.AddComponent<AudioListener>();
			}
		}
		if (mListener == null || !mListener.enabled || !mListener.gameObject.activeInHierarchy) return null;

		AudioSource source = mListener.GetComponent<AudioSource>();
		if (source == null) source = mListener.gameObject.AddComponent<AudioSource>();
		source.outputAudioMixerGroup = soundManagerSfxGroup;
		source.pitch = pitch;
		source.PlayOneShot(clip, volume);
		return source;
	}

	// Calls the named method with no arguments on every T on root and its children.
	public static void ExecuteAll<T>(GameObject root, string funcName) where T : Component
	{
		T[] comps = root.GetComponents<T>();
		for (int i = 0; i < comps.Length; ++i) Execute(comps[i], funcName);

		Transform t = root.transform;
		for (int i = 0; i < t.childCount; ++i) ExecuteAll<T>(t.GetChild(i).gameObject, funcName);
	}

	static void Execute(Component comp, string funcName)
	{
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		for (System.Type type = comp.GetType(); type != null; type = type.BaseType)
		{
			MethodInfo method = type.GetMethod(funcName, flags, null, System.Type.EmptyTypes, null);
			if (method != null)
			{
				method.Invoke(comp, null);
				return;
			}
		}
	}
}
