/*
 * Holds key/value pairs in a list that Unity can serialize and builds a dictionary from that list
 * the first time GetTable is called. The dictionary is then cached, so edits to the list made
 * after that first call do not show up in the table.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Serialize
{
	[System.Serializable]
	public class TableBase<TKey,TValue,Type> where Type: KeyAndValue<TKey,TValue> {
		[SerializeField]
		private List<Type> list;

		private Dictionary<TKey, TValue> table;
		
		public Dictionary<TKey, TValue> GetTable(){
			if(table == null)
			{
				table = ConvertListToDictionary(list);
			}
			return table;
		}

		public List<Type> GetList() {
			return list;
		}
		
		private static Dictionary<TKey, TValue> ConvertListToDictionary(List<Type> list){
			Dictionary<TKey, TValue> convert = new Dictionary<TKey, TValue>();
			for(int i = 0;i < list.Count;i++){
				// Dictionary.Add throws on a repeated key, so every key in the serialized list
				// must be distinct.
				convert.Add(list[i].Key, list[i].Value);
			}
			return convert;
		}
	}

	[System.Serializable]
	public class KeyAndValue<TKey,TValue> {
		public TKey Key;
		public TValue Value;

		public KeyAndValue(TKey key, TValue value)
		{
			Key = key;
			Value = value;
		}

		public KeyAndValue(KeyValuePair<TKey, TValue> pair)
		{	
			Key = pair.Key;
			Value = pair.Value;
		}
	}
}
