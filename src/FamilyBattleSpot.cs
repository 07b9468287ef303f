using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A map spot node. linkedSpot lists the neighbours that lines are drawn to.
/// </summary>
public class FamilyBattleSpot : MonoBehaviour
{
    public static string FamilySpotPrefix = "FamilySpot_";

    // spot type from ID
    public DefsFamilyBattle.FamilyBattleSpotType spotType = DefsFamilyBattle.FamilyBattleSpotType.NONE;
    // spot id
    public int spotID = -1;
    // Linked Nodes to Draw Spot Line
    public List<FamilyBattleSpot> linkedSpot;
    // Spot States
    public DefsFamilyBattle.FamilyBattleSpotState spotState = DefsFamilyBattle.FamilyBattleSpotState.NONE;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void InitSpot(int id)
    {
        spotID = id;
        // The GameObject name becomes the prefix plus the id, for example "FamilySpot_7".
        name = string.Format("{0}{1}", FamilySpotPrefix, spotID);
    }

    //spot click 처리함수
    public void OnClickSpot()
    {
        UnityEngine.Debug.LogErrorFormat("Spot clicked : {0}", spotID);
    }
}
