using UnityEngine;
using Singleton;

/// <summary>
/// 츄트리얼 돔에 대한 정보를 localization 에셋 번들에서 가져와 Spine 에니매이션을 진행하게 한다.
/// 테이블을 통하지 않고 강제로 읽음..
/// </summary>
[System.Serializable]
public class SpineAnimationAudioClipData
{
    public string localBundleName;
    public string clipAssetName;
}

public class SpineAnimationControllerLocalization : SpineAnimationControllerBase 
{
    /// <summary>
    /// 이름으로 localization 약식 에셋 번들에서 사운드 클립을 가져와 이팩트음등에 사용한다.
    /// </summary>
    public SpineAnimationAudioClipData[] clipData;

    /// <summary>
    /// spine 애니메이션에서 AnimationEvent 이벤트 또는 SpineAnimationEvent 라는 에니메이션 컴포넌트를 
    /// 사용하는 spine 에니메이션 데이터입니다
    /// </summary>
    protected override void _ArrangeAnimationData()
    {
        // Loads once per enable cycle, because bundle loading is repeated work.
        if (_Arranged) return;
        _Arranged = true;

        sounds.Clear();
        if (0 < clipData.Length)
        {
            foreach (SpineAnimationAudioClipData each in clipData)
            {
                var soundClip = Singleton<ResourceManager>.Instance.LoadAssetFromLocalizationAssetBundle<AudioClip>(each.localBundleName, each.clipAssetName, LoadedAssetType.General);
                // Missing clips are skipped. The key is the loaded clip's name, not clipAssetName.
                if (null != soundClip && !sounds.ContainsKey(soundClip.name.GetHashCode()))
                    sounds.Add(soundClip.name.GetHashCode(), soundClip);
            }
        }
        
        animations.Clear();
        GameObject eachChild = null;
        SpineAnimationExtention each_spine_animation_extention = null;
        for (int i = 0; i < transform.childCount; ++i)
        {
            eachChild = transform.GetChild(i).gameObject;
            each_spine_animation_extention = eachChild.GetComponent<SpineAnimationExtention>();
            if (null != each_spine_animation_extention)
            {
                eachChild.SetActive(false);
                each_spine_animation_extention.Init(this);
                each_spine_animation_extention.endEvent = EndAnimation;
                each_spine_animation_extention.soundEvent = PlaySound;
                animations.Add(each_spine_animation_extention);
            }
        }

        if (0 < animations.Count)
        {
            currentAnimation = animations[currentPlayingIndex];
        }
    }
}
