/*
 * Carries one master buff entry and its pop-in delay; a negative delay means no animation.
 */
using MasterData;

public class FamilyBuffCellData
{
    public MasterFamilyBuff     masterInfo;
    
    public float                delay;

    public FamilyBuffCellData(MasterFamilyBuff info, float d)
    {
        masterInfo = info;
        delay      = d;
    }
}
