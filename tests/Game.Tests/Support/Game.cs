using System;
using System.Threading;
using UnityEngine;

namespace Game.Tests
{
	/// <summary>
	/// Plays the engine's part for a test: a clean world, and frames until something happens.
	/// </summary>
	public static class Game
	{
		public static void Reset()
		{
			Engine.Reset();
			PlayerPrefs.DeleteAll();
			MasterTable.Instance = new MasterTable();
		}

		public static void Frames(int count)
		{
			for (int i = 0; i < count; i++)
				Engine.Step();
		}

		/// <summary>
		/// Steps frames until the condition holds; real HTTP replies arrive between frames, so each
		/// frame leaves the network a moment.
		/// </summary>
		public static void RunUntil(Func<bool> condition, int maxFrames = 900)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (condition())
					return;
				Engine.Step();
				Thread.Sleep(1);
			}
			if (!condition())
				throw new TimeoutException("condition not met after " + maxFrames + " frames");
		}
	}
}
