/*
 * Client for the matching server. It owns a network client with a proxy for outgoing requests and
 * a stub whose handlers pass replies on to MatchingServerReceiver. The flow is Connect first, then
 * Req_Attach or Req_ChallengeAttach to enter the match server, then a match request; most steps
 * report a BattleStep through RadioStation. Update calls FrameMove on the network client every
 * frame. Disconnect waits one frame before it acts, and OnDestroy disposes the client.
 */
using UnityEngine;
using Nettention.Proud;
using System.Collections;
using System;
using CL2MM;
using MAFIA;
using MafiaPacket;
using Singleton;
using MafiaDebug;

// 戲煎綠 北給

public class MatchingServerClient : Singleton<MatchingServerClient>
{
	public bool ai_battle;

    /// <summary>
    /// Invoked from the leave-server handler when the connection to the matching server ends; while
    /// null, nobody is notified.
    /// </summary>
    public Action onDisconnectCallback = null;

    /// <summary>
    /// Each Connect call replaces this callback, with null when none is passed. It receives the
    /// join error type cast to int.
    /// </summary>
    Action<int> _onConnectFailureCallback = null;

	/// <summary>
	/// Created with the component and disposed in OnDestroy; every request and state query goes
	/// through it.
	/// </summary>
	private NetClient	_nettentionClient = new NetClient();
	public string m_server_ip;
	public ushort m_server_port;

	public bool isConnectToTestServer = false;

	/// <summary>
	/// Read in _Connect so that no new connection attempt starts while this field is Connecting.
	/// </summary>
	public ConnectionState connectionState;

#region unity game loop overridings

	public MatchingServerClient()
	{}

	/// <summary>
	/// Attaches the outgoing proxy and the incoming stub to the client and binds the stub's
	/// handlers, then installs the join and leave handlers.
	/// </summary>
	void Start()
	{
		_nettentionClient.AttachProxy(_C2MMProxy);
		_nettentionClient.AttachStub(_MM2CStub);

		RegisterHandler();
        
        // On a successful join, the flow continues through
        // MatchingServerReceiver.JoinServerComplete. On failure, the error type goes to the
        // failure callback stored by Connect, if one exists.
        _nettentionClient.JoinServerCompleteHandler = 
        (ErrorInfo info, ByteArray replyFromServer) => 
        {
            if(info.errorType == ErrorType.Ok)
            {
                MatchingServerReceiver.JoinServerComplete();
            }
            else if(_onConnectFailureCallback != null)
            {
                _onConnectFailureCallback((int)info.errorType);
            }
        };

        // Fires onDisconnectCallback on any leave, whatever the error info says.
        _nettentionClient.LeaveServerHandler =
        (ErrorInfo info) =>
        {
            if(onDisconnectCallback != null)
            {
                onDisconnectCallback();
            }
        };
	}

	#region Proud Handler binding

	/// <summary>
	/// Outgoing calls to the matching server go through this proxy: entry, match, cancel and friend
	/// match requests.
	/// </summary>
	private CL2MM.Proxy _C2MMProxy = new CL2MM.Proxy();

	/// <summary>
	/// Receives server replies; RegisterHandler points its members at MatchingServerReceiver.
	/// </summary>
	private MM2CL.Stub _MM2CStub = new MM2CL.Stub();

	private void RegisterHandler()
	{
		_MM2CStub.Res_EnterMatchServer = MatchingServerReceiver.EnterMatchServer;
		_MM2CStub.MatchReply = MatchingServerReceiver.MatchReply;
		_MM2CStub.Res_CancelMatchRequest = MatchingServerReceiver.CancelMatchReply;
		_MM2CStub.Res_MatchRequest = MatchingServerReceiver.MatchRequestRegister;

		// Subscribes Res_Match, which only returns true, to the receiver's cancel-reply event.
		MatchingServerReceiver.RcvCancelMatchReply += Res_Match;
	}

	#endregion
#endregion

#region connect / attach / match / disconnect

	/// <summary>
	/// Stores the failure callback before connecting so the join handler installed in Start can use
	/// it.
	/// </summary>
	public void Connect(Action<int> connectFailureCallback = null)
	{
        _onConnectFailureCallback = connectFailureCallback;

        _Connect();
    }

