/*
 * Prepares a story scene and opens its popup: the localization language comes from CEO, the
 * localization CSV is loaded from its asset bundle and then unloaded, story dialogue tables are
 * loaded, and only then is a StoryPopup opened for story's name with the tag "story".
 */
using UnityEngine;

public class StoryPopupController : MonoBehaviour
{
    public GameObject story;
    PopupBase controlledPopup = null;

    // Use this for initialization
    void Start()
    {
        Localization.language = Singleton.Singleton<CEO>.Instance.language.ToString();

        TextAsset localizationCSV = Singleton.Singleton<ResourceManager>.Instance.LoadAsset<TextAsset>("data__localization", "LocalizationAssetBundle");
        Localization.LoadCSV(localizationCSV, true);
        Singleton.Singleton<ResourceManager>.Instance.UnloadAsset("data__localization", "LocalizationAssetBundle");

        Singleton.Singleton<CSVManager>.Instance.LoadStoryDialogue();

        CreatePopup();
    }

    void CreatePopup()
    {
        PopupManager.Open<StoryPopup>(new StoryPopupData(story.name, "story"));
    }

    void _OnOpenPopup(PopupBase popup)
    {
        controlledPopup = popup;
    }
}
