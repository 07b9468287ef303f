/*
 * Shows a family friendly-battle request in chat and lets other members accept it. UpdateUI picks
 * the background and binds the confirm button for messages from other players. Accepting sends
 * WAS_FAMILY_BATTLE_ACCEPT. When the reply holds the updated chat entry, the code tells the chat
 * server, switches to the PvP battle-ready zone and asks for a match.
 */
using UnityEngine;
using MAFIA.Chat;
using MasterData;

public class RequestFriendlyBattleUI : MonoBehaviour
{
    public ObjectSelector	BGSelector;
    public UILabel			nickNameLabel;
    public UILabel			battleMessageLabel;
    public UIButton			confirmButton;

    private const int _myRequest = 0;
    private const int _otherRequest = 1;

    private RequestFriendlyBattle _request;

    public void UpdateUI(MessageData data)
    {
        if (!(data is RequestFriendlyBattle))
            return;

        _request = data as RequestFriendlyBattle;

        // Old handlers are cleared so a reused view never accepts an earlier request.
        confirmButton.onClick.Clear();


        // On the player's own request, confirm stays disabled and the nickname label is left as it
        // was.
        if (_request.IsMyMessage)
        {
            BGSelector.Select(_myRequest);

            confirmButton.isEnabled = false;
            
        }
        else
        {
            BGSelector.Select(_otherRequest);

            // For example, a player named Ace with 1200 fame is shown as "Ace(1200)".
            nickNameLabel.text = string.Format("{0}({1})", _request.userName, _request.fame.ToString());

            confirmButton.isEnabled = true;

            // The handler reads the _request field when clicked, so it uses the request set most
            // recently.
            confirmButton.onClick.Add(new EventDelegate(() =>
                {
                    _Confirm(_request.chatIndex);
                }));
        }

        battleMessageLabel.text = _request.message;
    }


    void _Confirm(ulong messageIndex)
    {
        WAS_FAMILY_BATTLE_ACCEPT accept = new WAS_FAMILY_BATTLE_ACCEPT();
        accept.reqData.family_chat_idx = messageIndex;

        // All the steps after acceptance run while the "family_chat" key is being read, before any
        // success callback. A reply without that key starts no battle.
        accept.resReadWasCustomDataFn += (jsonReader, _str) =>
        {
            switch (_str)
            {
                case "family_chat":
                    MasterData.WASObject_FamilyChat result = LitJson.JsonMapper.ToObject<MasterData.WASObject_FamilyChat>(jsonReader);
                    Singleton<ChatServerClient>.Instance.SendWASUpdateDone(result.family_chat_idx);

                    // The same chat index is used to identify the battle for the new info object
                    // and the match notice.
                    FamilyFriendlyBattleInfo info = new FamilyFriendlyBattleInfo(messageIndex, false);

                    Singleton<ChatServerClient>.Instance.SendSuccInsertFriendlyMatch(messageIndex);

                    // 배틀준비 씬으로 가서
                    Singleton<mfSceneManager>.Instance.ChangeGameZone(GAME_ZONE_TYPE.PVPBattleReady, null, new ReadyForBattlePopupData(DefsEnum.BATTLE_POPUP_STATE.PVP_FamilyFriendly));

                    Singleton<GameManager>.Instance.battleSceneManagerHolder.OpenBattle((MafiaPacket.BattleType.PVP_FamilyBattle), info);
                    Singleton<GameManager>.Instance.battleSceneManagerHolder.GameSceneNetCtrl.Req_WAS_Match();
                 break;
            }

            return WasDataResult.Success;
        };

        accept.Send();
    }

    public void ShowProfile()
    {
        if (_request != null)
            PopupManager.Open<UserProfilePopup>(_request.userIndex);
    }
}
