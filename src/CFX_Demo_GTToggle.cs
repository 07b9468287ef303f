/*
 * Makes a GUITexture act as an on/off toggle. Its screen rectangle is taken once in Awake, and
 * each frame the mouse is tested against it. A left click flips State and sends Callback to
 * Receiver. UpdateTexture then picks the hover or normal texture and tints it and any child label
 * according to State.
 */
using UnityEngine;

public class CFX_Demo_GTToggle : MonoBehaviour
{
    public Color NormalColor;
    public Color DisabledColor;
    public Texture Normal;
    public Texture Hover;
    public string Callback;
    public bool State;
    public GameObject Receiver;
    private Rect CollisionRect;
    private bool Over;
    private GUIText Label;

    private GUITexture _guiTexture;

    public CFX_Demo_GTToggle() {
        this.NormalColor = new Color32(128, 128, 128, 128);
        this.DisabledColor = new Color32(128, 128, 128, 48);
        this.State = true;
    }

    private void Awake() {
        _guiTexture = GetComponent<GUITexture>();
        this.CollisionRect = this._guiTexture.GetScreenRect(Camera.main);
        this.Label = this.GetComponentInChildren<GUIText>();
        this.UpdateTexture();
    }

    private void Update() {
        if (this.CollisionRect.Contains(Input.mousePosition)) {
            this.Over = true;
            if (Input.GetMouseButtonDown(0))
                this.OnClick();
        } else {
            this.Over = false;
            // This color is overwritten by UpdateTexture later in the same frame, so the tint
            // shown always follows State.
            this._guiTexture.color = this.NormalColor;
        }
        this.UpdateTexture();
    }

    private void OnClick() {
        this.State = !this.State;
        Receiver.SendMessage(this.Callback);
    }

    private void UpdateTexture() {
        Color color = this.State ? this.NormalColor : this.DisabledColor;
        if (this.Over)
            this._guiTexture.texture = this.Hover;
        else
            this._guiTexture.texture = this.Normal;
        this._guiTexture.color = color;
        if (this.Label != null)
            this.Label.color = color * 1.75f;
    }
}
