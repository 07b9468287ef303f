/*
 * Holds an ordered queue of dialogue entries that is consumed front to back: Current peeks at the
 * head, Next drops it, and isFinished turns true once nothing remains. Auto-finish settings are
 * stored apart from the queue. GetClone copies only the queue, so a caller can consume the copy
 * without emptying the source.
 */
using System.Collections.Generic;

public class StoryDialogueNode
{
	protected Queue<MasterData.MasterDialogueData> _dataQue;

	protected float _duration;

	protected bool _isAutoFinish;

    public StoryDialogueNode(Queue<MasterData.MasterDialogueData> dataQue)
	{
		_dataQue = dataQue;
	}

	public float Duration
	{
		get
		{
			return _duration;
		}
	}

	public bool IsAutoFinish
	{
		get
		{
			return _isAutoFinish;
		}
	}

	public bool isFinished
	{
		get
		{
			return null == Current;
		}
	}

	public MasterData.MasterDialogueData Current
	{
		get
		{
			// A null queue and an empty queue both read as finished.
			return (_dataQue == null || _dataQue.Count == 0) ? null : _dataQue.Peek();
		}
	}

	public void Next()
	{
		if (_dataQue != null && _dataQue.Count != 0)
		{
			_dataQue.Dequeue();
		}
	}

	public void AddDialogueData(MasterData.MasterDialogueData data)
	{
		if (_dataQue == null)
		{
			_dataQue = new Queue<MasterData.MasterDialogueData>();
		}
		_dataQue.Enqueue(data);
	}

	public void SetAutoData(float duration)
	{
		_isAutoFinish = true;
		_duration = duration;
	}

	public StoryDialogueNode GetClone()
	{
		return new StoryDialogueNode(new Queue<MasterData.MasterDialogueData>(_dataQue));
	}
}
