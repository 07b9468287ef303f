namespace MasterData
{
	/// <summary>
	/// [WAS 연동 안된 신규 마스터 파일 입니다.]
	/// [우선 T_Character 의 확장성 영향을 배제하기 위해 신규 마스터 파일로 관리];
	/// 캐릭터 초상화 정보
	/// </summary>
	[System.Serializable]
	public class MasterCharacterPortrait
	{
		public uint ID;
        public string AssetBundleName;
        public string TextureName;
	}
}
