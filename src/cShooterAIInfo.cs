/// <summary>
/// Holds tuning values for a shooter AI: two IDs, notes, a behaviour tree prefab name, and float
/// settings for sensitivity, crouch and stand timing, aggressiveness, accuracy, aiming, caution and
/// fire timing. Clone returns a separate object through the protected copy constructor.
/// </summary>
public class cShooterAIInfo
{
    public uint ID;
    public uint PoolID;
    public string Notes;
    public string BehaviourTreePrefab;
    public float Sensitivity;
    public float CrouchFrequencyTime;
    public float StandFrequencyTime;
    public float Aggresiveness;
    public float Accuracy;
    public float CoreTargetRate;
    public float AimSpeed;
    public float Careful;
    public float FireTermSecMin;                      // 다음 슈팅 타이밍, 랜덤 최소값 간격 (초단위)
    public float FireTermSecMax;                      // 다음 슈팅 타이밍, 랜덤 최대값 간격 (초단위)
    public float FireSequentialMin;                   // 한번 활성화 되면 몇번 발사할지 최소값
    public float FireSequentialMax;                   // 한번 활성화 되면 몇번 발사할지 최대값

    public cShooterAIInfo()
    {

    }

    /// <summary>
    /// All sixteen fields are assigned one by one, and strings are shared but immutable, so editing
    /// the copy never changes the source. A new field must be added here, or Clone will leave it at
    /// its default.
    /// </summary>
    protected cShooterAIInfo(cShooterAIInfo that)
    {
        this.ID = that.ID;
        this.PoolID = that.PoolID;
        this.Notes = that.Notes;
        this.BehaviourTreePrefab = that.BehaviourTreePrefab;
        this.Sensitivity = that.Sensitivity;
        this.CrouchFrequencyTime = that.CrouchFrequencyTime;
        this.StandFrequencyTime = that.StandFrequencyTime;
        this.Aggresiveness = that.Aggresiveness;
        this.Accuracy = that.Accuracy;
        this.CoreTargetRate = that.CoreTargetRate;
        this.AimSpeed = that.AimSpeed;
        this.Careful = that.Careful;
        this.FireTermSecMin = that.FireTermSecMin;
        this.FireTermSecMax = that.FireTermSecMax;
        this.FireSequentialMin = that.FireSequentialMin;
        this.FireSequentialMax = that.FireSequentialMax;

    }

    public virtual cShooterAIInfo Clone()
    {
        return new cShooterAIInfo(this);
    }
}
