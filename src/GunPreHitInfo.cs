using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Class of information of gun fire 
/// </summary>
/// 기존 : HitBox에 부딪혔을때는 타겟이 맞지만, 탄막에 맞았을때는 타겟을 정확하게 알 수  없어서 HitBox를 추가로 저장한다
/// 
 
public class GunPreHitInfo
{
    public Queue<ShellHitInfo> shellHitlInfos = new Queue<ShellHitInfo>();

    public void AddShellHitInfo(ShellHitInfo shellHitInfo)
    {
        if (shellHitInfo == null)
            return;

        shellHitlInfos.Enqueue(shellHitInfo);
    }

    public ShellHitInfo PeekShellHitInfo()
    {
        if (shellHitlInfos.Count <= 0)
            return null;

        return shellHitlInfos.Peek();
    }

    public ShellHitInfo DeQueueShellHitInfo()
    {
        if (shellHitlInfos.Count <= 0)
            return null;

        return shellHitlInfos.Dequeue();
    }

    public void Clear()
    {
        shellHitlInfos.Clear();
    }

    public void ClearAllButFirst()
    {
        if (shellHitlInfos.Count > 0)
        {
            var firstShellHitInfo = shellHitlInfos.Dequeue();
            shellHitlInfos.Clear();
            shellHitlInfos.Enqueue(firstShellHitInfo);
        }
    }

}
