/*
 * Builds dialogue nodes keyed by group ID, from either CSV rows or the master table array. Each
 * entry is appended to its group's queue in source order. CreateTable loads the CSV only when
 * asked, and GetDialogueNode hands out copies so each playback consumes its own queue.
 */
using System;
using System.Collections.Generic;

public class StoryDialogueTable : CSVTableBase<uint, StoryDialogueNode>
{
	private const string fileName = "Story_Dialog";

	public static StoryDialogueTable CreateTable(bool load)
	{
		StoryDialogueTable storyDialogueTable = new StoryDialogueTable();
		if (load)
		{
			storyDialogueTable.LoadTable(MAFIA.PathGetter.GetCsvFilePath(fileName));
		}
		return storyDialogueTable;
	}

	protected override void _LoadInfo()
	{
		int x = 0;
		// Row 0 is skipped, and x is reset on each row so columns are read in a fixed order. ID
		// and GroupID must fit in UInt16 or Convert throws.
		for (int i = 1; i < tableHeight; i++)
		{
			MasterData.MasterDialogueData masterDialogueData = new MasterData.MasterDialogueData();
			x = 0;
			masterDialogueData.ID = Convert.ToUInt16(_GetString(x++, i));
			masterDialogueData.GroupID = Convert.ToUInt16(_GetString(x++, i));
			masterDialogueData.NameID = Convert.ToString(_GetString(x++, i));
			masterDialogueData.DescriptionID = Convert.ToString(_GetString(x++, i));
			masterDialogueData.illustID_AssetBundleName = Convert.ToString(_GetString(x++, i));
			masterDialogueData.illustID = Convert.ToString(_GetString(x++, i));
			masterDialogueData.SpeakerPos = Convert.ToString(_GetString(x++, i));
			masterDialogueData.AudioID = Convert.ToString(_GetString(x++, i));
			masterDialogueData.Balloon_AssetBundleName = Convert.ToString(_GetString(x++, i));
			masterDialogueData.Balloon = Convert.ToString(_GetString(x++, i));
			masterDialogueData.EnterType = Convert.ToString(_GetString(x++, i));
			masterDialogueData.BallonTextureName_AssetBundleName = Convert.ToString(_GetString(x++, i));
			masterDialogueData.BallonTextureName = Convert.ToString(_GetString(x++, i));
			masterDialogueData.IsReverse = _GetString(x++, i);
			// The first row of a group creates its node, and later rows with the same GroupID are
			// appended. So if rows 3 and 7 both belong to group 5, row 3 plays first.
			if (!tableData.ContainsKey(masterDialogueData.GroupID))
			{
				tableData.Add(masterDialogueData.GroupID, new StoryDialogueNode(new Queue<MasterData.MasterDialogueData>()));
			}
			tableData[masterDialogueData.GroupID].AddDialogueData(masterDialogueData);
		}
	}

	public StoryDialogueNode GetDialogueNode(uint group_id)
	{
		if (!tableData.ContainsKey(group_id))
		{
			return null;
		}
		// A clone is returned so the caller's Next calls leave the stored queue intact, though the
		// entries themselves are shared references.
		return tableData[group_id].GetClone();
	}

	public override void SetFromMasterTable()
	{
		// A null array leaves the current data as it is; otherwise the table is cleared and
		// regrouped in array order.
		if (MasterTable.Instance.master_story_dialog != null)
		{
			tableData.Clear();
			for (int i = 0; i < MasterTable.Instance.master_story_dialog.Length; i++)
			{
				if (!tableData.ContainsKey(MasterTable.Instance.master_story_dialog[i].GroupID))
				{
					tableData.Add(MasterTable.Instance.master_story_dialog[i].GroupID, new StoryDialogueNode(new Queue<MasterData.MasterDialogueData>()));
				}
				tableData[MasterTable.Instance.master_story_dialog[i].GroupID].AddDialogueData(MasterTable.Instance.master_story_dialog[i]);
			}
		}
	}
}
