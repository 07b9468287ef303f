/*
 * Holds one info row's text, family points and slide-in delay in seconds for DonationInfoCell.
 */
using UnityEngine;
using System;

public class DonationInfoCellData
{
    public string content;
    public UInt32 familyPoint;
    public float delay;

    public DonationInfoCellData(string c, uint fp, float d)
    {
        content = c;
        familyPoint = fp;
        delay = d;
    }
}
