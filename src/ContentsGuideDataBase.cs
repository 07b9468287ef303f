using UnityEngine;

/// <summary>
/// One content guide entry; the queue calls PrePlayAction, then PlayUnlockAction, and waits for the
/// callback before moving on.
/// </summary>
public abstract class ContentsGuideDataBase
{
	public MasterData.MasterContentsGuide tableData;
	protected GameObject target;
	public abstract void PlayUnlockAction(System.Action<PopupBase> callback);
	public abstract void UpdateTarget();


	protected ContentsGuideDataBase()
	{

	}

	public virtual uint ID
	{
		get
		{
			return tableData.ID;
		}
	}

	public virtual string TYPE
	{
		get
		{
			return tableData.GuideType;
		}
	}

	/// <summary>
	/// When true, the entry is removed from the local guide table once queued, so it plays only
	/// once.
	/// </summary>
	public virtual bool ShowOnce
	{
		get
		{
			return true;
		}
	}

	//페이지 진입     팝업에 들어가기 전에 호출됨      주로   현재 상태의  값을 읽을때  쓴다   
	public virtual void PrePlayAction()
	{
	}
}
