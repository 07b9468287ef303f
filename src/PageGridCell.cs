/*
 * Shows one page dot whose sprite depends on whether its page is locked and whether it is the
 * current page. It chooses among four sprite names set in the editor.
 */
using UnityEngine;

[RequireComponent (typeof(UISprite))]
public class PageGridCell : GridCellBase {

    [HideInInspector]
    public string spriteUnlock;
    [HideInInspector]
    public string spriteLock;
    [HideInInspector]
    public string spriteUnlockCurrent;
    [HideInInspector]
    public string spriteLockCurrent;

    protected UISprite _sprite;
    PageGridCellData _cellData;

    protected override void Awake()
    {
        base.Awake();
        _sprite = gameObject.GetComponent<UISprite>();
    }

    /// <summary>
    /// Sets the non-current sprite and stores _cellData, which UpdateIndicator reads, so cell data
    /// must be set before any indicator update.
    /// </summary>
    protected override void UpdateCellData(object data)
    {
        _cellData = data as PageGridCellData;
        if(_cellData.isLock)
            _sprite.spriteName = spriteLock;
        else
            _sprite.spriteName = spriteUnlock;
    }

    public virtual void UpdateIndicator(bool isCurrent)
    {
        if(_cellData.isLock) {
            if(isCurrent)
                _sprite.spriteName = spriteLockCurrent;
            else
                _sprite.spriteName = spriteLock;
        }
        else {
            if(isCurrent)
                _sprite.spriteName = spriteUnlockCurrent;
            else
                _sprite.spriteName = spriteUnlock;
        }
    }
}
