using UnityEngine;

/// <summary>
/// Page form holding a fixed set of episode tiles; a page fills its tiles in order and hides the
/// ones it has no episode for.
/// </summary>
public class StoryEpisodeGridCell : MonoBehaviour
{
	public StoryEpisodeItem[] items;

	public int CountCell
	{
		get { return items.Length; }
	}

	public virtual void InitCell(EpisodePageInfo info)
	{
		for (int i = 0; i < items.Length; ++i)
		{
			bool hasEpisode = i < info.EpisodeList.Count;
			items[i].gameObject.SetActive(hasEpisode);

			if (hasEpisode)
				items[i].InitItem(info.PageIdx, info.EpisodeList[i], info.OnSelect);
		}
	}

	public void PlayPerformance()
	{
		for (int i = 0; i < items.Length; ++i)
		{
			if (items[i].gameObject.activeSelf)
				items[i].PlayPerformance();
		}
	}
}
