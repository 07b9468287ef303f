using MAFIA;
using UnityEngine;

[System.Serializable]
public class BattleWarningElement
{
	public float hpRatio = 0.0f;
	public BATTLE_OBJECT_TYPE targetType;
	public string localKey;
	public GameObject target;
	public float duration;
	public bool playOnce = false; //한 번만 재생해야 되는지 (ex. 패턴 보스 연출;화면 효과는 패턴이 사용한다.)
	[HideInInspector]
	public bool used = false;
}
