using UnityEngine;

/// <summary>
/// 재화등 알림 인디케이터 관리는 하지만, 세부 체크는 다른 스크립트에서 함.
/// </summary>
public class BaseIndicator : MonoBehaviour
{
	/// <summary>
	/// Both markers are assigned in the Inspector; only other scripts toggle them.
	/// </summary>
	[Tooltip( "Bonus 등의 새로운 기능이 나왔을 때 보여줄 노란색 indicator.(* 붙는 표시.)" )]
	public GameObject newIndicator;
	[Tooltip( "유저의 조작이 필요할 때 보여줄 빨간점 indicator (Sound Y/N 등)" )]
	public GameObject redDotIndicator;

}
