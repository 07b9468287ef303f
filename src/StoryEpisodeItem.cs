/*
 * One episode tile on a page. InitItem loads the cover and title, derives a locked flag from three
 * lock statuses, and sets the material's _EffectAmount. It also shows the required level for level
 * locks and sizes the star bars. OnSelect either shows a lock message or passes the episode id and
 * this object to the callback given at init. PlayPerformance restarts the tile's position tween.
 */
using System;
using UnityEngine;
using static DefsScenario;
using MasterData;
using Singleton;

public class StoryEpisodeItem : MonoBehaviour
{
    EpisodeInfo Info;

    public UITexture texture;

    public UILabel title;
    public UILabel lockLevel;

    public UISprite progressFore;
    public UISprite progressBack;

    public GameObject lockUI;
    public GameObject unlockArea;
    public TweenPosition tp;

    Action<uint, GameObject> OnClickAction;

    private bool isLocked;
    private int _pageIdx;

    public void InitItem(int pageIdx, EpisodeInfo _info, Action<uint, GameObject> onClickAction)
    {
        Info = _info;
        OnClickAction = onClickAction;
        texture.mainTexture = Singleton<ResourceManager>.Instance.LoadAsset<Texture>(ScenarioManager.StoryTextureAssetBundleName, Info.CoverTextureName, LoadedAssetType.Bacth);

        title.text = Localization.Get(Info.Name);

        // Any of these three statuses locks the tile; every other status leaves it selectable.
        isLocked = Info.GetStatus() == EpisodeStatus.LOCk_BY_CHAPTER 
                    || Info.GetStatus() == EpisodeStatus.LOCK_BY_LEVEL
                    || Info.GetStatus() == EpisodeStatus.LOCK_BY_EPISODE_STEP;

        // The material is created once from the shader so there is one to write _EffectAmount on:
        // 1 for locked tiles, 0 otherwise.
        if (texture.material == null)
            texture.material = new Material(texture.shader);
        if (isLocked)
        {
            texture.material.SetFloat("_EffectAmount", 1f);

            if (Info.GetStatus() == EpisodeStatus.LOCk_BY_CHAPTER)
            {
                lockLevel.gameObject.SetActive(false);
                lockLevel.text = Localization.Get("Label_StoryEpisode_PrevChapterClear");
            }
            else if (Info.GetStatus() == EpisodeStatus.LOCK_BY_LEVEL)
            {
                // Only level locks show this label, filled with the episode's required level.
                lockLevel.gameObject.SetActive(true);
                lockLevel.text = Localization.Format("Label_StoryEpisode_LevelRequired", _info.LevelRequired);
            }
            else
                lockLevel.gameObject.SetActive(false);

        }
        else
        {
            texture.material.SetFloat("_EffectAmount", 0f);
        }

        if (lockUI != null)
        {
            lockUI.SetActive(isLocked);
        }
        if (unlockArea != null)
        {
            unlockArea.SetActive(Info.HasUnlockAreaSpot);
        }

        // Each star is 66 units wide, so 3 max stars and 2 cleared give widths 198 and 132.
        progressBack.width = 66 * Info.MaxStarCount;
        progressFore.width = 66 * Info.ClearStarCount;
        _pageIdx = pageIdx;

        InitPerformance();
    }

    public void InitPerformance()
    {
    }

    public void PlayPerformance()
    {
        tp.gameObject.SetActive(true);
        tp.enabled = true;
        // Rewinds the tween and sends Update at once, so the start position is applied immediately
        // instead of on the next frame.
        tp.ResetToBeginning();
        tp.SendMessage("Update", SendMessageOptions.DontRequireReceiver);
    }

    public void OnSelect()
    {
        if (isLocked)
        {
            string message = Localization.Get("Info_Msg_Locked_Episode");

            // Chapter locks get their own message; level and step locks share the episode message.
            if (Info.GetStatus() == EpisodeStatus.LOCk_BY_CHAPTER)
            {
                message = Localization.Get("Info_Msg_Locked_Chapter");
            }
            else
                message = Localization.Get("Info_Msg_Locked_Episode");


            SimpleInfoPopup.ShowSimpleInfo(message, SimpleInfoPopupData.SimpleInfoType.Info);

            return;
        }

        OnClickAction(Info.Episode, this.gameObject);
    }

    public void ResetObject()
    {
        // Switching the tween object off and on again triggers its disable and enable handling.
        tp.gameObject.SetActive(false);
        tp.gameObject.SetActive(true);
    }
}
