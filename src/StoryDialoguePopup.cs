/*
 * Plays a story dialogue node as a popup. Each line shows a speaker illustration in a left or
 * right slot and a speech balloon prefab. A node that does not finish on its own also gets a
 * sprite or texture background. OnOpenEnter checks the node, resets the character slots and starts
 * the current line. OnNextDialogue advances the node and closes the popup once it is finished; the
 * back button calls it, and auto-finishing nodes call it through a timed Invoke. Awake stores the
 * latest popup in a static instance, and the balloon object is kept between lines and reused when
 * the next line names the same prefab.
 */
using UnityEngine;
using MafiaDebug;
using MasterData;
using Singleton;

public class StoryDialoguePopup : PopupBase
{
	public static StoryDialoguePopup instance { get; private set; }

	protected override void Awake()
	{
		base.Awake();
		instance = this;
	}
	
	[System.Serializable]
	private class BasicDialogueUI
	{
		[SerializeField] UITexture _illust;
		[SerializeField] Animation _animation;
		[SerializeField] Transform _aniTrans;
		
		public void PlayAnimation( string name )
		{
			
			// A missing Animation component or an empty clip name leaves the character as it is.
			if( _animation == null || string.IsNullOrEmpty( name )  ) return;
			
			_animation.Play(name);
		}
		
		public void SetSprite( MasterDialogueData dialugueData )
		{
			if( _illust == null  || string.IsNullOrEmpty( dialugueData.illustID ) ) return;
			
			_illust.mainTexture = ResourceManager.Instance.LoadAsset<Texture>( dialugueData.illustID_AssetBundleName, dialugueData.illustID);
			
			_illust.ResetAspect();
		}
		
		public void SetSpritePos( Vector3 pos )
		{
			if( _illust == null ) return;
			_illust.transform.localPosition = pos;
		}
		
		
		public void Reset()
		{
			// Moves the animated root to x = -500, the starting offset the entry animations play
			// from.
			_aniTrans.localPosition = new Vector3( -500f, 0f, 0f);
		}
	}
	
	[SerializeField]		BasicDialogueUI[] 	_characterUI;
	[SerializeField]		Transform			_balloonParent;
	[SerializeField]		UIPanel				_popupPanel;
	[SerializeField]		UIPanel				_balloonPanel;
	[SerializeField]		UISprite			_spirteBackground;
	[SerializeField]		UITexture			_textureBackground;
	[SerializeField]		AudioSource			_audioSource;

	StoryDialogueNode _node;
	DialogueBalloon	_balloon;
	
	float 			_duration;

	bool			_isChangingDes;

	public override void OnOpenEnter(object data ,System.Action callback)
	{
		base.OnOpenEnter ( data , callback);

		_node = data as StoryDialogueNode;

		if( _node == null)
		{
			MafiaDebug.Debug.LogError("Dialogue정보가 없습니다");
			Close();
			return;
		}

		if(_node.IsAutoFinish)
		{
			_duration = _node.Duration;
		}

		_Reset();

		// A node that is already finished returns before Opened is set and before any line or
		// background is shown, although the character slots have been reset.
		if( _node == null || _node.isFinished)
		{
			return;
		}
		
		Opened = true;

		if(_node.IsAutoFinish)
		{
			_spirteBackground.gameObject.SetActive(false);
			_textureBackground.gameObject.SetActive(false);
		}
		else
		{
			// An empty name or the literal "NONE" falls back to the plain sprite background; any
			// other name is loaded as a texture from the current line's balloon asset bundle.
			if( string.IsNullOrEmpty( _node.Current.BackgroundTextureName)
				|| string.Equals( _node.Current.BackgroundTextureName, "NONE") )
			{
				_spirteBackground.gameObject.SetActive(true);
				_textureBackground.gameObject.SetActive(false);
			}
			else
			{
				_spirteBackground.gameObject.SetActive(false);
				_textureBackground.gameObject.SetActive(true);

				_textureBackground.mainTexture	= ResourceManager.Instance.LoadAsset<Texture>( _node.Current.BallonTextureName_AssetBundleName, _node.Current.BackgroundTextureName);

				_textureBackground.ResetAspect();
			}
		}

		_StartDialogue(_node.Current);	

		// TutorialStroyIsPlaying
		this.Invoke("EventMaskUpdate",1f);
	}

