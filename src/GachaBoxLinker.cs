/// <summary>
/// Pairs a box definition object with a GachaBox instance.
/// </summary>
public class GachaBoxLinker
{
	public DefsBox.BaseBoxObject boxType;
	public GachaBox gachaBox;
}
