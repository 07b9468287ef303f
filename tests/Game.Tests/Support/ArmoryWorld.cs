using System;

namespace Game.Tests
{
	/// <summary>
	/// A clean game for an armory test: master tables loaded but empty (a test adds the rows it
	/// needs), the web API on this machine, and the popup layer.
	/// </summary>
	public sealed class ArmoryWorld : IDisposable
	{
		public readonly WasServer Server;
		public readonly Popups Popups;

		public ArmoryWorld()
		{
			Game.Reset();
			Game.EmptyMasterTable();
			Popups = new Popups();
			Server = new WasServer();
		}

		public void Dispose()
		{
			Popups.Dispose();
			Server.Dispose();
		}
	}

	static class ArmoryArrays
	{
		public static T[] Concat<T>(this T[] array, params T[] more)
		{
			T[] all = new T[array.Length + more.Length];
			array.CopyTo(all, 0);
			more.CopyTo(all, array.Length);
			return all;
		}
	}
}
