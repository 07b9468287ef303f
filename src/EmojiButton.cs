/*
 * Emoji picker for the local player. SetUserPlayer fills a grid with one cell per emoji and keeps
 * the cells. ToggleEmojiButtons opens or closes the grid. DisableEmojiButtons closes it and turns
 * off every cell's button for timeButtonCool seconds. The enable and disable callbacks keep the
 * buttons matching the object's state. Deactivating the object stops the cooldown coroutine, and
 * reactivation re-enables the buttons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MasterData;

public class EmojiButton : MonoBehaviour
{
    public GridBase buttonGrid;

    public UISprite spriteEmojiButton;

    public float timeButtonCool;

    private MAFIA.Player userPlayer;

    List<EmojiButtonCell> _emojiButtonCellList = new List<EmojiButtonCell>();

    public void OnDisable()
    {
        _DisableEmojiButtons();
    }

    public void OnEnable()
    {
        _EnableEmojiButtons();
    }

    public void SetUserPlayer(MAFIA.Player player, List<MasterData.MasterEmoji> emojiList)
    {
        userPlayer = player;

        buttonGrid.ClearChilds();
        List<EmojiButtonCellData> dataList = new List<EmojiButtonCellData>();
        for (int i = 0; i < emojiList.Count; ++i)
        {
            // The loop index is the emoji index later sent by each cell, so it matches the order
            // of emojiList.
            dataList.Add(new EmojiButtonCellData(i, userPlayer, emojiList[i]));
        }
        buttonGrid.AddCells(dataList);
        buttonGrid.ResetPosition();

        EmojiButtonCell cell = null;
        for (int i = 0; i < buttonGrid.cellList.Count; ++i)
        {
            cell = buttonGrid.cellList[i] as EmojiButtonCell;
            if( null != cell )
                _emojiButtonCellList.Add(cell);
        }
        
        // The grid starts closed; ToggleEmojiButtons opens it.
        buttonGrid.gameObject.SetActive(false);
    }

    public void ShowUI(bool show)
    {
        gameObject.SetActive(show);
        spriteEmojiButton.gameObject.SetActive(show);
    }

    public void ToggleEmojiButtons()
    {
        buttonGrid.gameObject.SetActive(!buttonGrid.gameObject.activeSelf);
        // The toggle sprite is dimmed to 0.3 while the grid is open and set to 0.7 while it is
        // closed.
        spriteEmojiButton.alpha = buttonGrid.gameObject.activeSelf ? 0.3f : 0.7f;
    }

    public void DisableEmojiButtons()
    {
        buttonGrid.gameObject.SetActive(false);
        spriteEmojiButton.alpha = 0.7f;

        StartCoroutine(_CoolEmojiButtons());
    }

    IEnumerator _CoolEmojiButtons()
    {
        _DisableEmojiButtons();

        yield return new WaitForSeconds(timeButtonCool);

        _EnableEmojiButtons();
    }

    private void _DisableEmojiButtons()
    {
        for (int i = 0; i < _emojiButtonCellList.Count; ++i )
        {
            _emojiButtonCellList[i].SetEnable(false);
        }
    }

    private void _EnableEmojiButtons()
    {
        for (int i = 0; i < _emojiButtonCellList.Count; ++i)
        {
            _emojiButtonCellList[i].SetEnable(true);
        }
    }
}
