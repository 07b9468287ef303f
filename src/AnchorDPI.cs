/*
 * Keeps the anchor's pixelOffset equal to RealOffset times screen DPI, skipping it whenever DPI
 * reads zero.
 */
using UnityEngine;

public class AnchorDPI : UIAnchor
{
  public Vector2 RealOffset;

  private void OnEnable()
  {
    if ((double) Screen.dpi == 0.0)
      return;
    this.pixelOffset = this.RealOffset * Screen.dpi;
  }

  private void Update()
  {
    if ((double) Screen.dpi == 0.0)
      return;
    this.pixelOffset = this.RealOffset * Screen.dpi;
  }
}
