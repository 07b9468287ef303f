using UnityEngine;

public class TutorialButton : MonoBehaviour
{
    public string strEvent = "FINISHED";
    
    public UIButton button = null;

    EventDelegate del = null;


    /// <summary>
    /// 튜토리얼에 명시된 버튼과 연결된 오브젝트에서 UIButton과 호출함수(OnClick)를 등록시켜주는 메서드.(UIButton은 없을 경우 추가시켜줌)
    /// </summary>
    /// <param name="fsmEvent">대체 될 이벤트</param>
    /// <param name="haveButton">기존에 UIButton 자체가 포함되어 있는지</param>
    public void InitButton(string fsmEvent, out bool haveButton)
    {
        // A UIButton already on the object is reused; haveButton lets the caller know whether one
        // was added here.
        button = this.gameObject.GetComponent<UIButton>();
        haveButton = (button != null);
        strEvent = fsmEvent;
        // An empty event name leaves the button untouched and registers no OnClick, so clicks
        // never reach the tutorial.
        if (string.IsNullOrEmpty(strEvent)) return;
        if (button == null)
        {
            button = this.gameObject.AddComponent<UIButton>();
        }
        // Kept in a field so RestoreObject can remove exactly this delegate and leave the button's
        // other handlers in place.
        del = new EventDelegate(this, "OnClick");
        button.onClick.Add(del);
    }


    /// <summary>
    /// Restoring on destroy puts the layer back to NGUI even when the tutorial is torn down without
    /// an explicit restore.
    /// </summary>
    void OnDestroy()
    {
        RestoreObject();
    }


    /// <summary>
    /// 튜토리얼에서 버튼의 이벤트를 액션으로 처리하기 위해 변경되었던 
    /// 정보들을 복구시키는 메서드
    /// </summary>
    public void RestoreObject()
    {
        // Moves the object back to the NGUI layer so the normal camera event mask reaches it again
        // after the tutorial mask is lifted.
        if (this.gameObject != null)
            this.gameObject.layer = LayerMask.NameToLayer("NGUI");
        if (button != null)
        {
            button.onClick.Remove(del);
        }
    }


    /// <summary>
    /// 튜토리얼에서 할당 시킨 버튼에 등록된 버튼의 이벤트를 실행해주는 함수
    /// </summary>
    void OnClick()
    {
        MafiaDebug.Debug.Log(strEvent);
        if (!string.IsNullOrEmpty(strEvent))
            Singleton.Singleton<TutorialManager>.Instance.SendEvent(strEvent);
    }
}
