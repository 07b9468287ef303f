using UnityEngine;
using MafiaDebug;

/// <summary>
/// A unit of gun work run by CommandManager. Start sets started, the subclass calls _Finish to end
/// it, and EndProcess resets both flags for reuse.
/// </summary>
public class CommandBase
{	
	//명령어가 시작되었는지
	private bool _isStart = false;
	
	//명령어가 끝난지
	private bool _isEnd = false;
	
	protected CommandManager _owner = null;
	protected PlayMakerFSM _fsm = null;
	
	//즉시 실행 명령인지, 예약 명령인지
	public bool isImmediatlyCommand = true;
	
	//강제 명령인지
	public bool isForceCommand = true;
	
	protected string _commandName = "...";
	
	public CommandBase(CommandManager owner, bool force = false, bool immediatly = true)
	{
		_owner = owner;
		isImmediatlyCommand = immediatly;
		isForceCommand = force;
		
		// Takes the FSM at construction, so CommandManager.Init must run before any command is
		// created.
		_fsm = owner.FSM;
	}
	
	public bool IsStarted()
	{
		return _isStart;
	}
	
	public bool IsEnd()
	{
		return _isEnd;
	}
	
	public void Start()
	{
		_isStart = true;
	}
	
	protected void _Finish()
	{
		_isEnd = true;
	}
	
	public virtual void OnEnter()
	{

	}
	
	public virtual void OnUpdate()  
	{
		

	}
	
	public virtual void OnLeave() 
	{
		
	}
	
	//CommandManager에서 명령어 예약시 끝을 자동으로 처리하고 다시 재사용 할 수 있도록, 플래그를 초기화 시키기.
	public void EndProcess()
	{
		_isStart = false;
		_isEnd = false;
		
		_owner.EraseCommand(this);
	}
}
