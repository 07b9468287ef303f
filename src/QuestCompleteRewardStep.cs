/*
 * One reward marker on the quest gauge: it holds its step and threshold ratio, shows a reached
 * mark once the gauge value meets the threshold, and for a reached step shows either a claim state
 * with a red dot or a received state, based on the manager's received records. OnGetReward sends
 * the claim request for this step and refreshes the state on success.
 */
using DefsQuest;
using Singleton;
using UnityEngine;

public class QuestCompleteRewardStep : MonoBehaviour
{
	public GameObject objectReached;

	public ObjectSelector rewardStateSelector; // 1 : 보상 받기, 2 : 보상 획득 완료

	public RewardInfo rewardInfo;

	public GameObject objectRedDot;

	float _stepValue;

	QuestType _questType;

	uint _groupID;

	uint _step;

	bool _valueReached = false;

	public void InitStep(QuestType questType, uint groupID, uint step, float stepValue, uint rewardType1, uint rewardType2, uint rewardAmount)
	{
		_questType = questType;
		_groupID = groupID;
		_step = step;
		_stepValue = stepValue;
		rewardInfo.SetReward(rewardType1, rewardType2, rewardAmount);
		rewardInfo.gameObject.SetActive(false);
		objectReached.SetActive(false);
		objectRedDot.SetActive(false);
	}

	/// <summary>
	/// Example: threshold 0.3 with a gauge of 0.4 counts as reached and refreshes the reward state.
	/// </summary>
	public void UpdateStepValue(float currentStep)
	{
		_valueReached = _stepValue <= currentStep;
		objectReached.SetActive(_valueReached);
		if (_valueReached)
		{
			_UpdateRewardState();
		}
	}

	/// <summary>
	/// The reward state is refreshed only when this animation crosses the threshold, meaning the
	/// start value was below it; steps passed earlier keep their state.
	/// </summary>
	public void UpdateRewardStepValue(float currentStep, float lastStep)
	{
		_valueReached = _stepValue <= currentStep;
		objectReached.SetActive(_valueReached);
		if (_valueReached && lastStep < _stepValue)
		{
			_UpdateRewardState();
		}
	}

	public void OnClickReward()
	{
		rewardInfo.gameObject.SetActive(!rewardInfo.gameObject.activeSelf);
	}

	public void OnGetReward()
	{
		var was = new WAS_GET_QUEST_PROGRESS_REWARD();
		was.reqData.type = (uint)_questType;
		was.reqData.group_id = _groupID;
		was.reqData.step = _step;

		was.resReadWasCustomDataFn += (LitJson.JsonReader _reader, string _str) =>
		{
			return WasDataResult.Success;
		};
		was.resWasDataSuccessFn += (WASPacketBase _packet) =>
		{
			PopupManager.InfoOK_Text(Localization.Get("Label_Quest_Reward_Done"));
			RadioStation.QuestRewardUpdated();
			RadioStation.MailUpdate();

			_UpdateRewardState();
			this.rewardInfo.gameObject.SetActive(false);
		};
		was.resWasDataErrorFn += (MasterData.WASObject_Error _error) =>
		{
		};
		was.resNetErrorFn += (WASPacketBase _packet) =>
		{
		};
		was.Send(true);
	}

	/// <summary>
	/// Reads the manager's received records, so after a claim it shows the received state only once
	/// those arrays hold this step.
	/// </summary>
	void _UpdateRewardState()
	{
		if (Singleton<MafiaQuestManager>.Instance.IsAlreadyReceivedQuestProgressStep(_questType, _groupID, _step))
		{
			this.rewardStateSelector.Select(2);
			this.objectRedDot.SetActive(false);
		}
		else
		{
			this.rewardInfo.gameObject.SetActive(true);
			this.rewardStateSelector.Select(1);
			this.objectRedDot.SetActive(true);
		}
	}
}
