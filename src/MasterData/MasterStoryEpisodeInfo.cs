/*
 * Holds one story episode's group, episode number, name, description and cover texture name.
 */
using System;

namespace MasterData {
[Serializable]
public class MasterStoryEpisodeInfo
{
    public uint     ID;
    public uint     GroupID;
    public uint     Episode;
    public string   Name;
    public string   Desc; 
    public string   CoverTextureName;
}
}
