using UnityEngine;
using HutongGames.PlayMaker;
using MafiaDebug;

public static class PlayMakerFSMEx
{
    //문자열을 해당 이름의 FSM 변수에 할당
    //exam) _fsm.SetStringValue("$nickname", "TEST-USER-ACCOUNT");
    public static void SetStringValue(this PlayMakerFSM _fsm, string name, string value) {
        // A null or empty name is ignored. Unlike the other setters, a name that does not exist is
        // not checked for null.
        if(string.IsNullOrEmpty(name) == true) return;

        _fsm.FsmVariables.GetFsmString(name).Value = value;
    }

    //Int형 변수를 해당 이름의 FSM 변수에 저장. FSM 변수 타입이 Int 타입이 아니면 저장 실패.
    //exam) _fsm.SetIntValue("$cost", 123);
    public static void SetIntValue(this PlayMakerFSM _fsm, string name, int value) {
        var f = _fsm.FsmVariables.GetFsmInt(name);
        if(f == null) return;
        f.Value = value;
    }

    //Bool형 변수를 해당 이름의 FSM 변수에 저장. FSM 변수 타입이 Bool 타입이 아니면 저장 실패.
    //exam) _fsm.SetBoolValue("$isGuide", false);
    public static void SetBoolValue(this PlayMakerFSM _fsm, string name, bool value) {
        var f = _fsm.FsmVariables.GetFsmBool(name);
        if(f == null) return;
        f.Value = value;
    }

    //GameObject 변수를 해당 이름의 FSM 변수에 저장. FSM 변수 타입이 FsmGameObject이 아니면 저장 실패.
    //exam) _fsm.SetGameObjectValue("$SelectedCardRef", _item.cachedGameObject);
    public static void SetGameObjectValue(this PlayMakerFSM _fsm, string name, GameObject value) {
        var f = _fsm.FsmVariables.GetFsmGameObject(name);
        if(f == null) return;
        f.Value = value;
    }
}
