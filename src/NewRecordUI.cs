/*
 * Plays each record element whose IsNewRecord accepts the battle result, one after another, and
 * after each one waits for OnClickNext from the touch object.
 */
using UnityEngine;
using System.Collections;
using MafiaPacket;
using MafiaDebug;

public class NewRecordUI : MonoBehaviour 
{
	public NewRecordUI_ElementBase[] recordElements;
	public GameObject objectTouch;
	private bool _waitPlayRecord;

	public IEnumerator PlayNewRecord( MasterData.BattleResult battleResult )
	{
		objectTouch.SetActive( false );
		yield return null;

		for( int i = 0; i < recordElements.Length; i++ )
		{
			if( recordElements[i].IsNewRecord( battleResult ) )
			{
				gameObject.SetActive( true );
				yield return StartCoroutine( recordElements[i].PlayNewRecord( battleResult ) );
				_waitPlayRecord = true;
				objectTouch.SetActive( true );

				// OnClickNext clears this flag; until then the sequence stays on the current
				// record.
				while( _waitPlayRecord )
					yield return null;
			}
		}

		yield return null;
	}

	public void OnClickNext()
	{
		_waitPlayRecord = false;
		objectTouch.SetActive( false );
	}
}
