/*
 * Fills a grid with one cell per job slot, keyed by job_slot_master_id. Each jobCellData bundles a
 * job record with a bingo button and a gauge callback. InitJobCells drops cells whose slot left
 * the list, sorts the rest by background id and adds them; AddObject creates new cells or updates
 * existing ones. JobCell picks a child view through its selector by index: 0 ready, 1 doing, 2
 * done, 3 lock. It remembers the last status, so a view is initialized only when the status
 * changes.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MAFIA.Job
{
	public class jobCellData
	{
		public MasterData.WASObject_JobInfo jobInfo;
    public UIScaleAnimation bingoButton;
    public System.Action updateJobGauge;

		public jobCellData(MasterData.WASObject_JobInfo info, 
      UIScaleAnimation button,
      System.Action updateJob)
		{
			jobInfo	= info;
      bingoButton	= button;
      updateJobGauge	= updateJob;
		}
	}

	public class JobCell : GridCellBase
	{
		public ObjectSelector selector;
		public UITexture jobBackground;
		private WASJobStatus _jobStatus;
	
		private jobCellData _cellData;

		protected override void UpdateCellData(object data)
		{
			// Data must be a jobCellData; anything else becomes null, and the next line throws.
			_cellData	= data as jobCellData;

      MasterData.MasterJobBackground masterJobBackground =
        MasterTable.Instance.GetMasterJobBackgroundInfo(_cellData.jobInfo.job_background_master_id);
      // Without a background row the texture is left as it was.
      if(null != masterJobBackground)
      {
        jobBackground.mainTexture = 
          Singleton.Singleton<ResourceManager>.Instance.LoadAsset<Texture>(masterJobBackground.Art_AssetBundleName, masterJobBackground.Art, LoadedAssetType.Texture);
      }

      // The done view is wired on every data update, before the status switch, so it has the
      // button and callback before it is shown.
      DoneJob doneJob = selector.Select<DoneJob>(2);
      doneJob.bingoButton = _cellData.bingoButton;
      doneJob.endJobReward = _cellData.updateJobGauge;

			UpdateJobInfo(_cellData.jobInfo);
		}

		public void UpdateJobLevelUp(MasterData.WASObject_JobInfo info)
		{
			// Only a job_status of 1 triggers the level-up on the ready view.
			if(1u == info.job_status)
			{
				var readyJob = selector.Select<ReadyJob>(0);
				readyJob.LevelUp(info);
			}
		}

		public void UpdateJobInfo(MasterData.WASObject_JobInfo info)
		{
			// On a change of status the view is initialized. With the same status, START and END
			// call UpdateData while LOCK and READY do nothing. _jobStatus starts at the enum's
			// zero value, so a first update with that status takes the unchanged path.
			switch((WASJobStatus)info.job_status)
			{
        case WASJobStatus.JOB_STATUS_LOCK:
        {
            jobBackground.SetGrayScale(true);
            if(_jobStatus != WASJobStatus.JOB_STATUS_LOCK)
            {
              var lockJob = selector.Select<LockJob>(3);
              lockJob.UpdateData(info);
            }
        }
        break;
				case WASJobStatus.JOB_STATUS_READY:
        {
          jobBackground.SetGrayScale(false);
					if(_jobStatus != WASJobStatus.JOB_STATUS_READY)
					{
						var readyJob = selector.Select<BaseJob>(0);
						readyJob.InitData(info);
					}
				}
				break;
				case WASJobStatus.JOB_STATUS_START:
        {
           jobBackground.SetGrayScale(false);
          var doingJob = selector.Select<DoingJob>(1);
					if(_jobStatus != WASJobStatus.JOB_STATUS_START)
					{
						doingJob.InitData(info);
						// Lets the doing view push a status change back through ForceJobUpdate.
						doingJob.forceJobUpdate	= ForceJobUpdate;
					}
					else
					{
						doingJob.UpdateData(info);
					}
				}
				break;
				case WASJobStatus.JOB_STATUS_END:
				{
            jobBackground.SetGrayScale(false);
					var doneJob = selector.Select<BaseJob>(2);
					if(_jobStatus != WASJobStatus.JOB_STATUS_END)
					{
						doneJob.InitData(info);
					}
					else
					{
						doneJob.UpdateData(info);
					}
				}
				break;
			}
			// Recorded after the switch so the comparisons above see the previous status; a status
			// with no case is recorded too.
			_jobStatus	= (WASJobStatus)info.job_status;
		}

		/// <summary>
		/// Always reinitializes the target view, whatever the previous status. A value outside the
		/// four cases leaves updateJob null, and the InitData call throws NullReferenceException.
		/// </summary>
		public void ForceJobUpdate(WASJobStatus to, MasterData.WASObject_JobInfo info)
		{
			BaseJob updateJob = null;
			switch(to)
			{
				case WASJobStatus.JOB_STATUS_READY:
        {
          jobBackground.SetGrayScale(false);
					updateJob = selector.Select<BaseJob>(0);
        }
				break;
				case WASJobStatus.JOB_STATUS_START:
        {
           jobBackground.SetGrayScale(false);
					updateJob = selector.Select<BaseJob>(1);
        }
				break;
				case WASJobStatus.JOB_STATUS_END:
        {
            jobBackground.SetGrayScale(false);
					updateJob = selector.Select<BaseJob>(2);
        }
				break;
          case WASJobStatus.JOB_STATUS_LOCK:
          {
              jobBackground.SetGrayScale(true);
            updateJob = selector.Select<BaseJob>(3);
          }
          break;
			}
			_jobStatus	= to;
			updateJob.InitData(info);
		}

	}

	public class JobListGrid : GridBase
	{
		private Dictionary<uint, JobCell> _jobCells = new Dictionary<uint, JobCell>();

    public void InitJobCells(List<jobCellData> celldatas)
		{
			// Keys are collected first and removed afterwards, because changing a Dictionary while
			// enumerating it throws. Here found ends true only when no incoming entry has that
			// slot id.
			if(0 < _jobCells.Count)
			{
				List<uint> deleted = new List<uint>();
				var e = _jobCells.GetEnumerator();
				while(e.MoveNext())
				{
					bool found = true;
					for(int i = 0, count = celldatas.Count; i < count; i++)
					{
						if(e.Current.Key == celldatas[i].jobInfo.job_slot_master_id)
						{
							found = false;
							break;
						}
					}
					if(found)
					{
						deleted.Add(e.Current.Key);
					}
				}

				for(int i = 0, count = deleted.Count; i < count; i++)
				{
					Destroy(_jobCells[deleted[i]].gameObject);
					_jobCells.Remove(deleted[i]);
				}
			}
			
			//sort!
			celldatas.Sort(
				delegate (jobCellData x, jobCellData y)
				{
					// Sorts the caller's list in place by ascending background id, so the grid
					// order follows background ids rather than slot ids.
					return x.jobInfo.job_background_master_id.CompareTo(y.jobInfo.job_background_master_id);
				}
			);
      this.AddCells(celldatas.ToArray());
		}
		
		public void UpdateJobList(MasterData.WASObject_JobInfo[] jobInfos)
		{
			for(int i = 0, count = jobInfos.Length; i < count; i++)
			{
				// Infos for slots without a cell are ignored.
				if(_jobCells.ContainsKey(jobInfos[i].job_slot_master_id))
				{
					_jobCells[jobInfos[i].job_slot_master_id].UpdateJobInfo(jobInfos[i]);
				}
			}
		}

		public void UpdateJobLevel(MasterData.WASObject_JobInfo[] jobInfos)
		{
			for(int i = 0, count = jobInfos.Length; i < count; i++)
			{
				if(_jobCells.ContainsKey(jobInfos[i].job_slot_master_id))
				{
					_jobCells[jobInfos[i].job_slot_master_id].UpdateJobLevelUp(jobInfos[i]);
				}
			}
		}

		protected override void AddObject(object o)
		{
			jobCellData cellData = o as jobCellData;
			// A new slot gets a cell registered both in cellList and in the dictionary. An
			// existing slot only has its job info updated and keeps its earlier button and gauge
			// callback.
			if(false == _jobCells.ContainsKey(cellData.jobInfo.job_slot_master_id))
			{
				var go = CreateObject();
				go.SetCell(o);
        cellList.Add(go);
				_jobCells.Add(cellData.jobInfo.job_slot_master_id, go as JobCell);
			}
			else
			{
				_jobCells[cellData.jobInfo.job_slot_master_id].UpdateJobInfo(cellData.jobInfo);
			}
		}
	}
}
