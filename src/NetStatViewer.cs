/*
 * Keeps two short rolling text logs, one of sent packets and one of received packets, in a
 * singleton, and joins each log into one string for display.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using System.Collections.Generic;
using System;

public class NetStatViewer : Singleton.Singleton<NetStatViewer> {

    List< string > revlog = new List< string >();
    List< string > sendlog = new List< string >();
    bool showLog = false;
    int logSize = 20;

    public void ShowPopup() {
        if( showLog == true ) {
            PopupManager.Open<BattleOptionPopup>();
        }
    }

    public void AddSendPaketString( string strText )
    {
        // The trim runs before the add and only when Count exceeds logSize, so a log grows to 21
        // entries. At 20 entries nothing is removed and the add makes 21; at 21 one is removed and
        // the add brings it back to 21.
        if (this.logSize < this.sendlog.Count) this.sendlog.RemoveAt(0);
        this.sendlog.Add( strText );
    }

    public string GetSendLog()
    {
        string ret = string.Empty;
        for (int i = 0; i < this.sendlog.Count; ++i)
        {
            ret += string.Format("{0}\n", this.sendlog[i]);
        }

        return ret;
    }

    public void AddRevPaketString( string strText )
    {
        if (this.logSize < this.revlog.Count) this.revlog.RemoveAt(0);
        this.revlog.Add(strText);
    }

    public string GetRevLog()
    {
        string ret = string.Empty;
        for (int i = 0; i < this.revlog.Count; ++i)
        {
            ret += string.Format("{0}\n", this.revlog[i]);
        }

        return ret;
    }
}
