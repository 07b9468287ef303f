/*
 * Fills a story dialogue balloon from one master dialogue record and plays its entry animation. It
 * shows the localized speaker name and line, and a background texture loaded from an asset bundle.
 * The GameObject is renamed to the record's Balloon value.
 */
using UnityEngine;

// DialogueBalloon 스토리 말풍선 UI
public class DialogueBalloon : MonoBehaviour
{
    [SerializeField]
    private UILabel _name;

    [SerializeField]
    private UILabel _text;
    
    [SerializeField]
    private UITexture _texture;
 
    [SerializeField]
    private Animation _ani;

    // 지정한 m_data 보이기
    public void SetBalloon(MasterData.MasterDialogueData data)
    {
        name = data.Balloon;

		// 로컬라이즈 텍스트표시
        _name.text = Localization.Get(data.NameID);   
        _text.text = Localization.Get(data.DescriptionID);
		// 배경 보이기
        _texture.mainTexture = Singleton.Singleton<ResourceManager>.Instance.LoadAsset<Texture>(data.BallonTextureName_AssetBundleName, data.BallonTextureName, LoadedAssetType.Texture);

        UIPanel panel = transform.GetComponent<UIPanel>();
        if (panel != null)
        {
            UIPanel parentPanel = transform.parent.GetComponent<UIPanel>();
            if (parentPanel != null)
            {
                // Setting the depth one above the parent panel's depth draws the balloon over the
                // panel it sits in. This only happens when both this object and its parent have a
                // UIPanel.
                panel.depth = parentPanel.depth + 1;
            }
        }

        if (null != _ani)
        {
            _ani.Play("story_dialogue_balloon");
        }

        if (null != _ani)
        {
            _ani.Play("story_dialogue_balloon");
        }
    }
}
