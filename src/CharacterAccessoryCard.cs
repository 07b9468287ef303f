/*
 * Shows one accessory as a card. If the user owns it, the card shows the user's level, progress
 * toward the next upgrade and whether it is equipped; otherwise it uses level-1 master data with
 * the level and gauge hidden. UpdateMyAccessoryCard sets which id the card tracks. After that, an
 * accessory broadcast for the same id redraws the card with the grayscale choice from the last
 * completed draw.
 */
using UnityEngine;
using DefsInterface;
using MasterData;

public class CharacterAccessoryCard : MonoBehaviour, ICardObject
{
    public UITexture textureIcon;
    public UILabel labelLevel;
    public UIProgressBar progressCount;
    public UILabel labelProgress;
    public TextureGradeArray grade;
    public GameObject objectEquip;

    [HideInInspector]
    public MasterAcc MasterAccessory;
    [HideInInspector]
    public bool IsMyCard;

    private uint _currentAccID = 0;
    /// <summary>
    /// Remembered so a broadcast-triggered redraw keeps the caller's grayscale choice.
    /// </summary>
    private bool _useGrayScale = false;

    void Awake()
    {
        // Paired with the removal in OnDestroy so the event does not keep calling a destroyed
        // card.
        RadioStation.OnAccessoryUpdate += _AccessoryUpate;
    }

    void OnDestroy()
    {
        RadioStation.OnAccessoryUpdate -= _AccessoryUpate;
        textureIcon.mainTexture = null;
    }

    void _AccessoryUpate(uint accID)
    {
        if (_currentAccID == accID)
        {
            _UpdateCard(_useGrayScale);
        }
    }

    public WAS_CharacterAcc GetCurrentAccessory()
    {
        return Singleton<LocalUserData>.Instance.GetCharacterAccessory(_currentAccID);
    }

    #region ICardObject
    public void UpdateMyAccessoryCard(uint accID, bool useGrayScale = true)
    {
        _currentAccID = accID;
        _UpdateCard(useGrayScale);
    }
    #endregion	// ICardObject

    void _UpdateCard(bool useGrayScale)
    {
        // A null lookup means the user does not own it, so IsMyCard becomes false and level-1
        // master data is used.
        WAS_CharacterAcc accInfo = GetCurrentAccessory();
        if (accInfo == null)
        {
            IsMyCard = false;
            MasterAccessory = MasterTable.Instance.GetMasterAccessory(_currentAccID, 1);
        }
        else
        {
            IsMyCard = true;
            MasterAccessory = accInfo.MasterData;
        }

        _UpdateUI(useGrayScale);
    }

    void _UpdateUI(bool useGrayScale)
    {
        objectEquip.SetActive(false);

        if (IsMyCard)
        {
            WAS_CharacterAcc myAccInfo = GetCurrentAccessory();

            labelLevel.gameObject.SetActive(true);
            labelLevel.text = myAccInfo.acc_level.ToString();

            EnableGauge(true);
            // Fill is count divided by max, so 3 of 10 gives 0.3.
            progressCount.value = (float)myAccInfo.acc_count / (float)myAccInfo.acc_max_count;
            if (myAccInfo.IsMaxLevel == true)
            {
                labelProgress.text = Localization.Get("MaxUpgrade");
            }
            else
            {
                labelProgress.text = Localization.Format("CODE_VALUE_PER_MAXVALUE", myAccInfo.acc_count, myAccInfo.acc_max_count);
            }

            objectEquip.SetActive(myAccInfo.IsEquipped);
        }
        else
        {
            labelLevel.gameObject.SetActive(false);
            EnableGauge(false);
        }

        // When reward info is missing, the method logs and returns before setting the icon, grade
        // and grayscale, and before storing _useGrayScale.
        MasterRewardTable rewardInfo = MasterTable.Instance.GetMasterRewardInfo((int)DefsReward.RewardType.ACCESSORY, MasterAccessory.ID);
        if ( null == rewardInfo )
        {
            MafiaDebug.Debug.LogErrorFormat("Accessory Card - Invalid reward Info : {0}", MasterAccessory.ID);
            return;
        }

        textureIcon.mainTexture = rewardInfo.GetRewardIcon();
        grade.SetGrade(rewardInfo.RewardGrade);

        // Unowned cards are greyed and owned ones are shown normally; when the flag is false, the
        // existing grayscale state is left as is.
        if (useGrayScale)
        {
            this.textureIcon.SetGrayScale(!IsMyCard);
            this.grade.Texture.SetGrayScale(!IsMyCard);
        }

        _useGrayScale = useGrayScale;
    }

    /// <summary>
    /// A card without a progress bar is tolerated.
    /// </summary>
    public void EnableGauge(bool enable)
    {
        if (progressCount == null)
        {
            return;
        }

        progressCount.gameObject.SetActive(enable);
    }
}
