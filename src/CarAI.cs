/// <summary>
/// AI of a car. The car's behaviour tree runs on the unit sensor and tick data of UnitAI.
/// </summary>
public class CarAI : UnitAI
{
}