	/// <summary>
	/// When already connected, this skips the network and reports join completion directly. When
	/// the connectionState field reads Connecting, it does nothing beyond the step change.
	/// Otherwise it opens a new connection.
	/// </summary>
	void _Connect()
	{
		RadioStation.BattleStepChange(BattleStep.MatchServer_Connecting);

		if(IsConnected())
		{
			MatchingServerReceiver.JoinServerComplete();
		}
		else if(connectionState != ConnectionState.Connecting)
		{
            NetConnectionParam connection = new NetConnectionParam();

			// isConnectToTestServer replaces the configured address and port with fixed values.
			if(!isConnectToTestServer)
			{
				connection.serverIP = m_server_ip;
				connection.serverPort = m_server_port;
			}
			else
			{
				connection.serverIP = "192.168.0.103";
				connection.serverPort = 15001;
			}

			// 匏煎鼻 幗瞪 Guid
			connection.protocolVersion = new Nettention.Proud.Guid("{0x3ae33249,0xecc6,0x4980,{0xbc,0x5d,0x7b,0xa,0x99,0x9c,0x7,0x39}}");

            // ip, port, protocol version眳風 檣滲紫模 蛤晦瞳戲煎 螳虞
            _nettentionClient.Connect(connection);
		}
	}

	/// <summary>
	/// Enters the match server with the account index, fame cast to int and a signed streak. A lose
	/// streak of 1 or more is sent negated, so a lose streak of 3 sends -3; otherwise the win
	/// streak is sent, so 4 wins sends 4.
	/// </summary>
	public void Req_Attach()
	{
		RadioStation.BattleStepChange(BattleStep.MatchServer_Connected_Enter);

        if(Singleton.Singleton<LocalUserData>.Instance.user_lose_streak >= 1)
        {
            //炭模般式菟戲煎 input(account_idx, user_fame, lose_streak)
            _C2MMProxy.EnterMatchServer(HostID.HostID_Server, RmiContext.SecureReliableSend, Singleton.Singleton<LocalUserData>.Instance.account_idx, (int)Singleton.Singleton<LocalUserData>.Instance.league.user_fame, (int)Singleton.Singleton<LocalUserData>.Instance.user_lose_streak * -1);
        }
		else
		{
			//炭模般式菟戲煎 input(account_idx, user_fame, win_streak)
            _C2MMProxy.EnterMatchServer(HostID.HostID_Server, RmiContext.SecureReliableSend, Singleton.Singleton<LocalUserData>.Instance.account_idx, (int)Singleton.Singleton<LocalUserData>.Instance.league.user_fame, (int)Singleton.Singleton<LocalUserData>.Instance.user_win_streak);
		}
	}

	/// <summary>
	/// Same entry call as Req_Attach, but the streak slot carries the challenge master ID instead.
	/// </summary>
	public void Req_ChallengeAttach(int masterChallengeId)
	{
		RadioStation.BattleStepChange(BattleStep.MatchServer_Connected_Enter);
		
		//誇萼模んた蛭
		_C2MMProxy.EnterMatchServer(HostID.HostID_Server, RmiContext.SecureReliableSend, Singleton.Singleton<LocalUserData>.Instance.account_idx, (int)Singleton.Singleton<LocalUserData>.Instance.league.user_fame, masterChallengeId);
	}

	/// <summary>
	/// Requests a match for the battle type that the current battle scene manager reports, along
	/// with account, fame and user level.
	/// </summary>
	public void Req_Match()
	{
		RadioStation.BattleStepChange(BattleStep.MatchServer_MatchRequest);

		//幗瞪 匐凋 蹂羶
		//input(account_idx, user_fame, game_mode_code, user_league_level, user_level)
        _C2MMProxy.MatchRequest(HostID.HostID_Server, RmiContext.SecureReliableSend, Singleton.Singleton<LocalUserData>.Instance.account_idx, (int)Singleton.Singleton<LocalUserData>.Instance.league.user_fame, (int)Singleton.Singleton<GameManager>.Instance.battleSceneManagerHolder.GetNowBattleType(), (int)Singleton.Singleton<LocalUserData>.Instance.user_level);
	}
	
