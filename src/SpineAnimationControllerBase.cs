using System.Collections.Generic;
using UnityEngine;
using Singleton;

/// <summary>
/// 스파인 에니메이션을 자동으로 이어 붙이는 
/// 이펙트를 재생하기 위한 컨트롤러
/// 여기서 사용하는 spine 에니메이션은 sphine을 가진 자식 오브젝트에
/// AnimationEvent 컴포넌트가 붙어 있어야합니다.
/// /// </summary>
public class SpineAnimationControllerBase : MonoBehaviour
{
    protected int currentPlayingIndex = 0;
    protected SpineAnimationExtention currentAnimation;
    protected bool _Arranged = false;
    protected List<SpineAnimationExtention> animations = new List<SpineAnimationExtention>();
	protected Dictionary<int, AudioClip> sounds = new Dictionary<int, AudioClip>();

	/// <summary>
	/// 모든 spine 애니메이션을 재생하고난 후 호출됩니다
	/// </summary>
    public System.Action endEvent;

    public AudioSource audioSource;

    /// <summary>
    /// GetDialogue 메서드가 오브젝트 풀에서 생성하는 StoryDialogue 프리팹
    /// </summary>
    [HideInInspector]
    public GameObject storyDialoguePrefab;

    /// <summary>
    /// spine 애니메이션이 재생될때 사용되는 오디오 소스 입니다.
    /// </summary>
	public AudioSource AudioSource { get { return audioSource; } }

    void Awake()
    {
        if (null == audioSource)
        {
            audioSource = gameObject.GetComponent<AudioSource>();
        }
    }
    
    /// <summary>
    /// Clears the arranged flag so the localized subclass reloads its data on the next Init. Play
    /// does nothing until an animation is arranged.
    /// </summary>
    void OnEnable()
    {
        _Arranged = false;
        Play();
    }

    public void Init()
    {
        _ArrangeAnimationData();
    }
    
    public void Play()
    {
        if( null != currentAnimation )
        {
            currentAnimation.gameObject.SetActive(true);
            currentAnimation.Play();
            currentAnimation.PlaySpeed = playSpeed;
        }
    }

    protected float playSpeed = 1f;

    public void SetPlaySpeed(float speed)
    {
        playSpeed = speed;
        if (null != currentAnimation)
        {
            currentAnimation.PlaySpeed = speed;
        }
    }

    /// <summary>
    /// Pause and Skip assume an animation has been arranged.
    /// </summary>
    public void Pause()
    {
        currentAnimation.Pause();
    }

    public void Skip()
    {
        currentAnimation.Skip();
    }
    
	public StoryDialogue GetDialogue()
	{
        mfObjectPoolElement go = Singleton<mfObjectPoolManager>.Instance.Spawn(storyDialoguePrefab);
        if( null == go )
            return null;
		return go.GetComponent<StoryDialogue>();
	}
	
	/// <summary>
	/// spine 애니메이션에서 AnimationEvent 이벤트 또는 SpineAnimationEvent 라는 에니메이션 컴포넌트를 
	/// 사용하는 spine 에니메이션 데이터를 가공합니다
	/// </summary>
	protected virtual void _ArrangeAnimationData()
    {
	}

    /// <summary>
    /// 사운드 아이디를 이용하여 사운드를 출력합니다.
    /// </summary>
    public bool PlaySound(int id)
	{
		if( sounds.ContainsKey(id) && null != audioSource)
		{
			audioSource.PlayOneShot(sounds[id]);
			return true;
		}
		return false;
	}

    /// <summary>
    /// 하나의 에니메이션 완료
    /// </summary>
    protected void EndAnimation()
    {
        // Advances through the child animations in hierarchy order. endEvent fires only after the
        // last one, and the last animation stays active.
        SpineAnimationExtention nextAnim = GetNextAnimaion();
        
        if(null != nextAnim)
        {
            currentAnimation.gameObject.SetActive(false);
            currentAnimation = nextAnim;
            currentAnimation.gameObject.SetActive(true);
            currentAnimation.Play();
            currentAnimation.PlaySpeed = playSpeed;
        }
        else
        {
            if(null != endEvent)
                endEvent();
        }
    }
	
	protected SpineAnimationExtention GetNextAnimaion()
	{
		// The index is pre-incremented even when it fails, so after the last animation it keeps
		// growing on further calls.
		if( animations.Count > ++currentPlayingIndex && 0 <= currentPlayingIndex )
		{
			return animations[currentPlayingIndex];
		}
		return null;
	}

}
