/// <summary>
/// A cargo box on a gold truck. Its model selector holds the whole box at index 0 and the broken
/// box at index 1; a destroyed box switches to the broken one.
/// </summary>
public class PropCarBox : UnitProp
{
	protected override void Awake()
	{
		base.Awake();
		dieCallback = _ShowBrokenBox;
	}

	public override MAFIA.BATTLE_OBJECT_TYPE GetBattleObjectType()
	{
		return MAFIA.BATTLE_OBJECT_TYPE.PROPBOX;
	}

	void _ShowBrokenBox()
	{
		if (objSelector.Objs.Count > 1)
		{
			objSelector.Select(1);
		}
	}
}
