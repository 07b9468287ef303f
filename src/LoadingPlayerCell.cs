/*
 * Grid cell that shows one player's portrait, names and loading percentage. UpdateCellData stores
 * the row data and resets the display to 0%. Update then polls NetworkRsvDataHolder every frame
 * for that player's progress and repaints the label only when the value rises. For AI players
 * below 100% the shown number is jittered around the old value, while the stored progress still
 * jumps to the polled one.
 */
using MasterData;
using UnityEngine;


//로비전 화면에 그리드와 사용되는 셀
//팀원용과 랭크용 두개가있음.
//점수와 셀이동은 이 셀의 패어런트 아이템에서 핸들링됨
public class LoadingPlayerCell : GridCellBase
{
    public UITexture portraitTexture;
    public UILabel familyNameLabel;
    public UILabel userNameLabel;
    public UILabel progressLabel;

    private LoadingPlayerCellData _curData;

    private int _loadingProgress;

    public LoadingPlayerCell() {}


    protected override void UpdateCellData(object data)
    {
        _curData = data as LoadingPlayerCellData;

        _UpdateUI();
    }

    private void _UpdateUI()
    {
        if(_curData != null)
        {
            userNameLabel.text = _curData.userName;
            // Resetting to 0 means a reused cell starts over, and the next poll above 0 repaints
            // the label.
            progressLabel.text = "0%";
            _loadingProgress = 0;
            
            if (string.IsNullOrEmpty(_curData.familyName))
            {
                familyNameLabel.text = string.Empty;
            }
            else
            {
                familyNameLabel.text = Localization.Format("CODE_FAMILY_NAME", _curData.familyName);
            }

            MasterCharacterPortrait _mPortrait = MasterTable.Instance.GetMasterCharacterPortrait(_curData.characterID);
            if (_mPortrait != null)
            {
                // The portrait keeps its previous texture when the character has no portrait
                // entry.
                this.portraitTexture.mainTexture = ResourceManager.Instance.LoadAsset<Texture>(_mPortrait.AssetBundleName, _mPortrait.TextureName, LoadedAssetType.RenderTexture);
            }
        }
    }

    public void Update()
    {
        if (_curData != null)
        {
            int newProgress = Singleton.Singleton<NetworkRsvDataHolder>.Instance.GetPlayerLoadingProgress(_curData.playerID);
            // Progress that falls or stays the same leaves the label untouched.
            if(_loadingProgress < newProgress)
            {
                if (_curData.isAI)
                {
                    if (100 > newProgress)
                    {
                        int diff = newProgress - _loadingProgress;
                        // Integer Random.Range excludes its upper bound: with old 20 and new 50,
                        // diff is 30, so the sum lies in -10..49 and is clamped into 0..49, which
                        // means the label can dip below the previous figure.
                        int animatied = Mathf.Clamp(_loadingProgress + Random.Range(-diff, diff), 0, newProgress);

                        progressLabel.text = string.Format("{0}%", animatied.ToString());
                    }
                    else
                    {
                        progressLabel.text = string.Format("{0}%", newProgress.ToString());
                    }

                    _loadingProgress = newProgress;
                }
                else
                {
                    progressLabel.text = string.Format("{0}%", newProgress.ToString());
                    _loadingProgress = newProgress;
                }
                
            }
        }
    }
}

public class LoadingPlayerCellData
{
    public int playerID;
    public uint characterID;

    public string familyName;
    public string userName;

    public bool isAI;

    public LoadingPlayerCellData(int pID, uint cID, string fName, string nick, bool ai = false)
    {
        this.playerID = pID;
        this.characterID = cID;
        this.familyName = fName;
        this.userName = nick;

        this.isAI = ai;
    }
}
