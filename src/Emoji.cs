/*
 * Plays one player's emoji effects above them. Init instantiates one hidden object per emoji
 * prefab and registers this component on the player's UI controller. PlayEmoji shows the object at
 * the given index for timeDuration seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MasterData;
using MAFIA;

public class Emoji : MonoBehaviour
{
    List<GameObject> _emojiList = new List<GameObject>();

    public float timeDuration;

    public void Init(Player player, List<MasterData.MasterEmoji> emojiList)
    {
        player.UIController.emoji = this;

        for (int i = 0; i < emojiList.Count; ++i)
        {
            GameObject prefab = Singleton<ResourceManager>.Instance.LoadAsset<GameObject>(emojiList[i].Prefab_AssetBundleName, emojiList[i].Prefab, LoadedAssetType.UIElement);

            // A missing prefab is skipped, so the later emojis move down one index in _emojiList.
            if ( null == prefab )
                continue;

            GameObject emoji = PluginUtil.Instantiate(prefab, transform);
            emoji.SetActive(false);
            _emojiList.Add(emoji);
        }
    }

    public void PlayEmoji(int emojiID)
    {
        if (false == Singleton<Option>.Instance.enableEmoticon)
            return;

        // Indices at or past the list end are logged and ignored.
        if (_emojiList.Count <= emojiID)
        {
            Debug.LogErrorFormat("EMOJI - Invalid ID : {0}", emojiID);
            return;
        }

        // A new emoji cuts the running one short and hides it.
        StopAllCoroutines();
        for (int i = 0; i < _emojiList.Count; ++i)
            _emojiList[i].SetActive(false);
        StartCoroutine(PlayCoroutine(emojiID));
    }

    IEnumerator PlayCoroutine(int emojiID)
    {
        _emojiList[emojiID].SetActive(true);
        // The instantiated emoji must carry a PlayMakerFSM; it gets the "PlaySound" event each
        // time it is shown.
        _emojiList[emojiID].GetComponent<PlayMakerFSM>().SendEvent("PlaySound");
        yield return new WaitForSeconds(timeDuration);
        _emojiList[emojiID].SetActive(false);
    }
}