	/// <summary>
	/// Same request as Req_Match(), with the battle type given by the caller.
	/// </summary>
	public void Req_Match(int battleType)
	{
		RadioStation.BattleStepChange(BattleStep.MatchServer_MatchRequest);

		//幗瞪 匐凋 蹂羶
		//input(account_idx, user_fame, game_mode_code, user_league_level, user_level)
        _C2MMProxy.MatchRequest(HostID.HostID_Server, RmiContext.SecureReliableSend, Singleton.Singleton<LocalUserData>.Instance.account_idx, (int)Singleton.Singleton<LocalUserData>.Instance.league.user_fame, battleType, (int)Singleton.Singleton<LocalUserData>.Instance.user_level);
	}

	public void Req_ChallnegMatch(int battleType, int winCount)
	{
		RadioStation.BattleStepChange(BattleStep.MatchServer_MatchRequest);

		// Unlike Req_Match, the slot that carries fame there carries winCount here.
		_C2MMProxy.MatchRequest(HostID.HostID_Server, RmiContext.SecureReliableSend, Singleton.Singleton<LocalUserData>.Instance.account_idx, winCount , battleType, (int)Singleton.Singleton<LocalUserData>.Instance.user_level);

	}

	/// <summary>
	/// Sends a friendly match request for the given match ID, with the battle type enum sent as an
	/// int.
	/// </summary>
	public void Req_FriendMatch(ulong matchID, MafiaPacket.BattleType friendlyBattleType)
	{
		// friendlyBattleType -> vs裟萼 or 3氈萼
		_C2MMProxy.FriendlMatchRequest(HostID.HostID_Server, RmiContext.SecureReliableSend, matchID, Singleton.Singleton<LocalUserData>.Instance.account_idx, (int)Singleton.Singleton<LocalUserData>.Instance.league.user_fame, (int)friendlyBattleType);
	}

	/// <summary>
	/// Accepts a friendly match by sending FriendMatchOk with the same fields as the request.
	/// </summary>
	public void Req_AcceptFriendMatch(ulong matchID, MafiaPacket.BattleType friendlyBattleType)
	{
		// friendlyBattleType -> vs裟萼 or 3氈萼
		_C2MMProxy.FriendMatchOk(HostID.HostID_Server, RmiContext.SecureReliableSend, matchID, Singleton.Singleton<LocalUserData>.Instance.account_idx, (int)Singleton.Singleton<LocalUserData>.Instance.league.user_fame, (int)friendlyBattleType);
	}
		
	public bool Res_Match()
	{
		return true;
	}

	/// <summary>
	/// Asks the server to cancel this account's pending match request; the reply comes back through
	/// the stub's Res_CancelMatchRequest.
	/// </summary>
	public void Req_CancelMatchRequest()
	{
		_C2MMProxy.CancelMatchRequest(HostID.HostID_Server, RmiContext.SecureReliableSend, Singleton.Singleton<LocalUserData>.Instance.account_idx);
	}
		
	/// <summary>
	/// Reports the disconnect step at once, but the disconnect itself runs one frame later in a
	/// coroutine.
	/// </summary>
	public void Disconnect()
	{
		RadioStation.BattleStepChange(BattleStep.MatchServer_Disconnect);

		StartCoroutine(_Disconnect());
	}

	/// <summary>
	/// After one frame, disconnects only if the client still reports a live connection.
	/// </summary>
	IEnumerator _Disconnect()
	{
		// 倘敗奘幗蛭 挠熱 Leave 朝 舒歷
		yield return null;

		if(_nettentionClient != null && IsConnected())
		{
			_nettentionClient.Disconnect();
		}
	}

	/// <summary>
	/// Disposes the network client before the singleton's own teardown runs.
	/// </summary>
	public override void OnDestroy()
	{
		if (_nettentionClient != null)
		{
			_nettentionClient.Dispose ();
		}

		base.OnDestroy();
	}

#endregion

#region proud interface


	/// <summary>
	/// Uses the client's live connection state, not the connectionState field.
	/// </summary>
	public bool IsConnected()
	{
		return CheckSocketState(ConnectionState.Connected);
	}

	public bool CheckSocketState( ConnectionState state )
	{
		return (GetConnectionState() == state);
	}

	/// <summary>
	/// Queries the client on every call; the filled ServerConnectionState detail is dropped and
	/// only the returned state is used.
	/// </summary>
	public ConnectionState GetConnectionState()
	{
		ServerConnectionState info = new ServerConnectionState();

        ConnectionState result = _nettentionClient.GetServerConnectionState(info);

        return result;
	}

#endregion

    private void Update()
    {
        _nettentionClient.FrameMove();
	}
}
