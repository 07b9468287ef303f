/*
 * Turns drags on this NGUI widget into aim movement on the scene's UserAimControlPad, scaled by
 * screen DPI, the sensitivity option and the current zoom. NGUI calls OnPress, OnDragStart, OnDrag
 * and OnDragEnd, which switch aiming on and off and feed scaled deltas into the pad's aim. Update
 * then places the button at the pad's aim converted back to local units, and lets the aim decay
 * while no drag is active. ZoomOn and ZoomOff change the scaling that later drags use.
 */
using UnityEngine;
using Singleton;

public class AimButton : MonoBehaviour
{
  public GameObject followTouchPoint;

  private Vector3 _origin;
  private bool _aim;
  private UserAimControlPad _pad;
  /// <summary>
  /// Factor that turns raw drag pixels into aim units, as set by UpdateDpiDelta; it is never below
  /// 0.001.
  /// </summary>
  private float _dpiDelta;
  private UICamera _uicam;
  private float _lastSensitivity;
  private bool _zoomed;
  private Vector2 _dragVector = Vector2.zero;
  private float _dragDistSqr;
  private float _zoomRatio = 1f;

  public float zoomOffset = 1f;

  public float GetDragDistSqr() { return _dragDistSqr; }

  public Vector2 GetDragVector() { return _dragVector; }

  private void Start()
  {
    // Builds the scale before any drag, since OnDrag and Update both use _dpiDelta.
    UpdateDpiDelta(Singleton<Option>.Instance.Sensitivity);
    this._uicam = UICamera.eventHandler;
    this._pad = FindObjectOfType<UserAimControlPad>();
    // Rest position; Update offsets the button from here by the pad's aim.
    this._origin = this.transform.localPosition;
    if (Singleton<Option>.Instance.aimType == Option.AimType.AUTO)
      this.enabled = false;
    // Movement comes from Update, not from NGUI's drag component, so that component is switched
    // off.
    this.GetComponent<UIDragObject>().enabled = false;
    if (this.followTouchPoint)
      this.followTouchPoint.SetActive(false);
  }

  private void OnDisable()
  {
    this._aim = false;
  }

  private void Update()
  {
    if (this._pad == null)
    {
      this._pad = FindObjectOfType<UserAimControlPad>();
    }
    else
    {
      // While no drag is active, the aim shrinks to 70% each frame, so (1, 0) falls to about
      // (0.03, 0) after ten frames.
      if (!this._aim)
        this._pad.Aim(this._pad.aim * 0.7f);
      // Dividing by _dpiDelta reverses the drag scaling in OnDrag, so the button follows the
      // finger. For example, aim 0.15 with _dpiDelta 0.15 moves it 1 unit.
      this.gameObject.transform.localPosition = this._pad.aim * (1f / this._dpiDelta) + this._origin;
    }
  }

  private void OnDrag(object delta)
  {
    if (this._pad == null)
      this._pad = FindObjectOfType<UserAimControlPad>();
    Vector2 dragDelta = (Vector2) delta;
    if (!this._zoomed)
      dragDelta *= this._dpiDelta;
    else {
      // When zoomed, the delta is also scaled by the zoom ratio and by ZoomSensitivity read as a
      // percentage.
      dragDelta *= this._dpiDelta * this._zoomRatio * Singleton<Option>.Instance.ZoomSensitivity * 0.01f;
      if (Singleton<GameManager>.Instance.inGameUI)
        Singleton<GameManager>.Instance.inGameUI.screenEffectManager.OnDrag(dragDelta);
    }
    if (this._pad != null && this._aim)
      this._pad.Aim(new Vector3(dragDelta.x, dragDelta.y, 0.0f) + this._pad.aim);
    if (this._aim) {
      // Running totals reset in OnDragStart, readable through GetDragDistSqr and GetDragVector.
      this._dragDistSqr += dragDelta.sqrMagnitude;
      this._dragVector += dragDelta;
    }
    if (this.followTouchPoint != null)
      this.followTouchPoint.transform.position = UICamera.currentCamera.ScreenToWorldPoint(new Vector3(UICamera.currentTouch.pos.x, UICamera.currentTouch.pos.y, 0.0f));
  }

  private void OnPress(bool isPressed)
  {
    if (isPressed)
    {
      if (SystemInfo.deviceType == DeviceType.Handheld)
        this.oldThreshold = this._uicam.touchDragThreshold;
      else
        this.oldThreshold = this._uicam.mouseDragThreshold;
      // Threshold 1 makes drags start almost at once while pressed. The device-specific value
      // saved above is written back to both thresholds on release.
      this._uicam.mouseDragThreshold = this._uicam.touchDragThreshold = 1f;
    }
    else
    {
      this._uicam.touchDragThreshold = this._uicam.mouseDragThreshold = this.oldThreshold;
    }
    this._aim = isPressed;
    if ((double) this._lastSensitivity != (double) Singleton<Option>.Instance.Sensitivity)
      this.UpdateDpiDelta(Singleton<Option>.Instance.Sensitivity);
  }

  private void UpdateDpiDelta(float sensitive)
  {
    this._lastSensitivity = sensitive;
    this._dpiDelta = Screen.dpi;
    // With dpi 326 and sensitivity 50 this gives 50/326 ≈ 0.153. If Unity reports dpi 0, it falls
    // back to 50 × 0.01 = 0.5.
    this._dpiDelta = (double) this._dpiDelta != 0.0 ? 1f / this._dpiDelta * sensitive : sensitive * 0.01f;
    this._dpiDelta = Mathf.Max(1f / 1000f, this._dpiDelta);
  }

  private void OnDragStart()
  {
    this._aim = true;
    this._dragDistSqr = 0f;
    this._dragVector = Vector2.zero;
    if (this.followTouchPoint != null)
      this.followTouchPoint.gameObject.SetActive(true);
  }

  private void OnDragEnd() {
    this._aim = false;
    if (this.followTouchPoint != null)
      this.followTouchPoint.gameObject.SetActive(false);
  }

  public void ZoomOn(float ratio) {
    this._zoomed = true;
    // A ratio of 4 with zoomOffset 1 gives 0.25, so zoomed drags move the aim a quarter as far.
    this._zoomRatio = (1f / ratio) * this.zoomOffset;
  }

  public void ZoomOff() {
    this._zoomed = false;
    this._zoomRatio = 1f;
  }

  private float oldThreshold;
}
