/*
 * Shows one bingo row of five cards and its reward. SetBingoData binds a row record, resets the
 * card positions and shows either the collected state with its reward amount or the playing state
 * with an optional multiplier badge. PlayShuffle binds a new row and lets each card animate to its
 * new id. The expectation methods match reward card ids against this row's cards that are not
 * done. They remove each matched id from the caller's list, so a list passed across several lines
 * marks each reward once.
 */
using UnityEngine;
using System.Collections.Generic;
using MAFIA.Bingo;

public class BingoLine : MonoBehaviour 
{
	public GameObject bingoPrefab;
	/// <summary>
	/// World position that every card gathers at during a shuffle.
	/// </summary>
	public Transform shufflePivot;
	public GameObject bingoPivot;
	public UILabel rewardAmount;
  public GameObject specialReward;
  public UILabel rewardFactor;
	public uint	rowIndex;
  public ObjectSelector selector;

	/// <summary>
	/// Must hold at least five elements; indices 0 to 4 map to card ids 1 to 5.
	/// </summary>
	public List<BingoElement> bingos = new List<BingoElement>();
	private LineStatus _status = LineStatus.Playing;
	private MasterData.WASObject_BingoRow _curData;

	public void SetStatus(LineStatus status)
  {
    _status = status;
		// The selector index is the LineStatus numeric value, so the selector's children must
		// follow the enum's order.
		selector.Select((int)status);
  }

	public void SetBingoData(MasterData.WASObject_BingoRow row)
	{
		_curData	= row;

		bingos[0].Init(_curData.bingo_card_master_id1);
		bingos[1].Init(_curData.bingo_card_master_id2);
		bingos[2].Init(_curData.bingo_card_master_id3);
		bingos[3].Init(_curData.bingo_card_master_id4);
		bingos[4].Init(_curData.bingo_card_master_id5);

    // Back to local zero, which clears any offset left by an interrupted shuffle.
    bingos[0].transform.localPosition = Vector3.zero;
    bingos[1].transform.localPosition = Vector3.zero;
    bingos[2].transform.localPosition = Vector3.zero;
    bingos[3].transform.localPosition = Vector3.zero;
    bingos[4].transform.localPosition = Vector3.zero;

    // A value of 1 marks the row as rewarded. All five cards turn gray, the amount is shown and
    // the multiplier badge is hidden.
    if(this._curData.bingo_get_reward == 1)
    {
      SetStatus(LineStatus.Collected);

      bingos[0].SetStatus(BingoElementStatus.Collected);
      bingos[1].SetStatus(BingoElementStatus.Collected);
      bingos[2].SetStatus(BingoElementStatus.Collected);
      bingos[3].SetStatus(BingoElementStatus.Collected);
      bingos[4].SetStatus(BingoElementStatus.Collected);

      if(null != rewardAmount)
      {
        rewardAmount.gameObject.SetActive(true);
        rewardAmount.text  = _curData.bingo_reward_amount.ToString();
      }

      if( null != specialReward )
      {
        specialReward.SetActive( false );
      }
    }
    else
    {
      SetStatus(LineStatus.Playing);
      // The done fields are cast straight to BingoElementStatus, so their stored numbers must
      // match the enum.
      bingos[0].SetStatus((BingoElementStatus)_curData.bingo_card_master_id1_done);
      bingos[1].SetStatus((BingoElementStatus)_curData.bingo_card_master_id2_done);
      bingos[2].SetStatus((BingoElementStatus)_curData.bingo_card_master_id3_done);
      bingos[3].SetStatus((BingoElementStatus)_curData.bingo_card_master_id4_done);
      bingos[4].SetStatus((BingoElementStatus)_curData.bingo_card_master_id5_done);

      if(null != rewardAmount)
      {
        rewardAmount.gameObject.SetActive(false);
      }

      if( null != specialReward )
      {
        // The badge shows only for ratios above 1. For example, 3 shows "x3", while 0 or 1 hides
        // it.
        if( _curData.bingo_reward_ratio > 1u )
        {
          specialReward.SetActive( true );

          if( null != rewardFactor )
          {
            rewardFactor.text = string.Format( "x{0}", _curData.bingo_reward_ratio.ToString() );
          }
        }
        else
        {
          specialReward.SetActive( false );
        }
      }
    }
	}

