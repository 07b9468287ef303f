/*
 * Carries one image name, copied unchanged from the given map name.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingPagePopupData {
    public string imageName;
    public LoadingPagePopupData(string mapName) {
        imageName = mapName;
    }
}
