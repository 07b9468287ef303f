/*
 * Groups local push messages by TypeID, with each key holding a list of messages, loaded from a
 * CSV file or the master message array. Callers read one message per type, picked at random or by
 * TableID, or they read the whole list.
 */
using System.Collections.Generic;
using MAFIA;
using UnityEngine;
using System;

public class LocalPushTable : CSVTableBase<uint, List<MasterData.MasterLocalPushMessage>>
{
	const string fileName = "Local_Push_Message_Client";

	public LocalPushTable()
	{
	}

	public static LocalPushTable CreateTable(bool load)
	{
		LocalPushTable table = new LocalPushTable();
		if (load)
		{
			table.LoadTable(PathGetter.GetCsvFilePath(fileName));
		}

		return table;
	}

	protected override void _LoadInfo()
	{
		int index = 0;
		for (int i = 1; i < tableHeight; i++)
		{
			MasterData.MasterLocalPushMessage info = new MasterData.MasterLocalPushMessage();

			index = 0;

			// A non-numeric cell throws FormatException and an out-of-range one throws
			// OverflowException, stopping the load.
			info.RegistID = Convert.ToUInt16(_GetString(index++, i));
			info.TypeID = Convert.ToUInt32(_GetString(index++, i));
			info.TitleID = _GetString(index++, i);

			info.DescID = _GetString(index++, i);
			info.DelaySec =Convert.ToInt32(_GetString(index++, i));

			// Rows with the same TypeID are appended to one list in file order, so repeats are
			// kept rather than rejected.
			if(!tableData.ContainsKey(info.TypeID))
			{
				tableData.Add(info.TypeID, new List<MasterData.MasterLocalPushMessage>());
			}

			tableData[info.TypeID].Add(info);
		}
	}

	public override void SetFromMasterTable()
	{
		if(null == MasterTable.Instance.master_local_push_message_client)
		{
		return;
		}

		tableData.Clear();

		for(int i = 0; i<MasterTable.Instance.master_local_push_message_client.Length; i++)
		{
			if(!tableData.ContainsKey(MasterTable.Instance.master_local_push_message_client[i].TypeID))
			{
				tableData.Add(MasterTable.Instance.master_local_push_message_client[i].TypeID, new List<MasterData.MasterLocalPushMessage>());
			}

			tableData[MasterTable.Instance.master_local_push_message_client[i].TypeID].Add(MasterTable.Instance.master_local_push_message_client[i]);
		}
	}

	public MasterData.MasterLocalPushMessage GetLocalPushData(uint id, uint tableID=0u)
	{
		MasterData.MasterLocalPushMessage ret = null;

		if(null == tableData)
		{
			return null;
		}

		if(!tableData.ContainsKey(id))
		{
			return null;
		}

		if(null == tableData[id] || tableData[id].Count ==0)
		{
			return null;
		}

		// tableID 0 picks one message at random. Random.Range with int bounds excludes the upper
		// bound, so for 3 messages the index is 0, 1 or 2.
		if(tableID == 0)
		{
			int length = UnityEngine.Random.Range(0, tableData[id].Count);
			ret = tableData[id][length];
		}
		else
		{
			try
			{
				// Find returns null when no message has this TableID.
				ret = tableData[id].Find(obj => {return obj.TableID == tableID;});
			}
			catch(Exception)
			{
				ret = null;
			}
		}

		return ret;
	}

	public List<MasterData.MasterLocalPushMessage> GetLocalPushDataList(uint id)
	{
		if(null == tableData)
		{
			return null;
		}

		if(!tableData.ContainsKey(id))
		{
			return null;
		}

		// An empty list is reported as null, so a non-null result has at least one message. The
		// returned list is the stored one, not a copy.
		if(tableData[id].Count ==0)
		{
			return null;
		}

		return tableData[id];
	}
}
