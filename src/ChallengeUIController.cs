/*
 * Drives the challenge screen around a main PlayMaker FSM. Init creates the 3D stand that renders
 * into renderTarget, then initialises every registered panel and calls UpdateUI. SendEvent and
 * OnNextStep fire an event on the main FSM, copy the resulting active state into each panel, and
 * forward the same event to the stand's FSM. A once-a-second timer watches the challenge end time,
 * refreshes the challenge list once it has passed, and calls CompleteChallenge when the refreshed
 * status is Reward.
 */
using UnityEngine;
using System.Collections.Generic;
using MasterData;

public class ChallengeUIController : MonoBehaviour
{
    public PlayMakerFSM mainFSM;
    public ReadyForChallenge readyForChallengePrefab;
    public UITexture renderTarget;
    public GrayScaleButton nextStepButton;
    public UILabel descLabel;
    public UILabel winCountLabel;

    public ObjectSelector statusBarSelector;

    public List<ChallengeModeUIElement> elements = new List<ChallengeModeUIElement>();

    private ReadyForChallenge _readyForChallenge;

    private string _challengeCompleteEvent = "ChallengeComplete";

    private uint _challengeIndex;

    /// <summary>
    /// Like the panels' CurrentInfo, this reads LocalUserData again on every access.
    /// </summary>
    public MasterData.WASObject_ChellengeInfo CurrentInfo
    {
        get { return LocalUserData.Instance.GetChallengeInfo(_challengeIndex); }
    }

    public void OnDestroy()
    {
        // Restores and destroys the stand when the screen is destroyed, so the instantiated object
        // does not outlive the screen.
        _ClearRenderObject();
    }

    public void Init(uint index)
    {
        _challengeIndex = index;

        PopupManager.UpdateData<MoneyBarPopup>(new MoneyBarPopupData(MoneyBarType.Back));
        // A stand left over from an earlier Init is restored and destroyed before the new one is
        // created.
        _ClearRenderObject();

        _readyForChallenge = Instantiate(readyForChallengePrefab);
        _readyForChallenge.SetTargetTexture(renderTarget);
        _readyForChallenge.SetChallengeIndex(index);

        for (int i = 0, count = elements.Count; i < count; ++i)
        {
            // A panel whose controller is already assigned keeps it. Each panel is then
            // initialised with the challenge index in list order.
            if (null == elements[i].controller)
            {
                elements[i].controller = this;
            }

            elements[i].Init(_challengeIndex);
        }

        UpdateUI();
    }

    public void UpdateUI()
    {
        var info = CurrentInfo;
        if (info != null)
        {
            if (null != _readyForChallenge)
            {
                _readyForChallenge.UpdateMyStand(info.challenge_character, info.challenge_car);
                _readyForChallenge.PlayIdle();
            }

            // N0 formatting adds group separators, for example 1234 wins become "1,234" under an
            // English culture.
            winCountLabel.text = info.win.ToString("N0");

            // A challenge whose gun selection is already done jumps straight to the ready step.
            // Otherwise it starts at the character step.
            if (info.IsAlreadyGunSelection)
            {
                SendEvent("ToReadyForChallengeStep");
            }
            else
            {
                SendEvent("ToCharacterStep");
            }
        }

        // Cancelling first keeps repeated UpdateUI calls from stacking several timers. The timer
        // starts even when no challenge info is found.
        CancelInvoke("UpdateTimer");
        InvokeRepeating("UpdateTimer", 0.0f, 1.0f);
    }

    public void OnNextStep()
    {
        if (null != mainFSM)
        {
            mainFSM.SendEvent("NextStep");

            for (int i = 0, count = elements.Count; i < count; ++i)
            {
                // Panels are synced after the main FSM has handled the event, so they receive the
                // new active state, not the old one.
                elements[i].SetState(mainFSM.ActiveStateName);
            }

            if (null != _readyForChallenge && null != _readyForChallenge.FSM)
            {
                _readyForChallenge.FSM.SendEvent("NextStep");
            }
        }
    }

