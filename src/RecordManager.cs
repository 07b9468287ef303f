using UnityEngine;


/// <summary>
/// 오래됨
/// </summary>
[System.Obsolete("RecordManager 제거 되었어요. 사용 못함", true)]
public class RecordManager : Singleton.Singleton<RecordManager>
{
}
