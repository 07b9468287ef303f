/*
 * Holds cut-scene dialogue display settings keyed by a string dialogue ID. The settings are loaded
 * from the Dialogue CSV or from the master protobuf container, and callers look them up by ID.
 */
using MasterData;
using System.Linq;

//컷신에 사용될 대사 테이블
public class DialogueTable : CSVTableBase<string, MasterData.MasterCutSceneDialogueInfo>
{
    private const string fileName = "Dialogue";

    public DialogueTable() { }

    public static DialogueTable CreateTable(bool load)
    {
        DialogueTable table = new DialogueTable();
        if (load == true)
            table.LoadTable(MAFIA.PathGetter.GetCsvFilePath(fileName));
        return table;
    }

    protected override void _LoadInfo()
    {
        int index = 0;
        for (int row = 1; row < tableHeight; ++row)
        {
            var newForm = new MasterData.MasterCutSceneDialogueInfo();
            index = 0;

            // The ID sits in column 0; the next ten columns hold font colour, font size, box size,
            // font name and fade timings, in this order.
            ReadNext(ref newForm.DialougeID , index++ , row);

            ReadNext(ref newForm.FontRed , index++ , row); 
            ReadNext(ref newForm.FontGreen , index++ , row); 
            ReadNext(ref newForm.FontBlue , index++ , row); 
            ReadNext(ref newForm.FontSize , index++ , row); 
            ReadNext(ref newForm.DialogueWidth , index++ , row); 
            ReadNext(ref newForm.DialogueHeight , index++ , row); 
            ReadNext(ref newForm.FontName , index++ , row); 
            ReadNext(ref newForm.FadeinTime , index++ , row); 
            ReadNext(ref newForm.Duration , index++ , row); 
            ReadNext(ref newForm.FadeOutTime , index++ , row); 

            // Rows without an ID are skipped, since a null key would make Dictionary.Add throw.
            if (newForm.DialougeID != null)
                tableData.Add(newForm.DialougeID , newForm);
        }
    }

    //마스터 프로토 버퍼 테이블 컨테이너에서 테이블 전환
    public override void SetFromMasterTable()
    {
        if (MasterTable.Instance.master_dialogue == null)
            return;

        tableData.Clear();

        // A repeated dialogue ID makes ToDictionary throw after the old entries have already been
        // cleared.
        tableData = MasterTable.Instance.master_dialogue.ToDictionary<MasterData.MasterCutSceneDialogueInfo, string, MasterData.MasterCutSceneDialogueInfo>
            (
                v => v.DialougeID,
                v => v
            );
    }

    /// <summary>
    /// Returns the stored entry itself, so a caller's changes affect later lookups. An empty or
    /// unknown ID is logged and yields null.
    /// </summary>
    public MasterData.MasterCutSceneDialogueInfo GetDialogueInfo(string id)
    {
        if (tableData.ContainsKey(id) == false)
        {
            if (string.IsNullOrEmpty(id) == true)
            {
                UnityEngine.Debug.LogError("ID is Null or Empty!! ");
            }
            else
            {
                UnityEngine.Debug.LogError(string.Format("Cant find DialogueTableID!! : ID:{0}" , id));
            }

            return null;
        }

        return tableData[id];
    }
}
