/*
 * Builds the sound table and the ordered list of child spine animations that the base controller
 * plays one after another. Clips are keyed by the hash of their name. Each child holding a
 * SpineAnimationExtention is hidden, wired to EndAnimation and PlaySound, and queued in child
 * order.
 */
using UnityEngine;

/// <summary>
/// 이름으로 접근하여 사운드 클립을 사용하는 spine 에니메이션 컨트롤러
/// </summary>
public class SpineAnimationController : SpineAnimationControllerBase
{
	public AudioClip[] clips;

	/// <summary>
	/// spine 애니메이션에서 AnimationEvent 이벤트 또는 SpineAnimationEvent 라는 에니메이션 컴포넌트를 
	/// 사용하는 spine 에니메이션 데이터입니다
	/// </summary>
	protected override void _ArrangeAnimationData()
	{
		sounds.Clear();
		if( 0 < clips.Length )
		{            
			foreach( AudioClip each in clips )
			{
				// When two clips share a name hash, only the first is kept.
				if(!sounds.ContainsKey( each.name.GetHashCode() ))
					sounds.Add( each.name.GetHashCode(), each );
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
                // Children start hidden, and Play and EndAnimation show only the one being played.
                eachChild.SetActive(false);
                each_spine_animation_extention.Init(this);
                each_spine_animation_extention.endEvent = EndAnimation;
                each_spine_animation_extention.soundEvent = PlaySound;
                animations.Add(each_spine_animation_extention);
            }
		}

		if (0 < animations.Count)
		{
            // currentPlayingIndex starts at 0, so a fresh controller begins with the first
            // matching child.
            currentAnimation = animations[currentPlayingIndex];
		}
	}
}
