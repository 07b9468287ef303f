using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class RestartGameSecenController : MonoBehaviour
{
    public void Start()
    {
        // simpleRestart keeps loaded managers and just returns to the title; otherwise everything
        // is torn down and the game boots again.
        if(CEO.Instance.simpleRestart)
        {
            RestartGame();
        }
        else
        {
            ForceRestartGame();
        }
    }

    public void ForceRestartGame()
    {
        //DontDestory 로 불리는 것들도 다 날릴 필요가 있어서 일일이 수기로 Instnace 를 제거함.
        TimeManager.Instance.ResetTime();

        GameDataManager.ClearCache();

        AssetPool.Instance.ClearAllLoadedAsset();
        // Pooled assets are cleared before their bundles are unloaded.
        ResourceManager.Instance.UnloadAssetBundleAll();

        RenderTargetPool.Instance.ClearAll();
        LocalUIRoot.Instance.ClearAll();

        PlatformManager.Instance.LogoutPlatform();

        // GC 전에 현재 열린 씬에 있는 Singleton 들은 OnDestroy() 가 호출되지 않는다.
        DontDestroyOnLoad[] dontDestroyOnLoadArray = FindObjectsOfType<DontDestroyOnLoad>();
        // DestroyImmediate removes them right now, before GC and the Bootstrap load, so no old
        // singleton carries over.
        foreach (var obj in dontDestroyOnLoadArray)
        {
            DestroyImmediate(obj.gameObject);
        }

        GC.Collect();
        // Going back to Bootstrap restarts the whole startup chain, which rebuilds the singletons.
        SceneManager.LoadScene("Bootstrap");
    }

    public void RestartGame()
    {
        TimeManager.Instance.ResetTime();
        SoundManager.Instance.BGM.FadeOutBGM();

        // 전체 팝업 Clear, 다른 곳에서 멈춘 팝업 제거
        CEO.Instance.popupManager.ClearAll();

        NotificationManager.Instance.SetNotificationStop(true);
        SystemAlarmManager.Instance.SetDisableAlarm(true);
        GC.Collect();

        mfSceneManager.Instance.ChangeScene(SCENE_TYPE.SCENE_TITLE);
    }
}
