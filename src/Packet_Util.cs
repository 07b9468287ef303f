/*
 * SpawnInfoId compares by spawn type and id together through Equals, == and !=. Equals unboxes its
 * argument, so passing null or another type throws.
 */
using UnityEngine;
using MafiaPacket;
public struct SpawnInfoId
{
	public SpawnTypeEnum spawn_type;
	public int spawn_id;
	
	public override bool Equals( object obj )
	{
		SpawnInfoId objId = (SpawnInfoId)obj;
		if( spawn_type == objId.spawn_type &&
		   spawn_id == objId.spawn_id )
		    return true;

		return false;
	}
	
	public static bool operator ==( SpawnInfoId p1, SpawnInfoId p2 )
	{
		return p1.Equals( p2 );
	}
	
	public static bool operator !=( SpawnInfoId p1, SpawnInfoId p2 )
	{
		return !p1.Equals( p2 );
	}
}

public class ReservePlayerSet {
	public MafiaPacket.UnitIDInfo idSet;
	public cPlayerInfo playerInfo;
}
