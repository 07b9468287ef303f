/// <summary>
/// Empty popup the popup test scene opens repeatedly.
/// </summary>
public class TestPopup : PopupBase
{
}
