/*
 * Defines a key of three unsigned integers compared field by field, plus an equality comparer so
 * the key can be used in hash-based collections.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class TripleUINT
{
	public uint key1;
	public uint key2;
	public uint key3;
	public TripleUINT(uint id1, uint id2, uint id3)
	{
		key1 = id1;
		key2 = id2;
		key3 = id3;
	}

	public override bool Equals(object obj)
	{
		// The cast throws for any object of another type.
		TripleUINT rhs = (TripleUINT)obj;
		bool isEquals = key1.Equals(rhs.key1);
		if(isEquals)
		{
			isEquals = key2.Equals(rhs.key2);
			if(isEquals)
			{
				isEquals = key3.Equals(rhs.key3);
			}
		}
		return isEquals;
	}
}

public class TripleUINTComparer : IEqualityComparer<TripleUINT>
{
	#region IEqualityComparer implementation
	public bool Equals (TripleUINT x, TripleUINT y)
	{
		TripleUINT lhs = x;
		TripleUINT rhs = y;
		
		bool isEquals = lhs.key1.Equals(rhs.key1);
		if(isEquals)
		{
			isEquals = lhs.key2.Equals(rhs.key2);
			if(isEquals)
			{
				isEquals = lhs.key3.Equals(rhs.key3);
			}
		}
		return isEquals;
	}
	
	public int GetHashCode (TripleUINT obj)
	{
		// This adds the field hashes; uint.GetHashCode returns the value itself. So (1,2,3) and
		// (3,2,1) both hash to 6, and Equals then tells them apart.
		return obj.key1.GetHashCode() + obj.key2.GetHashCode() + obj.key3.GetHashCode();
	}
	#endregion
}
