/*
 * Holds one sponsor company's display data: open prefab name, info image, icon and background
 * sprite names, and name, description and tip strings.
 */
using System;

namespace MasterData {
[Serializable]
public class MasterSponsorCompany
{
    public uint     ID;
    public string   Name;
    public string   SponsorBattle_OpenPrefab;
    public string   SponsorInfoImage_RTexture;
    public string   SponsorInfoIcon_Rsprite;
    public string   SponsorInfoBackGround_Rsprite;
    public string   SponsorInfo_Name;
    public string   SponsorInfo_Desc;
    public string   SponsorInfo_Tip;
    public string   SponsorPage_Tip;
}
}
