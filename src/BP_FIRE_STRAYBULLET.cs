using System;
using UnityEngine;
using Singleton;

/// <summary>
/// A stray bullet fired from one unit at another. The sending client fires it through FireNet;
/// every other client fires its own copy from the packet.
/// </summary>
[Serializable]
public class BP_FIRE_STRAYBULLET : BattlePacketDataBase
{
	public int actiorUnitId;
	public int targetUnitId;
	public bool hitted;
	public int targetHitboxIndex;
	public BattlePacketVector3 hitLocalPosition;
	public string strayBulletPrefabName;

	protected override BATTLEPACKETID PacketId
	{
		get { return BATTLEPACKETID.FIRE_STRAYBULLET; }
	}

	/// <summary>
	/// Sends the packet, then fires the bullet here. It is sent first because firing turns
	/// hitLocalPosition into a world position.
	/// </summary>
	public virtual MonoBehaviour FireNet()
	{
		SendMessage();

		FireStrayBullet bullet = CreateBullet<FireStrayBullet>();
		if (bullet != null)
		{
			bullet.FireStart(this);
		}

		return bullet;
	}

	public override void RcvMessage()
	{
		if (IsSender())
		{
			return;
		}

		FireStrayBullet bullet = CreateBullet<FireStrayBullet>();
		if (bullet != null)
		{
			bullet.FireStart(this);
		}
	}

	/// <summary>
	/// The client that sends the actor's actions has fired the bullet already.
	/// </summary>
	protected bool IsSender()
	{
		Unit actor = Singleton<BattlePlayerManager>.Instance.GetUnit(actiorUnitId);
		return actor == null || Singleton<BattlePlayerManager>.Instance.NeedSendNet(actor.player);
	}

	protected T CreateBullet<T>() where T : MonoBehaviour
	{
		GameObject obj = Singleton<ItemManager>.Instance.CreateBattleObjectEffect(strayBulletPrefabName);
		if (obj == null)
		{
			return null;
		}

		return obj.GetComponent<T>();
	}
}
