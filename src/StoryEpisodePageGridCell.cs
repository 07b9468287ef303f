/*
 * Page cell of the episode pager. It receives an EpisodePageInfo, clones the page's layout prefab
 * as a child, and initialises the clone with the page data. PlayPerformance builds the clone on
 * demand if it is missing, and UpdateCells initialises it again after the data changes.
 */
using MasterData;
using static DefsScenario;
using UnityEngine;

public class StoryEpisodePageGridCell : GridCellBase
{
    private EpisodePageInfo _episodelist;
    private StoryEpisodeGridCell _cell;

    protected override void UpdateCellData(object data)
    {
        _episodelist = (EpisodePageInfo)data;
        if (!TryCreateCells())
        {
            return;
        }
    }

    public void PlayPerformance()
    {
        if (null == _cell)
        {
            if(!TryCreateCells())
            {
                return;
            }
        }

        _cell.PlayPerformance();
    }

    private bool TryCreateCells()
    {
        if (_episodelist == null || _episodelist.Form == null)
        {
            return false;
        }

        // The clone is parented with zero position and unit scale so it sits at the page cell's
        // origin.
        GameObject obj = GameObject.Instantiate(_episodelist.Form.gameObject);

        if (null == obj)
        {
            return false;
        }

        obj.transform.parent = transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;

        _cell = obj.GetComponent<StoryEpisodeGridCell>();
        if (null == _cell)
        {
            return false;
        }

        UpdateCells();

        return true;
    }

    /// <summary>
    /// Needs _cell, which is set only by a TryCreateCells call that got past the component lookup.
    /// </summary>
    public void UpdateCells()
    {
        _cell.InitCell(_episodelist);        
    }
}
