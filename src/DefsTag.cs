/// <summary>
/// Shared string constants for object names and tags. Each value equals its identifier except
/// DragAndDropRoot, whose value contains spaces.
/// </summary>
public class DefsTag
{
	public const string Path			= "Path";
	public const string LocalPlayer 	= "LocalPlayer";
	public const string Enemy			= "Enemy";
	public const string SingletonParent	= "SingletonParent";
	public const string UICrosshair		= "UICrosshair";
	public const string SwipeArea		= "SwipeArea";
	public const string Camera			= "Camera";
	public const string RainBoxManager	= "RainBoxManager";
	public const string LocalUserCharacter = "LocalUserCharacter";
	public const string RainSplashManager = "RainSplashManager";
	public const string CustomArea = "CustomArea";
	public const string DragAndDropRoot = "Drag and Drop Root";
	public const string Actor = "Actor";
}
