/*
 * Makes a GUITexture act as a button. Each frame the mouse position is tested against its screen
 * rectangle to switch between hover and normal colors, and a left click sends Callback to
 * Receiver.
 */
using UnityEngine;

public class CFX_Demo_GTButton : MonoBehaviour
{
    public Color NormalColor;
    public Color HoverColor;
    public string Callback;
    public GameObject Receiver;
    private Rect CollisionRect;
    private bool Over;

    private GUITexture _guiTexture;

    public CFX_Demo_GTButton() {
        this.NormalColor = new Color32(128, 128, 128, 128);
        this.HoverColor = new Color32(128, 128, 128, 128);
    }

    private void Awake() {
        _guiTexture = GetComponent<GUITexture>();
        // The hit area is computed only once from the main camera, so if the texture moves or the
        // screen is resized afterwards, the rectangle no longer matches.
        this.CollisionRect = this._guiTexture.GetScreenRect(Camera.main);
    }

    private void Update() {
        if (this.CollisionRect.Contains(Input.mousePosition)) {
            this._guiTexture.color = this.HoverColor;
            if (Input.GetMouseButtonDown(0)) {
                this.OnClick();
            }
        } else {
            this._guiTexture.color = this.NormalColor;
        }
    }

    private void OnClick() {
        Receiver.SendMessage(this.Callback);
    }
}
