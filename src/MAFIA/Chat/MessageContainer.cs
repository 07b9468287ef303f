using UnityEngine;

namespace MAFIA.Chat
{
    // 채팅 UI : 채팅 메시지를 유니티 UI에 표시할 때 사용되는 데이터 클래스
    public class MessageContainer
    {
        // 채팅 데이터
        private MessageData _data;

        // 데이터가 갱신될 때 호출되는 콜백
        public System.Action<MessageData> updateCallback;

        #region Properties
        public MessageData Data
        {
            get { return this._data; }

            set
            {
                // Every assignment notifies the listener, even when the new value equals the old
                // one.
                this._data = value;

                // 갱신 콜백 호출
                if (this.updateCallback != null)
                    this.updateCallback(this._data);
            }
        }
        #endregion

        // 생성자
        public MessageContainer(MessageData message)
        {
            // Writes the field rather than Data, so construction never fires updateCallback.
            this._data = message;
        }

        // 데이터를 다시 처리함
        public void ForceUpdate()
        {
            if (this.updateCallback != null)
                this.updateCallback(this._data);
        }
    }
}
