/*
 * Sensor base class tied to one owning AIBase; its Init and Update hooks are empty for subclasses
 * to override.
 */
using UnityEngine;
using MafiaDebug;
using MAFIA;

public class AISensor
{
	protected AIBase Owner;

	public AISensor(AIBase owner)
	{
		Owner = owner;
	}

	public void SetOwner(AIBase ownerAI)
	{
		Owner = ownerAI;
	}

	public virtual void Init()
	{

	}

	public virtual void Update(float dt)
	{

	}
}
