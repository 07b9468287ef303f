// Stand-in for RAIN AI (RAIN.Memory): RAINMemory, the base of an AI's working memory.
using System;
using System.Collections.Generic;

namespace RAIN.Memory
{
	public abstract class RAINMemory
	{
		public abstract void Clear();

		public abstract void Commit();

		public abstract object GetItem(string aItemName);

		public abstract List<string> GetItems();

		public abstract Type GetItemType(string aItemName);

		public abstract bool ItemExists(string aItemName);

		public abstract void Load(byte[] aSavedMemory, bool aClearMemoryFirst = true);

		public abstract void RemoveItem(string aItemName);

		public abstract bool RenameItem(string aFromItem, string aToItem);

		public abstract byte[] Save();

		public abstract void SetItem(string aItemName, object aValue, Type aType);

		// A missing item, or one of another type, reads as default(T).
		public T GetItem<T>(string aItemName)
		{
			object value = GetItem(aItemName);
			return value is T ? (T)value : default(T);
		}

		public void SetItem<T>(string aItemName, T aValue)
		{
			SetItem(aItemName, aValue, typeof(T));
		}
	}
}
