using UnityEngine;
using System.Collections;
using System.Reflection;
using MafiaDebug;
using Debug = MafiaDebug.Debug;

public class StateBase<T> : MonoBehaviour
{
	[SerializeField]
	T prevState;
    [SerializeField]
    T state;

	bool reset = false;
	public System.Action<T> callback = null;

    //State객체가 Active 될 때
	protected virtual void OnEnable() 
	{ 
		// 상태가 리셋되는 것을 막기 위한 플래그
		if (reset)
		{
			InitState();
		}

		// 한번만 해줌
		reset = false;
	}

	protected virtual void OnDisable() 
	{ 
		reset = true;
	}

    //State객체가 Active 될 때 호출하는 상태 초기화
    public virtual void InitState()
	{

	}

    //변수의 state를 반환
	protected T NowState()
	{
		return state;
	}

	public void SetState(T nextStete)
	{
		prevState = state;
		state = nextStete;
        ForceCallBackFn();
    }

    public void ForceCallBackFn()
    {
        if (callback != null)
        {
            callback(state);
        }
    }

	/// <summary>
	/// Sets the previous state as current without stopping running coroutines, so the old state
	/// coroutine keeps going alongside the new one.
	/// </summary>
	public void PrevState()
	{
        // 이전 상태로 돌아가기
        SetState(prevState);
        
		// 실제로 이전 상태로 돌아가기
        NextState();
    }
    
    // 아래 함수를 호출하면 Foo_State 함수가 호출된다.
    public void NextState(T nextState)
    {
		// 현재 코루틴을 정지시킨다.
		StopAllCoroutines();
        SetState(nextState);
        NextState();
    }

	public T GetState()
	{
		return state;
	}

	public T GetPrevState()
	{
		return prevState;
	}

    // *_State() 함수를 호출시키는 함수
    protected void NextState()
    {
        // A method named "<State>_State" must exist as a private instance method on the concrete
        // type. Otherwise method is null and Invoke throws.
        string stateName = state.ToString() + "_State";
        Debug.Log(string.Format("Call State : {0}", stateName));
        MethodInfo method = this.GetType().GetMethod(stateName, 
            BindingFlags.NonPublic | BindingFlags.Instance);

		StartCoroutine((IEnumerator)method.Invoke(this, null));
	}
}
