using UnityEngine;

// UX 팀이 직접 배치한 UI에 이펙트를 넣어줄 때 사용하는 스크립트
public class UIEffect : MonoBehaviour
{
	public GameObject effectPrefab;		// 보일 이펙트 프리팹
	public UIPanel targetPanel;			// 이펙트가 뿌려질 곳 ( 광원,FG,BG 라인 찍어주기... )
	public int	addRenderQueue;			// 패널 렌더 큐에 더할 값

	void OnEnable()
	{
        // The effect draws at the panel's starting render queue plus the offset, for example 3000
        // + 5 = 3005.
        PluginUtil.AddEffect(effectPrefab, this.transform, targetPanel.startingRenderQueue + addRenderQueue);
    }
}
