/// <summary>
/// Carries the name of the scene to load and whether the loading popup should appear.
/// </summary>
public class SceneChangeData
{
    public string       loadSceneName;
    public bool         showLoadingPopup;
}
