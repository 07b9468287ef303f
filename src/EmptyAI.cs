/// <summary>
/// AI of a unit driven by its user or by the network: no behaviour tree runs, and its sensor only
/// follows the gun manager's current target.
/// </summary>
public class EmptyAI : UnitAI
{
	public override void Init()
	{
		if (sensor == null) {
			sensor = new EmptyAISensor(this);
		}

		base.Init();
	}
}
