// Stand-in for PlayMaker (HutongGames.PlayMaker): an Fsm's variables, looked up by name.
using System;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	/// <summary>
	/// The stub holds only float, int, bool, string and GameObject variables, while PlayMaker's
	/// FsmVariables also keeps other kinds, such as vectors and colors.
	/// </summary>
	[Serializable]
	public class FsmVariables
	{
		[field: SerializeField]
		public FsmFloat[] FloatVariables { get; set; } = new FsmFloat[0];

		[field: SerializeField]
		public FsmInt[] IntVariables { get; set; } = new FsmInt[0];

		[field: SerializeField]
		public FsmBool[] BoolVariables { get; set; } = new FsmBool[0];

		[field: SerializeField]
		public FsmString[] StringVariables { get; set; } = new FsmString[0];

		[field: SerializeField]
		public FsmGameObject[] GameObjectVariables { get; set; } = new FsmGameObject[0];

		public FsmFloat FindFsmFloat(string varName)
		{
			return Find(FloatVariables, varName);
		}

		public FsmInt GetFsmInt(string varName)
		{
			return Find(IntVariables, varName);
		}

		public FsmBool GetFsmBool(string varName)
		{
			return Find(BoolVariables, varName);
		}

		public FsmString GetFsmString(string varName)
		{
			return Find(StringVariables, varName);
		}

		public FsmGameObject GetFsmGameObject(string varName)
		{
			return Find(GameObjectVariables, varName);
		}

		public FsmGameObject FindFsmGameObject(string varName)
		{
			return Find(GameObjectVariables, varName);
		}

		static T Find<T>(T[] variables, string varName) where T : NamedVariable
		{
			foreach (T variable in variables)
			{
				if (variable.Name == varName)
					return variable;
			}
			return null;
		}
	}
}
