/*
 * Spreads playback over a pool of AudioSource components that Init adds to one parent GameObject,
 * so each new clip can start on a different source; PlayClip and CurrentAudioSoure do nothing
 * until Init has filled the pool.
 */
using UnityEngine;

namespace CustomSound
{
	public class CircularAudioSourceList
	{
	    public GameObject parent = null; // created audiosource's parent object
		public int chainCount = 0; // using audiosource count on chain
		int listIndex = 0; // for check using audiosource index

		[HideInInspector]
		public BetterList<AudioSource> audioSourceList = new BetterList<AudioSource>();

		public void Init()
		{
			if(!parent || chainCount <=0)
			    return;

			if (audioSourceList.size > 0)
				audioSourceList.Clear();

			for(int i=0; i<chainCount; i++)
			{
				AudioSource a = parent.AddComponent<AudioSource>();
				audioSourceList.Add(a);
			}
			
			listIndex = 0;
		}

		public void Init(GameObject go, int count)
		{
			parent = go;
			chainCount = count;
			Init();
		}
		
		public void PlayClip(AudioClip clip)
		{
			if (audioSourceList.size == 0)
				return;

			// The index moves forward before playing, so after Init the first clip uses slot 1;
			// with three sources the order is 1, 2, 0, 1.
			listIndex++;
			NormalizeIndex();
			
			if (audioSourceList[listIndex] != null)
			{
				audioSourceList[listIndex].Stop();
				audioSourceList[listIndex].PlayOneShot(clip);
			}
		}
		
		public AudioSource CurrentAudioSoure()
		{
			if (audioSourceList.size == 0)
				return null;
			
			NormalizeIndex();
            return audioSourceList[listIndex];
		}

		void NormalizeIndex()
		{
			if (listIndex < 0 || listIndex >= audioSourceList.size)
			{
                listIndex = 0;
			}
		}
	}
}
