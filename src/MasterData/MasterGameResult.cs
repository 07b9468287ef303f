using System;
namespace MasterData
{
    /// <summary>
    /// 승급전 결과 배경 연출 파일 정보
    /// </summary>
	[Serializable]
    public class MasterGameResult
    {
        public uint ID; // ID

        public string VictoryUI; // 승리 이펙트 파일 경로
        public string DefeatUI; // 실패 이펙트 파일 경로

        public string PrefabAssetBundleName;

        public string VictoryTexture; // 승리 이펙트 파일 텍스쳐 경로
        public string DefeatTexture; // 실패 이펙트 파일 텍스쳐 경로

        public string TextureAssetBundleName;
    }
}