	public void PlayShuffle(MasterData.WASObject_BingoRow row)
	{
		// The row record changes at once, but each card's icon changes only after its own shuffle
		// delay. Each card also resets itself to Not_Found at that point.
		_curData	= row;
		SetStatus(LineStatus.Playing);

		bingos[0].PlayShuffleAnimation(shufflePivot.position, row.bingo_card_master_id1);
		bingos[1].PlayShuffleAnimation(shufflePivot.position, row.bingo_card_master_id2);
		bingos[2].PlayShuffleAnimation(shufflePivot.position, row.bingo_card_master_id3);
		bingos[3].PlayShuffleAnimation(shufflePivot.position, row.bingo_card_master_id4);
		bingos[4].PlayShuffleAnimation(shufflePivot.position, row.bingo_card_master_id5);

		if(null != rewardAmount)
    {
      rewardAmount.gameObject.SetActive(false);
    }

		if( null != specialReward )
		{
			if( _curData.bingo_reward_ratio > 1u )
			{
				specialReward.SetActive( true );
				
				if( null != rewardFactor )
				{
					rewardFactor.text = string.Format( "x{0}", _curData.bingo_reward_ratio.ToString() );
				}
			}
			else
			{
				specialReward.SetActive( false );
			}
		}
	}

	public void ClearExpectation()
	{
		bingos[0].CheckCollectable(BingoExpectation.None);
		bingos[1].CheckCollectable(BingoExpectation.None);
		bingos[2].CheckCollectable(BingoExpectation.None);
		bingos[3].CheckCollectable(BingoExpectation.None);
		bingos[4].CheckCollectable(BingoExpectation.None);
	}

	/// <summary>
	/// Fixed rewards are matched first. A card id present in both lists ends with the random mark,
	/// because that call runs second.
	/// </summary>
	public void ExpectBingoReward(ref List<uint> fixedRewards, ref List<uint> randRewards)
	{
		_ShowExpectingBingoReward(ref fixedRewards, BingoExpectation.FixedCollectable);
		_ShowExpectingBingoReward(ref randRewards, BingoExpectation.RandomCollectable);
	}

	private void _ShowExpectingBingoReward(ref List<uint> rewards, BingoExpectation expectation)
	{
		// An empty list leaves every card's mark untouched; ClearExpectation is what resets them.
		if(0 == rewards.Count)
		{
			return;
		}
		// A done value of 1 skips the card. Each match removes one occurrence, so an id listed
		// twice can mark two cards.
		if(1 != _curData.bingo_card_master_id1_done && rewards.Contains(_curData.bingo_card_master_id1))
		{
			rewards.Remove(_curData.bingo_card_master_id1);
			bingos[0].CheckCollectable(expectation);
		}
		if(1 != _curData.bingo_card_master_id2_done && rewards.Contains(_curData.bingo_card_master_id2))
		{
			rewards.Remove(_curData.bingo_card_master_id2);
			bingos[1].CheckCollectable(expectation);
		}
		if(1 != _curData.bingo_card_master_id3_done && rewards.Contains(_curData.bingo_card_master_id3))
		{
			rewards.Remove(_curData.bingo_card_master_id3);
			bingos[2].CheckCollectable(expectation);
		}
		if(1 != _curData.bingo_card_master_id4_done && rewards.Contains(_curData.bingo_card_master_id4))
		{
			rewards.Remove(_curData.bingo_card_master_id4);
			bingos[3].CheckCollectable(expectation);
		}
		if(1 != _curData.bingo_card_master_id5_done && rewards.Contains(_curData.bingo_card_master_id5))
		{
			rewards.Remove(_curData.bingo_card_master_id5);
			bingos[4].CheckCollectable(expectation);
		}
	}

	/// <summary>
	/// Uses the same matching as _ShowExpectingBingoReward but changes no UI. For example, with
	/// rewards {7,7,9}, cards 7,9,7,3,5 and none done, it removes 7, 9 and 7 and returns 3, leaving
	/// rewards empty.
	/// </summary>
	public int CountExpectingBingoReward(ref List<uint> rewards)
	{
		if(0 == rewards.Count)
		{
			return 0;
		}
		int ret = 0;
		if(1 != _curData.bingo_card_master_id1_done && rewards.Contains(_curData.bingo_card_master_id1))
		{
			rewards.Remove(_curData.bingo_card_master_id1);
			++ret;
		}
		if(1 != _curData.bingo_card_master_id2_done && rewards.Contains(_curData.bingo_card_master_id2))
		{
			rewards.Remove(_curData.bingo_card_master_id2);
			++ret;
		}
		if(1 != _curData.bingo_card_master_id3_done && rewards.Contains(_curData.bingo_card_master_id3))
		{
			rewards.Remove(_curData.bingo_card_master_id3);
			++ret;
		}
		if(1 != _curData.bingo_card_master_id4_done && rewards.Contains(_curData.bingo_card_master_id4))
		{
			rewards.Remove(_curData.bingo_card_master_id4);
			++ret;
		}
		if(1 != _curData.bingo_card_master_id5_done && rewards.Contains(_curData.bingo_card_master_id5))
		{
			rewards.Remove(_curData.bingo_card_master_id5);
			++ret;
		}
		return ret;
	}
}
