/*
 * Sets this object's local position, rotation and scale once on Awake from the AspectParam whose
 * aspect matches the screen, or from the default entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AspectRepositioner : MonoBehaviour
{
  public List<AspectParam> aspectParams = new List<AspectParam>();

  private void Awake()
  {
    AspectParam aspectParam = this._FindParam(Screen.width, Screen.height);
    if (aspectParam == null)
      return;
    this.transform.localPosition = aspectParam.position;
    this.transform.localEulerAngles = aspectParam.eulerAnagles;
    this.transform.localScale = aspectParam.scale;
  }

  private AspectParam _FindParam(int widh, int height) {
    float aspect = (float) widh / (float) height;
    // Takes the first entry in list order within 0.05 of the screen ratio. A 1920×1080 screen
    // (1.778) matches an entry of 1.78.
    AspectParam aspectParam = this.aspectParams.Find(p => (double) Mathf.Abs(p.aspect - aspect) < 0.05000000074505806);
    if (aspectParam == null) {
        // Without a match, the first entry flagged isDefault is used. If there is none, the result
        // is null and Awake leaves the transform unchanged.
        return this.aspectParams.Find(p => p.isDefault == true);
    }
    return aspectParam;
  }
}