    public void SendEvent(string eventName)
    {
        if (null != mainFSM)
        {
            mainFSM.SendEvent(eventName);

            for (int i = 0, count = elements.Count; i < count; ++i)
            {
                elements[i].SetState(mainFSM.ActiveStateName);
            }

            if (null != _readyForChallenge && null != _readyForChallenge.FSM)
            {
                // The stand receives the same event name after the panels, and only when both the
                // stand and its FSM exist.
                _readyForChallenge.FSM.SendEvent(eventName);
            }
        }
    }

    private void _ClearRenderObject()
    {
        if (null != _readyForChallenge)
        {
            // Restore runs before Destroy, and the field is cleared so later null checks skip the
            // destroyed stand.
            _readyForChallenge.Restore();

            Destroy(_readyForChallenge.gameObject);
            _readyForChallenge = null;
        }
    }

    public void SearchingOpponent()
    {
        if (null != _readyForChallenge)
        {
            var info = CurrentInfo;
            if (info != null)
            {
                // Only the gun in gun_id1 is shown on the stand. Without gun info for it, neither
                // the gun update nor the searching animation plays.
                WAS_ChallengeGunInfo challengeGunInfo = LocalUserData.Instance.GetChallengeGunInfo(_challengeIndex, info.gun_id1);

                if (null != _readyForChallenge && challengeGunInfo != null)
                {
                    if (challengeGunInfo != null)
                    {
                        _readyForChallenge.UpdateMyGun(info.challenge_character, challengeGunInfo);
                    }
                    _readyForChallenge.PlaySearching();
                }
            }
        }
    }

    public void UpdateStatusBar(StatusBarType type)
    {
        statusBarSelector.Select((int)type);
    }

    public void SetNextStepCallback(EventDelegate nextStep, EventDelegate disable)
    {
        // Clearing before adding leaves exactly one handler for a click and one for a click on the
        // disabled button.
        nextStepButton.onClick.Clear();
        nextStepButton.onClick.Add(nextStep);

        nextStepButton.onDisableClick.Clear();
        nextStepButton.onDisableClick.Add(disable);
    }

    public void SetDescString(string desc)
    {
        descLabel.text = desc;
    }

    public void CompleteChallenge()
    {
        for (int i = 0, count = elements.Count; i < count; ++i)
        {
            // Panels get OnComplete before the status bar switches to Reward and before the
            // completion event moves the FSMs.
            elements[i].OnComplete();
        }

        UpdateStatusBar(StatusBarType.Reward);
        SendEvent(_challengeCompleteEvent);
    }

    public void OpenChallengeModeDescPopup()
    {
        var info = CurrentInfo;
        if (info != null)
        {
            PopupManager.Open<ChallengeModeHelpPopup>(info.challenge_idx);
        }
    }

    private void UpdateTimer()
    {
        var info = CurrentInfo;
        if (info != null)
        {
            // For example, an end time of 12:00:00 and a server time of 12:00:01 give -1 second,
            // which triggers the refresh.
            var timeDiff = info.end_datetime - Util.GetServerTime();
            if (0 > timeDiff.TotalSeconds)
            {
                // The timer stops before the request is sent, so only one list request goes out.
                // It is not restarted if the refreshed status is not Reward.
                CancelInvoke("UpdateTimer");
                WAS_GET_CHALLENGE_LIST challengeList = new WAS_GET_CHALLENGE_LIST();
                challengeList.resWasDataSuccessFn += (WASPacketBase _packet) =>
                {
                    if (CurrentInfo.Status == ChallengeStatus.Reward)
                    {
                        CompleteChallenge();
                    }
                };
                challengeList.Send();
            }
        }
    }

    public void OnGunPool()
    {
        // Opens the gun selection popup in challenge gun pool mode.
        PopupManager.Open<GunSelectPopup>(new GunSelectPopupData(GUN_SELECT_POPUP_TYPE.CHALLENGE_GUN_POOL));
    }
}
