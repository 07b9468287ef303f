/*
 * Runs the game for a bounded number of frames: fills in a default address variable if unset,
 * loads the Bootstrap scene, adds its controller, then steps frames until a quit request or the
 * limit.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Program
{
	static void Main(string[] args)
	{
		// The frame limit comes from the first argument, else 600; a non-numeric argument makes
		// int.Parse throw.
		int frames = args.Length > 0 ? int.Parse(args[0]) : 600;

		if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable(BuildManager.WASAddressVariable)))
			Environment.SetEnvironmentVariable(BuildManager.WASAddressVariable, BuildManager.LocalWASAddress);

		SceneManager.LoadScene("Bootstrap");
		Engine.Step();
		new GameObject("BootstrapSceneController").AddComponent<BootstrapSceneController>();

		while (!Engine.QuitRequested && Engine.FrameCount < frames)
			Engine.Step();
		Debug.Log("host: stopped after frame " + Engine.FrameCount + (Engine.QuitRequested ? " (Application.Quit)" : ""));
	}
}
