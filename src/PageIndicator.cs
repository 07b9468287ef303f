/*
 * Sets up the page grid from a page count or from per-page lock data, then highlights the chosen
 * page. It enables the previous and next buttons only where a neighbor page exists.
 */
using UnityEngine;

public class PageIndicator : MonoBehaviour {

    public PageGrid grid;

    public UIButton prevButton;
    public UIButton nextButton;

    int _pageCount;

    public void InitPage(int pageCount, int currentPage = 0)
    {
        _pageCount = pageCount;
        grid.Init(_pageCount);
        SelectCurrentPage(currentPage);
    }

    public void InitPage(PageGridCellData[] cellData, int currentPage = 0)
    {
        _pageCount = cellData.Length;
        grid.Init(cellData);
        SelectCurrentPage(currentPage);
    }

    public void SelectCurrentPage(int currentPage)
    {
        grid.UpdateCurrentCell(currentPage);

        if(prevButton != null) {
            prevButton.isEnabled = currentPage != 0;
        }

        if(nextButton != null) {
            // With 3 pages, page 2 gives 3 > 3, which is false, so next is disabled on the last
            // page.
            nextButton.isEnabled = _pageCount > currentPage + 1;
        }
    }
}
