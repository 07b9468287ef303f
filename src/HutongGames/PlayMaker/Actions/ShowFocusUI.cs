/*
 * Places focus markers at UI targets described by a list of entries, then fires Finished. Each
 * FocusUI entry names a popup, sub-object and target, plus an id, an up flag, an offset and a
 * rotation, and is passed to the tutorial actions' FocusSupply in list order.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[System.Serializable]
	public class FocusUI
	{
		[SerializeField]
		public FsmString id;
		[SerializeField]
		public bool isUp;

        public FsmString popupName;
		public FsmString targetSubObjectName;
		public FsmString targetObject;

		public string SupplyUIName;

		public Vector3 offset_position;
		public Vector3 rotation;
	}

    [ActionCategory("Tutorial Extension")]
    [Tooltip("특정위치에 포커싱UI를 생성위치하여 줍니다.")]

    public class ShowFocusUI : FsmStateAction
    {
        public FocusUI[] list;

        public FsmEvent Finished;

        public override void OnEnter()
        {
             
            // A null list skips placement, but Finished still fires.
            if (null != list)
            {
                for(int i = 0; i < list.Length; ++i)
                {
                    // Unset popup, sub-object or target fields are passed as null rather than
                    // read.
                    string popupname = null == list[i].popupName ? null : list[i].popupName.Value;
                    string targetsubobjname = null == list[i].targetSubObjectName ? null : list[i].targetSubObjectName.Value;
                    string targetobjectname = null == list[i].targetObject ? null : list[i].targetObject.Value;
                    // id must be set, or this call throws. A null or empty SupplyUIName falls back to the
                    // default "FocusSuppluUI" name.
                    TutorialActions.instance.FocusSupply(list[i].id.Value, list[i].isUp, popupname, targetsubobjname, targetobjectname, list[i].offset_position, list[i].rotation, string.IsNullOrEmpty(list[i].SupplyUIName) ? "FocusSuppluUI" : list[i].SupplyUIName);
                }
            }

            if (null != Finished)
            {
                Fsm.Event(Finished);
            }

		}
	}
}