	/// <summary>
	/// Runs one second after opening through a string-named Invoke and sets the event mask on both
	/// backgrounds from whether a tutorial is playing.
	/// </summary>
	void EventMaskUpdate()
	{
		TutorialActions.instance.ChangeEventMask(_spirteBackground.gameObject,	Singleton<TutorialManager>.Instance.isPlaying);
		TutorialActions.instance.ChangeEventMask(_textureBackground.gameObject,	Singleton<TutorialManager>.Instance.isPlaying);
	}

	void _StartDialogue( MasterDialogueData data )
	{
		if(data == null) return;

		_Refreshillust( data );
		_RefreshBalloon( data );

		_WaitDuration();
	}

	void _WaitDuration()
	{
		// Only auto-finishing nodes with a positive duration advance by themselves; otherwise the
		// line waits for an OnNextDialogue call.
		if(_node.IsAutoFinish && _node.Duration > 0f)
			this.Invoke("OnNextDialogue", _node.Duration);
	}

	BasicDialogueUI _GetillustUI( MasterDialogueData data )
	{
		// isReverse false uses slot 0 and true uses slot 1, so _characterUI needs at least two
		// entries.
		return data.isReverse == false ? _characterUI[0] : _characterUI[1];
	}

	void _Refreshillust( MasterDialogueData data  )
	{
		if( data == null ) return;
		
		BasicDialogueUI ui = _GetillustUI( data );


		// An EnterType of "NONE" leaves that slot's previous illustration, position and animation
		// untouched.
		if(data.EnterType.Equals("NONE")) return;
		ui.SetSprite( data );
		
		// Reversed lines mirror the position, e.g. a speakerPos of (300, 0, 0) becomes (-300, 0,
		// 0).
		ui.SetSpritePos( data.isReverse ? data.speakerPos * -1f: data.speakerPos);

		ui.PlayAnimation( data.EnterType );
	}
	
	
	
	void _RefreshBalloon( MasterDialogueData data )
	{
		_balloon = CreateDialogueBalloon(data);
		_balloon.SetBalloon( data);

		_balloonPanel.depth += _popupPanel.depth + 1;
	}
	
	DialogueBalloon CreateDialogueBalloon(MasterDialogueData data)
	{
		// 이전 대화와 동일한 말풍선
		if( null != _balloon)
		{
			// The current balloon is reused when its GameObject name equals the requested prefab
			// name; otherwise it is destroyed before the new prefab is loaded and parented under
			// _balloonParent.
			if( data.Balloon.Equals(_balloon.name))
				return _balloon;

			Destroy( _balloon.gameObject );
		}

		GameObject balloonAsset = ResourceManager.Instance.LoadAsset<GameObject>( data.Balloon_AssetBundleName,  data.Balloon);

		if( null == balloonAsset)
			return null;

		GameObject balloonObject = null ;	

		balloonObject = GameObject.Instantiate( balloonAsset ) as GameObject;
				
		balloonObject.transform.parent = _balloonParent;		
		
		balloonObject.transform.localScale = Vector3.one;

		balloonObject.transform.localPosition = Vector3.zero;

		if( null == balloonObject)
			return null;
		
		DialogueBalloon result = balloonObject.GetComponent<DialogueBalloon>();

		if( null == result)
			return null;

		return result;		
	}
	
	public void OnNextDialogue()
	{
		// _isChangingDes blocks re-entry while one advance is running and is cleared on every exit
		// path.
		if( _isChangingDes ) return;
		_isChangingDes = true;

		if( _node.Current == null )
		{
			_isChangingDes = false;
			return;
		}

		// The slot is taken from the line being left, before Next(), so the talk-end animation
		// plays on the previous speaker's slot.
		BasicDialogueUI ui = _GetillustUI( _node.Current );

		// 다음 정보로
		_node.Next();

		// 오디오 멈춤.
		_audioSource.Stop();

		if(_node.isFinished)
		{
			_isChangingDes = false;
			// Reached once Next() has moved past the last line; the audio has already been
			// stopped.
			Close();
			return;
		}

		if( !_node.Current.EnterType.Equals("NONE") )
			ui.PlayAnimation( "story_dialogue_talk_end");

		_StartDialogue( _node.Current );

		_isChangingDes = false;
	}

	#region Visual
	
	
	private void _Reset()
	{
		for ( int index = 0; index < _characterUI.Length; ++index )
		{
			_characterUI[index].Reset();
		}
	}
	
	#endregion
	
	public override void OnEventCustomBackBtn()
	{
		base.OnEventCustomBackBtn();
		
		// The back button advances the dialogue by one line instead of leaving it.
		OnNextDialogue();
	}
}
