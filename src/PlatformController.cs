/*
 * Singleton that owns the three PlayMaker FSMs for login preparation, login and account moving.
 * Each Start method activates its FSM's game object; if the object is already active, it first
 * deactivates and resets it so the flow starts over. Each End method deactivates the object.
 * StartLogin also picks its first event from CEO's simpleRestart flag, and eventCallbackHandler
 * lets FSM actions broadcast events such as POPUP_UPDATE.
 */
using UnityEngine;
using Singleton;
using MafiaDebug;
using Debug = UnityEngine.Debug;

public class PlatformController : Singleton<PlatformController>
{
	public enum PLATFORM_CONTROLLER_EVENT
	{
		NONE = 0,
		POPUP_UPDATE,
	}

	public PlayMakerFSM LoginPrepare;
	public PlayMakerFSM Login;
	public PlayMakerFSM MoveAccount;

	/// <summary>
	/// Listeners receive a PLATFORM_CONTROLLER_EVENT and an object argument; ContinueGame raises
	/// POPUP_UPDATE with null.
	/// </summary>
	public FunctionHandler<PLATFORM_CONTROLLER_EVENT, object> eventCallbackHandler = new FunctionHandler<PLATFORM_CONTROLLER_EVENT, object>();
	// Use this for initialization

	void Start()
	{
		// Only LoginPrepare is checked, yet all three objects are deactivated, so each FSM stays
		// idle until its Start method runs.
		if (LoginPrepare != null) {
			LoginPrepare.gameObject.SetActive(false);
			Login.gameObject.SetActive(false);
			MoveAccount.gameObject.SetActive(false);
		}

	}

	#region Login Prepare

	public void StartLoginPrepare()
	{
		if (LoginPrepare == null) {
			Debug.LogError("LoginPrepareFSM prefab is null!");
			return;
		}
		if (LoginPrepare.gameObject.activeSelf) {
			// Restarting a running FSM closes the login-prepare flow first, then resets the FSM before it
			// is activated again.
			EndLoginPrepare();
			LoginPrepare.Reset();
		}
		LoginPrepare.gameObject.SetActive(true);
	}

	public void EndLoginPrepare()
	{
		LoginPrepare.gameObject.SetActive(false);
	}

	#endregion

	#region Login

	public void StartLogin()
	{
		if (Login == null) {
			Debug.LogError("LoginFSM prefab is null!");
			return;
		}

		if (Login.gameObject.activeSelf) {
			EndLogin();
			Login.Reset();
		}
		Login.gameObject.SetActive(true);

		// A simple restart goes straight to START_GAME; otherwise the FSM begins at START_LOGIN.
		if (Singleton.Singleton<CEO>.Instance.simpleRestart)
		{
			Login.Fsm.Event("START_GAME");
		}
		else
		{
			Login.Fsm.Event("START_LOGIN");
		}
	}

	public void EndLogin()
	{
		Login.gameObject.SetActive(false);
	}

	#endregion

	#region MoveAccount

	public void StartMoveAccount()
	{
		if (MoveAccount == null) {
			Debug.LogError("MoveAccount prefab is null!");
			return;
		}
		if (MoveAccount.gameObject.activeSelf) {
			EndMoveAccount();
			MoveAccount.Reset();
		}
		MoveAccount.gameObject.SetActive(true);
	}

	public void EndMoveAccount()
	{
		MoveAccount.gameObject.SetActive(false);
	}

	#endregion
}
