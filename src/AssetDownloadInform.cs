/*
 * Holds a UILabel field, and its Update is empty, so the component adds no behaviour.
 */
using UnityEngine;

public class AssetDownloadInform : MonoBehaviour
{
  public UILabel label;

  private void Update()
  {
  }
}
