/// <summary>
/// Holds an ID, a description and min/max pairs for fire interval, sequential fire count, crouch
/// frequency and aggressiveness. Clone builds a new object through the protected copy constructor,
/// which assigns the ID and the eight min/max values.
/// </summary>
public class cGunAIInfo
{
    public uint ID;
    public string Desc;
    public float FireTermSecMin;
    public float FireTermSecMax;
    public float FireSequentialMin;
    public float FireSequentialMax;
    public float CrouchFreMinRatio;
    public float CrouchFreMaxRatio;
    public float AggressiveMinRatio;
    public float AggressiveMaxRatio;

    public cGunAIInfo()
    {
    }

    protected cGunAIInfo(cGunAIInfo that)
    {
        this.ID = that.ID;
        this.FireTermSecMin = that.FireTermSecMin;
        this.FireTermSecMax = that.FireTermSecMax;
        this.FireSequentialMin = that.FireSequentialMin;
        this.FireSequentialMax = that.FireSequentialMax;
        this.CrouchFreMinRatio = that.CrouchFreMinRatio;
        this.CrouchFreMaxRatio = that.CrouchFreMaxRatio;
        this.AggressiveMinRatio = that.AggressiveMinRatio;
        this.AggressiveMaxRatio = that.AggressiveMaxRatio;

    }

    /// <summary>
    /// cGunInfo's copy constructor calls this for its gunAI field, so each gun copy gets its own
    /// instance.
    /// </summary>
    public virtual cGunAIInfo Clone()
    {
        return new cGunAIInfo (this);
    }
}
