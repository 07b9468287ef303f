/*
 * Page layout that repositions its child grid after base initialisation.
 */
using UnityEngine;
using Singleton;

public class StoryEpisodeGridCellDefault : StoryEpisodeGridCell
{
    public UIGrid grid;
    public override void InitCell(EpisodePageInfo info)
    {
        base.InitCell(info);
        grid.Reposition();
    }
}
