/*
 * Holds NPC gun records in the same format as GunTable and inherits its row parsing and
 * conversion. Only the source file name and the master array used by SetFromMasterTable differ.
 */
using UnityEngine;
using System.Linq;
using MAFIA;

public class GunNPCTable : GunTable
{       
    const string fileName = "Gun_NPC_Client";

    public GunNPCTable()
    {
    }

    public static new GunNPCTable CreateTable(bool load)
    {
        GunNPCTable table = new GunNPCTable();
        if (load)
        {
            table.LoadTable(PathGetter.GetCsvFilePath(fileName));
        }

        return table;
    }

    public override void SetFromMasterTable()
    {
        if (null == MasterTable.Instance.master_gun_npc_client)
        {
            return;
        }

        tableData.Clear();

        tableData = MasterTable.Instance.master_gun_npc_client.ToDictionary(v => v.ID, v => v);
    }
}
