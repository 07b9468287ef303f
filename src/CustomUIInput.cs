/// <summary>
/// UIInput that reports losing the selection through OnDeselecect.
/// </summary>
public class CustomUIInput : UIInput
{
	public System.Action OnDeselecect;

	void OnSelect(bool selected)
	{
		if (!selected && OnDeselecect != null)
			OnDeselecect();
	}
}
