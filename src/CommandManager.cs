using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MafiaDebug;

/// <summary>
/// Runs commands against the PlayMaker FSM. Immediate commands run as soon as they are added, and
/// reserved commands run one at a time from a stack.
/// </summary>
public class CommandManager : MonoBehaviour
{
	private PlayMakerFSM		_fsm = null;
	public	PlayMakerFSM		FSM { get { return _fsm; } }
	
	//더미 명령어를 사용할 리스트
	private Stack<CommandBase> commandStack = new Stack<CommandBase>();
	
	//즉시 실행 명령어를 사용할 리스트
	private List<CommandBase> immeidateCommands = new List<CommandBase>();
	
	//명령어를 사용후 지워줍니다.
	private List<CommandBase> eraseCommands = new List<CommandBase>();
	
	public void Init(PlayMakerFSM fsm)
	{
		_fsm = fsm;
	}
	
	public void AddCommand(CommandBase command)
	{
		if(command.isImmediatlyCommand == true)
		{
			immeidateCommands.Add(command);
				
			//바로 실행명령들은 업데이트에서 프리임 마다 호출 하지 않고 바로 실행 시켜 즉각 반응 하도록.
			_UpdateImmediateCommand();
			// Immediate commands that finish inside AddCommand are removed here at once instead of
			// on the next frame.
			_EraseCommand();
		}
		else
		{
			//예약 명령의 뒤에서 여러개가 쌓이게 된다면, 다 처리할때까지 앞의 덜 한 명령은 무시됨.
			commandStack.Push(command);
		}
	}
	
	public void EraseCommand(CommandBase command)
	{
		eraseCommands.Add(command);
	}
		
	// Update is called once per frame
	void Update ()
	{
		_UpdateStackCommand();
		_UpdateImmediateCommand();
		
		_EraseCommand();
	}
	
	private void _UpdateStackCommand()
	{
		//스텍에 넣어진 명령어 실행
		if(commandStack.Count > 0)
		{
			// Only the top of the stack runs. A newer push pauses the older command until the
			// newer one pops, even if the older one was mid-run.
			CommandBase command = commandStack.Peek();
			//명령어를 한번 체크한 후 시작 처리(OnEnter) 해준다.
			if(command.IsStarted() == false)
			{
				command.Start();
				command.OnEnter();
			}
			//명령이 끝났다면 스택에서 없앤다.
			else if(command.IsEnd() == true)
			{
				command.OnLeave();
				// Reserved commands never call EndProcess, so their flags are not reset when
				// popped.
				commandStack.Pop();
			}
			else
			{
				command.OnUpdate();
			}
		}
	}
	
	private void _UpdateImmediateCommand()
	{
		for(int i = 0; i < immeidateCommands.Count; i++)
		{
			CommandBase command = immeidateCommands[i];
			
			//명령어를 한번 체크한 후 시작 처리(OnEnter) 해준다.
			if(command.IsStarted() == false)
			{
				command.Start();
				
				command.OnEnter();
				
				//ON Enter에서 바로 끝난 명령이아면, OnLeave같이 처리
				if(command.IsEnd() == true)
				{
					// EndProcess only queues the removal, so the list indexes stay valid during
					// this loop.
					command.EndProcess();
					
					//! OnLeave는 모든 상황에서 같이 처리한다는 가정하에 OnLeave까지 한번에 처리.
					command.OnLeave();
				}
			}
			//명령이 끝났다면 큐에서 없앤다.
			else if(command.IsEnd() == true)
			{
				// Unlike the branch above, OnLeave runs before EndProcess here, so the command's
				// flags are still set while it leaves.
				command.OnLeave();
				
				command.EndProcess();
			}
			else
			{
				command.OnUpdate();
			}
		}
	}
	
	private void _EraseCommand()
	{		
		//리스트에 넣어진 명령어 중에 정리되야할 명령어 지운다
		for(int i = 0; i < eraseCommands.Count; )
		{
			if(eraseCommands[i].isImmediatlyCommand == true && immeidateCommands.Exists((CommandBase p) => { return p == eraseCommands[i]; }))
			{
				immeidateCommands.Remove(eraseCommands[i]);
			}
				
			++i;
		}
		eraseCommands.Clear();
	}
}
