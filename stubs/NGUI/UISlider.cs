// Stand-in for NGUI: UISlider, a progress bar the player could drag (no input comes, so only code sets it).
public class UISlider : UIProgressBar
{
}
