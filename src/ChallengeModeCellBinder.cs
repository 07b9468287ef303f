/*
 * Binds a challenge grid cell. It looks up the challenge by the bound index and, on the first
 * bind, creates the matching ChallengeModeCell prefab under cellPivot; later binds only refresh
 * that cell. It can then slide the pivot in by moving it off-screen along one axis and tweening it
 * back. Direction, ease and delay all come from the bound ChallengeBinderData.
 */
using System;
using Singleton;

public class ChallengeModeCellBinder : GridCellBase
{
	public UnityEngine.GameObject cellPivot;

	private ChallengeBinderData _curData;

	private ChallengeModeCell _chellengeCell;

	/// <summary>
	/// Reports 0 until a ChallengeBinderData has been bound.
	/// </summary>
	public uint ChallengeIndex
	{
		get
		{
			if (_curData != null)
			{
				return _curData.challengeIndex;
			}
			return 0u;
		}
	}

	protected override void UpdateCellData(object data)
	{
		_curData = (data as ChallengeBinderData);
		MasterData.WASObject_ChellengeInfo challengeInfo = Singleton<LocalUserData>.Instance.GetChallengeInfo(_curData.challengeIndex);
		// After the first successful bind, the same cell instance is reused and only receives new
		// challenge info. Unity's null comparison treats a destroyed cell as missing.
		if (null != _chellengeCell)
		{
			_chellengeCell.UpdateUI(challengeInfo);
		}
		else
		{
			ChallengeModeCell challengeModeCell = null;
			if (challengeInfo != null)
			{
				// Event and normal challenges keep their prefab bundle and name in different
				// master tables.
				if (challengeInfo.IsEvent)
				{
					MasterData.MasterChallengeEvent masterChallengeEvent = MasterTable.Instance.GetMasterChallengeEvent(challengeInfo.challenge_master_id);
					UnityEngine.GameObject prefab = Singleton<ResourceManager>.Instance.LoadAsset<UnityEngine.GameObject>(masterChallengeEvent.Prefab_AssetBundleName, masterChallengeEvent.StartPrefab, LoadedAssetType.GameObject);
					challengeModeCell = prefab.GetComponent<ChallengeModeCell>();
				}
				else
				{
					MasterData.MasterChallengeNormal masterChallengeNormal = MasterTable.Instance.GetMasterChallengeNormal(challengeInfo.challenge_master_id);
					UnityEngine.GameObject prefab = Singleton<ResourceManager>.Instance.LoadAsset<UnityEngine.GameObject>(masterChallengeNormal.Prefab_AssetBundleName, masterChallengeNormal.StartPrefab, LoadedAssetType.GameObject);
					challengeModeCell = prefab.GetComponent<ChallengeModeCell>();
				}
				if (null != challengeModeCell)
				{
					_chellengeCell = UnityEngine.Object.Instantiate<ChallengeModeCell>(challengeModeCell);
					// The cell is parented under the pivot and its local transform is reset, so it
					// sits at the pivot's origin and moves with the pivot's tween.
					_chellengeCell.transform.parent = cellPivot.transform;
					PluginUtil.InitLocalTransform(_chellengeCell.transform);
					_chellengeCell.UpdateUI(challengeInfo);
				}
			}
		}
		UnityEngine.Vector3 localPosition = cellPivot.transform.localPosition;
		if (_curData != null)
		{
			// Only one axis is pushed out. For example, FROM_RIGHT sets x to 850 and keeps the
			// current y. NONE matches no case and leaves the pivot where it is.
			switch (_curData.direction)
			{
			case ChallengeBinderData.fromDirection.FROM_TOP:
				localPosition.y = 700f;
				cellPivot.transform.localPosition = localPosition;
				break;
			case ChallengeBinderData.fromDirection.FROM_RIGHT:
				localPosition.x = 850f;
				cellPivot.transform.localPosition = localPosition;
				break;
			case ChallengeBinderData.fromDirection.FROM_BOTTOM:
				localPosition.y = -700f;
				cellPivot.transform.localPosition = localPosition;
				break;
			case ChallengeBinderData.fromDirection.FROM_LEFT:
				localPosition.x = -850f;
				cellPivot.transform.localPosition = localPosition;
				break;
			}
			if (_curData.direction != ChallengeBinderData.fromDirection.NONE)
			{
				System.Collections.Hashtable hashtable = new System.Collections.Hashtable();
				hashtable.Add("ease", _curData.tweenType);
				// useEstimatedTime makes LeanTween run on real time, so the slide still plays when
				// the time scale is changed.
				hashtable.Add("useEstimatedTime", true);
				if (0f < _curData.tweenDelay)
				{
					hashtable.Add("delay", _curData.tweenDelay);
				}
				// Any tween still running on the pivot is cancelled, so a quick rebind does not
				// leave two moves competing for its position.
				LeanTween.cancel(cellPivot.gameObject);
				// The pivot tweens to local position (1,1,1) over 0.2 seconds. A zero or negative
				// delay is left out, so the move starts at once.
				LeanTween.moveLocal(cellPivot.gameObject, UnityEngine.Vector3.one, 0.2f, hashtable);
			}
		}
	}
}
