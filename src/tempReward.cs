/// <summary>
/// Holds two unsigned values, type1 and type2, both starting at zero.
/// </summary>
public class tempReward
{
    public uint type1 = 0;
    public uint type2 = 0;
}
