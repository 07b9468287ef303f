/*
 * Confirmation popup showing the shuffle cash cost; ShuffleBoard runs the caller's OnShuffle
 * callback if one is set, then closes.
 */
using System;

public class BingoShufflePopup : PopupBase
{
	public UILabel cost;

	private BingoShufflePopupData _curData;

	public override void OnOpenEnter(object data, System.Action callback)
	{
		// data must be a BingoShufflePopupData, since its cost is read straight away.
		_curData = (data as BingoShufflePopupData);
		cost.text = _curData.cashCost.ToString();
		base.OnOpenEnter(data, callback);
	}

	public void ShuffleBoard()
	{
		if (_curData.OnShuffle != null)
		{
			_curData.OnShuffle();
		}
		Close();
	}
}
public class BingoShufflePopupData
{
	public int cashCost;

	public Action OnShuffle;
}
