/// <summary>
/// Per-page flag telling a PageGridCell whether to use its locked sprites.
/// </summary>
public class PageGridCellData
{
    public bool isLock;

    public PageGridCellData(bool isLocked)
    {
        isLock = isLocked;
    }
}
