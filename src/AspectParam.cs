/*
 * Serializable per-aspect-ratio transform values that AspectRepositioner picks from by ratio.
 */
using System;
using UnityEngine;

[Serializable]
public class AspectParam
{
  public Vector3 position = Vector3.zero;
  public Vector3 eulerAnagles = Vector3.zero;
  public Vector3 scale = Vector3.one;
  public float aspect;
  public bool isDefault;
}
