using UnityEngine;
using Singleton;

public class CutScenePlaySoundClip : CutSceneActor
{
	public AudioClip audioClip = null;

	/// <summary>
	/// target의 연기를 시작한다. (snippet.objClip에 명시된 스크립트 참조)
	/// </summary>
	public override void Play(GameObject target)
	{
		// Plays on the sound manager; the target is ignored.
		Singleton<SoundManager>.Instance.PlayEffSoundClip(audioClip);
	}
}
