/*
 * Holds emoji rows keyed by emoji ID, loaded from the Emoji CSV or from the master protobuf
 * container, and returns the emojis that belong to a given character.
 */
using System.Collections.Generic;
using System.Linq;

public class EmojiTable : CSVTableBase<uint, MasterData.MasterEmoji>
{
    private const string fileName = "Emoji";

    public EmojiTable() { }

    public static EmojiTable CreateTable(bool load)
    {
        EmojiTable table = new EmojiTable();
        if (load == true)
            table.LoadTable(MAFIA.PathGetter.GetCsvFilePath(fileName));
        return table;
    }

    /// <summary>
    /// Row 0 is skipped and six columns are read per row in order; a repeated ID makes Add throw.
    /// </summary>
    protected override void _LoadInfo()
    {
        int index = 0;
        for (int row = 1; row < tableHeight; ++row)
        {
            var newForm = new MasterData.MasterEmoji();
            index = 0;
            ReadNext(ref newForm.ID, index++, row);
            ReadNext(ref newForm.CharacterID, index++, row);
            ReadNext(ref newForm.Icon_AssetBundleName, index++, row);
            ReadNext(ref newForm.Icon_Rtexture, index++, row);
            ReadNext(ref newForm.Prefab_AssetBundleName, index++, row);
            ReadNext(ref newForm.Prefab, index++, row);

            tableData.Add(newForm.ID, newForm);
        }
    }

    //마스터 프로토 버퍼 테이블 컨테이너에서 테이블 전환
    public override void SetFromMasterTable()
    {
        tableData.Clear();
        
        this.tableData = MasterTable.Instance.master_emoji.ToDictionary<MasterData.MasterEmoji, uint, MasterData.MasterEmoji>(
                  (v) => v.ID,
                  (v) => v
                  );
    }

    /// <summary>
    /// The parameter is a character ID, not an emoji ID. Every entry whose CharacterID matches is
    /// copied into a new list, which is empty when none match and follows dictionary enumeration
    /// order.
    /// </summary>
    public List<MasterData.MasterEmoji> GetEmojiList(uint id)
    {
        List<KeyValuePair<uint, MasterData.MasterEmoji>> linq = tableData.Where(x => x.Value.CharacterID == id).ToList();
        List<MasterData.MasterEmoji> list = new List<MasterData.MasterEmoji>();

        for (int i = 0; i < linq.Count; ++i)
        {
            list.Add(linq[i].Value);
        }
        return list;
    }
}
