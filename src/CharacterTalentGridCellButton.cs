/*
 * Shows one talent's icon, name, value and point bars, and counts clicks on it for the talent
 * grid. InitTalent loads the saved count for the page, draws the bars and registers the button
 * with the grid. Clicks go to the grid, which calls AddPoint and then UpdatePoint to show the
 * pending count.
 */
using UnityEngine;
using Singleton;

public class CharacterTalentGridCellButton : MonoBehaviour
{
    public UIButton buttonTalent;
    public UISprite spriteIcon;
    public UISprite spritePointBase;
    public UISprite spritePointModify;
    public UISprite spritePointFixed;
    public UILabel labelTalentDesc;
    public UILabel labelTalentValue;

    private uint _currentPage;
    private MasterData.WASObject_Talent _currentTalent;
    private MasterData.MasterTalent _masterTalent;
    private uint _count;

    public uint TalentID
    {
        // Zero when no talent is loaded, which the grid treats as an empty button.
        get { return (_masterTalent != null) ? _masterTalent.ID : 0; }
    }

    public uint TalentPoint
    {
        get { return _count; }
    }

    private CharacterTalentGrid _talentGrid;

    private UIButton _frameButton;

    void Awake()
    {
        this._frameButton = base.GetComponent<UIButton>();
    }

    public void DisableTalent()
    {
        // Clears the talent so a reused button reports ID 0 until InitTalent runs again.
        gameObject.SetActive(false);
        _count = 0;
        _masterTalent = null;
    }

    public void InitTalent(MasterData.MasterTalent talent, uint page, CharacterTalentGrid talentGrid)
    {
        gameObject.SetActive(true);

        _currentPage = page;
        _masterTalent = talent;

        _talentGrid = talentGrid;

        _currentTalent = Singleton<LocalUserData>.Instance.GetTalentInfo(_currentPage, _masterTalent.ID);
        // A talent with no saved record on this page starts at zero points.
        if (_currentTalent == null)
            _count = 0;
        else
            _count = _currentTalent.talent_point;

        // The base bar shows MaxPoint out of ten slots, so MaxPoint 5 fills half; the fixed bar
        // shows saved points out of MaxPoint.
        spritePointBase.fillAmount = (float)_masterTalent.MaxPoint / 10;
        spritePointFixed.fillAmount = (float)_count / _masterTalent.MaxPoint;
        spritePointModify.fillAmount = 0;
        labelTalentDesc.text = Localization.Get(_masterTalent.Name);
        // ValueDesc is a format string filled with the talent's value times its points; for
        // example, Value 2 with 3 points inserts 6.
        labelTalentValue.text = string.Format(_masterTalent.ValueDesc, _masterTalent.Value * _count);
        spriteIcon.spriteName = _masterTalent.IconName_RSprite;

        talentGrid.RegistTalentButton(this);
    }

    public void UpdatePoint(uint count)
    {
        _count = count;
        spritePointModify.fillAmount = (float)_count / _masterTalent.MaxPoint;
        labelTalentDesc.text = Localization.Get(_masterTalent.Name);
        labelTalentValue.text = string.Format(_masterTalent.ValueDesc, _masterTalent.Value * _count);
    }

    public void OnClickButton()
    {
        _talentGrid.OnTalentButtonClick(this);
    }

    public void EnableTalentRow(bool enable)
    {
        buttonTalent.isEnabled = enable;
        spriteIcon.spriteName = enable ? _masterTalent.IconName_RSprite : _masterTalent.DisableIconName_RSprite;
    }

    public uint AddPoint()
    {
        // The count is capped at MaxPoint, and it is returned in either case so the grid can store
        // it.
        if (_count >= _masterTalent.MaxPoint)
            return _count;

        return ++_count;
    }
}
