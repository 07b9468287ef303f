/*
 * Job view base whose InitData and UpdateData both just store the job record for subclasses.
 */
using UnityEngine;

public abstract class BaseJob : MonoBehaviour {
	protected MasterData.WASObject_JobInfo _curData;
	public UIButton clickButton;

	public virtual void InitData(MasterData.WASObject_JobInfo info)
	{
		_curData = info;
	}

	public virtual void UpdateData(MasterData.WASObject_JobInfo info)
	{
		_curData = info;
	}
}
