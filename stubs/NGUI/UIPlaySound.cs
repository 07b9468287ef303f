// Stand-in for NGUI: UIPlaySound, a clip played through NGUITools.PlaySound (the engine plays nothing).
using UnityEngine;

public class UIPlaySound : MonoBehaviour
{
	public AudioClip audioClip;
	public float volume = 1f;
	public float pitch = 1f;

	public void Play()
	{
		NGUITools.PlaySound(audioClip, volume, pitch);
	}
}
