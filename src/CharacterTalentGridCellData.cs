/// <summary>
/// Pairs a talent master record with a talent page number, which is the data one talent grid cell
/// is built from.
/// </summary>
public class CharacterTalentGridCellData
{
    public MasterData.MasterTalent masterTalent;
    public uint talentPage;

    public CharacterTalentGridCellData(MasterData.MasterTalent talent, uint page)
    {
        masterTalent = talent;
        talentPage = page;
    }
}
