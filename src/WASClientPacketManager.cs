/*
 * Caches packets through GameDataManager under ".txt" file names built from a prefix and a key:
 * WAS packets are stored as strings under their API id, and BS packets as objects under their type
 * name.
 */
using UnityEngine;
using System;
using MasterData;

public class WASClientPacketManager : Singleton.Singleton<WASClientPacketManager> {

    string wasFilePrefix = "ClientWAS_";
    string fileExtension = ".txt";

    string bsFilePrefix = "ClientBS_";

    string _GetFileName(WASPacket.WASAPI api_id)
    {
        return string.Format("{0}{1}{2}", wasFilePrefix, api_id.ToString(), fileExtension);
    }

    string _GetBSFileName(Type type)
    {
        // Only the short type name is used, so same-named types in different namespaces share one
        // file; a type Foo maps to "ClientBS_Foo.txt".
        return string.Format("{0}{1}{2}", bsFilePrefix, type.Name, fileExtension);
    }

    public void SaveWASPacket(WASPacket.WASAPI api_id, string data)
    {
        GameDataManager.SaveStringData(_GetFileName(api_id), data, false);
    }

    public string LoadWASPacket(WASPacket.WASAPI api_id)
    {
        return GameDataManager.LoadStringData(_GetFileName(api_id), false);
    }

    public void SaveBSPacket(Type type, object data)
    {
        GameDataManager.SaveGameData(_GetBSFileName(type), data, false);
    }

    public object LoadBSPacket(Type type)
    {
        return  GameDataManager.LoadGameData(_GetBSFileName(type), false, null);   
    }
}
