/// <summary>
/// Empty subclass that adds nothing to its iOS GLink base class.
/// </summary>
public class mfGLinkIOS : GLinkiOS {
}
