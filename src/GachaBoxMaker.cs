/*
 * Builds the 3D box model under a pivot and drives the box name, league and guarantee labels
 * around it. CreateGachaBox destroys any earlier model and looks up the master gacha box row by
 * box type name and index. It then loads that row's prefab from its asset bundle, instantiates it
 * under pivotBox and hides the name panel. The box type recorded there decides whether
 * ShowGuaranteeEnable may show the guarantee panel, so CreateGachaBox must run first.
 */
using UnityEngine;

public class GachaBoxMaker : MonoBehaviour 
{		
	public Transform pivotBox = null;

	public GameObject pivotBoxName = null;
	public UILabel labelLeagueName = null;
	public UILabel labelBoxName = null;

	public PrefabBoxGuarantee prefabBoxGuarantee = null;

	/// <summary>
	/// The instantiated model; LoadedBox exposes it so callers can play its animations.
	/// </summary>
	private GachaBox _loadedGachaBox = null;

    private DefsBox.BoxType _boxType;
    private uint _boxIdx;

	public GachaBox LoadedBox{ get { return _loadedGachaBox; } }

    //================================================================================
    // private
    //================================================================================
    private void _InitLoadedBox()
	{
		if(null != _loadedGachaBox)
		{
			// Destroys the old model at once rather than at frame end, so it never sits beside the
			// new one under the pivot.
			DestroyImmediate(_loadedGachaBox.gameObject);
		}
	}

    //================================================================================
    // public
    //================================================================================
    public void CreateGachaBox(DefsBox.BaseBoxObject boxObject)
    {
        CreateGachaBox(boxObject.BaseBoxType, boxObject.BoxIndex);
    }

    public void CreateGachaBox(DefsBox.BoxType boxType, uint boxIdx)
    {
        _InitLoadedBox();

        // Saved before the lookups, so ShowGuaranteeEnable sees the new type even when loading
        // fails below.
        _boxType = boxType;
        _boxIdx = boxIdx;

        // 각 박스에 해당하는 상자 모델링 로딩
        MasterData.MasterGachaBox masterGachaBox = MasterTable.Instance.GetMasterGachaBox(
            _boxType.ToString(), 
            _boxIdx);
        // A missing row or asset logs an error and returns before any model is instantiated or the
        // name panel is touched.
        if (null == masterGachaBox)
        {
            MafiaDebug.Debug.LogErrorFormat("GachaBoxMaker - Invalid Master Gacha Box : _boxType = {0}, _boxIdx = {1}", _boxType.ToString(), _boxIdx);
            return;
        }

        GameObject loadedGachaBoxObject = Singleton<ResourceManager>.Instance.LoadAsset<GameObject>(masterGachaBox.AssetBundle, masterGachaBox.Prefab, LoadedAssetType.Prefab);
        if (null == loadedGachaBoxObject)
        {
            MafiaDebug.Debug.LogErrorFormat("GachaBoxMaker - Invalid GachaBox Asset : _boxType = {0}, _boxIdx = {1}", _boxType.ToString(), _boxIdx);
            return;
        }

        _loadedGachaBox = PluginUtil.Instantiate(loadedGachaBoxObject.GetComponent<GachaBox>(), pivotBox);

        ShowBoxNameEnable(false);
    }

    /// <summary>
    /// Disabling only hides the panel and keeps the old label text. Enabling hides the league
    /// label, so SetLeagueInfo must be called afterwards to show a league.
    /// </summary>
    public void ShowBoxNameEnable(bool enable, string boxName = null)
	{
		pivotBoxName.SetActive(enable);

        if (enable)
        {
            labelBoxName.text = boxName;
            labelLeagueName.gameObject.SetActive(false);
        }
	}

	public void ShowGuaranteeEnable(bool enable, uint epicCount, uint rareCount)
	{
        // Only PvP boxes have guarantee info, so the panel is shown for them alone.
        bool show = enable && _boxType == DefsBox.BoxType.PvpBox;
        prefabBoxGuarantee.gameObject.SetActive(show);
        if (show)
        {
            prefabBoxGuarantee.Instance.UpdateGuaranteeInfo(epicCount, rareCount);
        }
	}

    /// <summary>
    /// Expects a league ID that has a master league row, since the result is read without a null
    /// check.
    /// </summary>
    public void SetLeagueInfo(uint leagueID)
    {
        labelLeagueName.gameObject.SetActive(true);
        var masterLeagueInfo = MasterTable.Instance.GetMasterLeagueInfo(leagueID);
        labelLeagueName.text = masterLeagueInfo.LocalLeagueName;
    }
}
