using UnityEngine;

/// <summary>
///     등급에 따라 다른 오브젝트 사용(Prefab 아님) , ProtoType
/// </summary>
public abstract class GradeObjectTemplate<T> : MonoBehaviour where T : Component
{
    public T[] gradeObjectList;

    /// <summary>
    ///     오브젝트를 로드할지 말지
    /// </summary>
    public bool InitOnAwake;

    /// <summary>
    /// gradeObjectList 오브젝트 설정
    /// </summary>
    public abstract void InitObject();

    /// <summary>
    /// 등급설정 1>2>3>4>5
    /// </summary>
    public abstract void SetGrade(uint grade);

    protected void Awake()
    {
        if (this.InitOnAwake)
            this.InitObject();
    }

    /// <summary>
    /// True only for 0 &lt;= idx &lt; gradeObjectList.Length.
    /// </summary>
    protected bool IsValidIndex(int idx)
    {
        return this.gradeObjectList.Length > idx && idx >= 0;
    }
}
