/*
 * RAIN memory that stores nothing: writes, removals, loads, commits and clears are ignored,
 * lookups return null or false, and Save returns null instead of bytes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RAIN.Serialization;

namespace RAIN.Memory
{
	[RAINSerializableClass]
	public class EmptyRAINMemory : RAINMemory
	{
		public EmptyRAINMemory()
		{

		}
		public override void Clear()
		{

		}

		public override void Commit()
		{
			
		}

		/// <summary>
		/// Every item reads as missing, even right after SetItem with the same name.
		/// </summary>
		public override object GetItem(string aItemName)
		{
			return null;
		}

		public override List<string> GetItems()
		{
			return null;
		}

		public override Type GetItemType(string aItemName)
		{
			return null;
		}

		public override bool ItemExists(string aItemName)
		{
			return false;
		}

		/// <summary>
		/// The saved bytes and the clear flag are both ignored, so memory stays empty.
		/// </summary>
		public override void Load(byte[] aSavedMemory, bool aClearMemoryFirst = true)
		{

		}

		public override void RemoveItem(string aItemName)
		{
			
		}

		public override bool RenameItem(string aFromItem, string aToItem)
		{
			return false;
		}

		public override byte[] Save()
		{
			return null;
		}

		public override void SetItem(string aItemName, object aValue, Type aType)
		{
		}
	}
}
