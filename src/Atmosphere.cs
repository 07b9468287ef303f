/*
 * Picks a random sky index from 0 up to, not including, skys.Length on Awake, also in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Atmosphere : MonoBehaviour
{
  public Color[] fogColor;
  public Material[] skys;
  public int index;

  private void Awake() {
    this.index = Random.Range(0, this.skys.Length);
  }
}
