using UnityEngine;
using MafiaDebug;

namespace MafiaEvent
{
	/// <summary>
	/// Swaps in event-specific assets each time the object is enabled; subclasses decide what
	/// loading a bundle and prefab name means.
	/// </summary>
	public class MafiaEventLoaderBase : MonoBehaviour
	{
		public string		eventKey;				// master_event_prefab의 primary 키로 사용할 문자열입니다. 현재는 이벤트 아이디로 사용했음

		public MafiaEvenLoaderInfo	defaultPrefab;	// 이벤트가 열리지 않았을때 사용할 디폴트 이벤트 에셋입니다.

		//---------------------------------------------------

		protected virtual void OnEnable()
		{
			// A missing entry for eventKey, or an event not currently held, falls back to
			// OnDefault.
			MasterData.MasterEventPrefab	event_prefab = MafiaEventManager.Instance.GetMasterEventPrefav(eventKey);

			if(	event_prefab != null && 						// master_event_prefab에 등록 안되어 있으면 기본 프리팹으로 로드
				MafiaEventManager.Instance.IsBeingHeldEvent(event_prefab.ID) )
			{
				OnLoad(	event_prefab.AssetBundle,
						event_prefab.Prefab );
			}
			else
			{
				OnDefault();
			}
		}

		protected virtual void OnDefault()
		{
			// Both names must be set, otherwise nothing loads and the current content stays.
			if( !string.IsNullOrEmpty(defaultPrefab.assetBundleName) &&	// asset name과 prefab name을 설정하지 않았다면 기본 프리팹
				!string.IsNullOrEmpty(defaultPrefab.prefabName) )
			{
				OnLoad(	defaultPrefab.assetBundleName,
						defaultPrefab.prefabName );
			}
		}

		protected virtual void OnLoad(string assetBundle, string prefab){}
	}
}
