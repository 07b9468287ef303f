using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A stray bullet that jumps from car to car. It is a smart object: its id travels in
/// smartObjectID, so the move and end packets find the same object on every client.
/// </summary>
[Serializable]
public class BP_FIRE_CHAIN_OBJECT : BP_FIRE_STRAYBULLET
{
	public BattleSmartObjectID smartObjectID;

	protected override BATTLEPACKETID PacketId
	{
		get { return BATTLEPACKETID.FIRE_CHAIN_OBJECT; }
	}

	/// <summary>
	/// Fires the object here and sends the packet at the end of the frame, after the caller has
	/// registered the object and copied its id into smartObjectID.
	/// </summary>
	public override MonoBehaviour FireNet()
	{
		FireChainStrayBullet bullet = CreateBullet<FireChainStrayBullet>();
		if (bullet == null)
		{
			return null;
		}

		bullet.FireStart(this);
		bullet.StartCoroutine(_SendAtEndOfFrame());

		return bullet;
	}

	IEnumerator _SendAtEndOfFrame()
	{
		yield return new WaitForEndOfFrame();
		SendMessage();
	}

	public override void RcvMessage()
	{
		if (IsSender())
		{
			return;
		}

		FireChainStrayBullet bullet = CreateBullet<FireChainStrayBullet>();
		if (bullet != null)
		{
			bullet.IdSet = smartObjectID;
			bullet.RegistBattleSmartObjectBase();
			bullet.FireStart(this);
		}
	}
}
