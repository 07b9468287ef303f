// Stand-in for RAIN AI (RAIN.Memory): BasicMemory, the working memory an AI starts with: items by name.
using System;
using System.Collections.Generic;

namespace RAIN.Memory
{
	public class BasicMemory : RAINMemory
	{
		readonly Dictionary<string, object> items = new Dictionary<string, object>();
		readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

		public override void Clear()
		{
			items.Clear();
			types.Clear();
		}

		// Items are stored as they are set, so nothing waits to be committed.
		public override void Commit()
		{
		}

		public override object GetItem(string aItemName)
		{
			object value;
			return items.TryGetValue(aItemName, out value) ? value : null;
		}

		public override List<string> GetItems()
		{
			return new List<string>(items.Keys);
		}

		public override Type GetItemType(string aItemName)
		{
			Type type;
			return types.TryGetValue(aItemName, out type) ? type : null;
		}

		public override bool ItemExists(string aItemName)
		{
			return items.ContainsKey(aItemName);
		}

		/// <summary>
		/// Throws in this stub, where RAIN's memory restores its items from the bytes Save
		/// produced.
		/// </summary>
		public override void Load(byte[] aSavedMemory, bool aClearMemoryFirst = true)
		{
			throw new NotSupportedException("Saved AI memory is not kept by this stand-in.");
		}

		public override void RemoveItem(string aItemName)
		{
			items.Remove(aItemName);
			types.Remove(aItemName);
		}

		public override bool RenameItem(string aFromItem, string aToItem)
		{
			if (!items.ContainsKey(aFromItem) || items.ContainsKey(aToItem))
				return false;
			items[aToItem] = items[aFromItem];
			types[aToItem] = types[aFromItem];
			RemoveItem(aFromItem);
			return true;
		}

		/// <summary>
		/// Throws here, where RAIN serializes the items to bytes.
		/// </summary>
		public override byte[] Save()
		{
			throw new NotSupportedException("Saved AI memory is not kept by this stand-in.");
		}

		public override void SetItem(string aItemName, object aValue, Type aType)
		{
			items[aItemName] = aValue;
			types[aItemName] = aType;
		}
	}
}
