/*
 * Shows the help content for one challenge under helpUIPivot. The open data is a challenge id. The
 * challenge's master record comes from the event table or the normal table, depending on IsEvent,
 * and names the help prefab to load from an asset bundle. The created help object is kept while
 * the same master id is opened again, and replaced when the master id changes.
 */
using UnityEngine;

public class ChallengeModeHelpPopup : PopupBase
{
    public GameObject helpUIPivot;
    
    private GameObject  _helpObject;
    private uint        _challengeMasterID;

    #region BaseMethods

    public override void OnOpenEnter(object data, System.Action callback)
    {

        // The data must be a boxed uint; any other type throws on this cast.
        _UpdateUI((uint)data);
        
        base.OnOpenEnter(data, callback);
    }

    #endregion

    #region Methods
    private void _UpdateUI(uint challengeId)
    {
        GameObject helpPrefab = null;
        MasterData.WASObject_ChellengeInfo challengeInfo = Singleton<LocalUserData>.Instance.GetChallengeInfo(challengeId);
        // An unknown challenge id leaves the current help object and the stored master id
        // unchanged.
        if (null != challengeInfo)
        {
            if (true == challengeInfo.IsEvent)
            {
                MasterData.MasterChallengeEvent challengeMaster = MasterTable.Instance.GetMasterChallengeEvent(challengeInfo.challenge_master_id);
                helpPrefab = Singleton<ResourceManager>.Instance.LoadAsset<GameObject>(challengeMaster.Prefab_AssetBundleName, challengeMaster.HelpPrefab, LoadedAssetType.AccessFileSystem);
            }
            else
            {
                MasterData.MasterChallengeNormal challengeMaster = MasterTable.Instance.GetMasterChallengeNormal(challengeInfo.challenge_master_id);
                helpPrefab = Singleton<ResourceManager>.Instance.LoadAsset<GameObject>(challengeMaster.Prefab_AssetBundleName, challengeMaster.HelpPrefab, LoadedAssetType.AccessFileSystem);
            }

            //Destroy
            if( null != _helpObject
                && _challengeMasterID != challengeInfo.challenge_master_id)
            {
                Destroy(_helpObject);
                _helpObject = null;
            }

            //Create
            if ( null == _helpObject
                && null != helpPrefab)
            {
                _helpObject = Instantiate(helpPrefab);
                _helpObject.transform.parent = helpUIPivot.transform;
                _helpObject.transform.InitLocalTransform();
            }

            // The master id is recorded even when no object was created.
            _challengeMasterID = challengeInfo.challenge_master_id;
        }
    }
    #endregion
}
