/*
 * Collects guide entries into one queue per type string and plays them one at a time from a single
 * coroutine. Both AddShowContents overloads drop entries that are missing from the CSVManager
 * contents-guide table. They remove show-once entries from that table as they queue them, and
 * start the coroutine only when none is running. The coroutine picks the first type in guideTypes
 * that has a non-empty queue, calls PrePlayAction and then PlayUnlockAction, and waits for that
 * entry's callback before taking the next.
 */
using UnityEngine; 
using System.Collections;
using System.Collections.Generic;

public class ContentsUnlockManager : Singleton.Singleton<ContentsUnlockManager> 
{
	public bool ActiveSystem = true;

	/// <summary>
	/// Keyed by guide type; a key stays after its queue empties, so emptiness is checked by count,
	/// not by key.
	/// </summary>
	private Dictionary<string, Queue<ContentsGuideDataBase>> showlist = new Dictionary<string, Queue<ContentsGuideDataBase>>();

	public string[] guideTypes;

	/// <summary>
	/// Non-null while ShowContentsGuide runs and reset to null when it ends, which lets the next
	/// AddShowContents start a fresh one.
	/// </summary>
	private Coroutine ShowCoroutine;

	public int RemainContentsGuideCount
	{
		get
		{
			int count = 0;
			foreach (var item in showlist)
			{
				if (item.Value != null)
				{
					count += item.Value.Count;
				}
			}
			return count;
		}
	}

    //  컨텐츠  가이드가 새롭게 엔 큐  되었을  호출됨  
	public void AddShowContents(List<ContentsGuideDataBase> dataList)
	{
		if (ActiveSystem == false) { return; }
		for (int i = 0; i < dataList.Count; i++)
		{
			// An entry missing from the local table is skipped; later entries in the
			// list are still queued.
			if (Singleton.Singleton<CSVManager>.Instance.contentsGuideTable.IsContainData(dataList[i].ID) == false)	//내 로컬 테이블에 없으면 플레이할 필요 없음
			{
				continue;
			}

			if (dataList[i].ShowOnce == true)
			{
				// Removing the row at enqueue time means the same ID passed again later fails the
				// IsContainData check above and is not queued twice.
				Singleton.Singleton<CSVManager>.Instance.contentsGuideTable.RemoveData(dataList[i].ID);
			}
			if (showlist.ContainsKey(dataList[i].TYPE) == false)
			{
				showlist.Add(dataList[i].TYPE, new Queue<ContentsGuideDataBase>());
			}
			showlist[dataList[i].TYPE].Enqueue(dataList[i]);
		}

		if (ShowCoroutine == null)
		{
			ShowCoroutine = StartCoroutine(ShowContentsGuide());
		}
	}

	/// <summary>
	/// Queues under the given type rather than data.TYPE; a missing entry returns at once here.
	/// </summary>
	public void AddShowContents(string type, ContentsGuideDataBase data)
	{
		if (ActiveSystem == false) { return; }
		if (Singleton.Singleton<CSVManager>.Instance.contentsGuideTable.IsContainData(data.ID) == false)	//내 로컬 테이블에 없으면 플레이할 필요 없음
		{
			return;
		}
		if (data.ShowOnce == true)
		{
			Singleton.Singleton<CSVManager>.Instance.contentsGuideTable.RemoveData(data.ID);
		}
		if (showlist.ContainsKey(type) == false)
		{
			showlist.Add(type, new Queue<ContentsGuideDataBase>());
		}
		showlist[type].Enqueue(data);

		if (ShowCoroutine == null)
		{
			ShowCoroutine = StartCoroutine(ShowContentsGuide());
		}
	}

	private IEnumerator ShowContentsGuide()
	{
		string currentType = string.Empty;
		bool idle = true;

		while (RemainContentsGuideCount > 0)
		{
			currentType = GetShowType();
			if (string.IsNullOrEmpty(currentType))
			{
				MafiaDebug.Debug.LogError("정렬 기준에 해당 타입이 존재하지 않습니다. 확인 부탁드립니다. Contents Guide");
				// Breaking leaves the remaining entries queued; ShowCoroutine is still reset
				// below, so a later AddShowContents starts over with them.
				break;
			}

			ContentsGuideDataBase data = showlist[currentType].Dequeue();	

			data.PrePlayAction();
			
			// If the callback runs synchronously inside PlayUnlockAction, idle is already false
			// when the wait below starts, and the next entry plays in the same frame.
			idle = true;

			// Only this callback ends the wait; if an entry never invokes it, no later guide
			// plays.
			data.PlayUnlockAction((popupbase) =>
			{
				idle = false; 
			});
            
            while (idle)
              yield return null;
		}

		ShowCoroutine = null;
	}

    //   guideTypes를    기준으로       다음  실행되어야 하는 가이드 타입을 결정  
	private string GetShowType()
	{
		string returnValue = string.Empty;
		// The order of guideTypes is the priority. For example, with ["Open","Noti"] any queued
		// Open entry plays before any Noti entry, and a queued type absent from the array is never
		// chosen.
		for (int i = 0; i < guideTypes.Length; i++)
		{
			if (showlist.ContainsKey(guideTypes[i]) == false)
			{
				continue;
			}

			if (showlist[guideTypes[i]].Count > 0)
			{
				returnValue = guideTypes[i];
				break;
			}
		}

		return returnValue;
	}

	public void DeleteLocalData()
	{
		// Only rows whose GuideType is "Guide" are selected; their "ContentsGuide_{ID}" keys match
		// the key format GuideTypeContents uses for isMaximumSize.
		List<MasterData.MasterContentsGuide> deleteKeyList = Singleton.Singleton<CSVManager>.Instance.contentsGuideTable.GetCurrentDataList(
			delegate(MasterData.MasterContentsGuide obj)
			{
				return obj.GuideType == "Guide";
			});

		if (deleteKeyList != null)
		{
			for (int i = 0; i < deleteKeyList.Count; i++)
			{
				MafiaPlayerPrefs.DeleteKey(string.Format("ContentsGuide_{0}", deleteKeyList[i].ID));
			}
		}
	}
}
