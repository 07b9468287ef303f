/*
 * Test scene driver that loads the CSV tables on start and opens a StoryPopup for story's name
 * with the tag "test".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PopupTestController : MonoBehaviour {

    public GameObject story;
    PopupBase controlledPopup = null;

    // Use this for initialization
    void Start () {
        Singleton.Singleton<CSVManager>.Instance.LoadTables();

        CreatePopup();
    }

    void CreatePopup()
    {
        PopupManager.Open<StoryPopup>(new StoryPopupData(story.name, "test"));
    }

	// Update is called once per frame
	void Update ()
    {
    }

    IEnumerator CreatePopups()
    {
        yield return new WaitForSeconds(5f);
        _CreatePopups();
        // Starting a fresh copy after each five-second wait opens a TestPopup every five seconds
        // for as long as the coroutine keeps running.
        StartCoroutine(CreatePopups());
    }

    void _CreatePopups()
    {
        PopupManager.Open<TestPopup>();
    }

    void _OnOpenPopup(PopupBase popup)
    {
        controlledPopup = popup;
    }
}
