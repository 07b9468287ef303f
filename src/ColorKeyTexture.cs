/*
 * Builds a recoloured copy of a texture and puts it on renderers. Each mask texture marks an area,
 * and pixels in that area are multiplied by a matching colour. The result goes into a copy of the
 * base material. That copy replaces the base material on the target renderers, or on any child
 * renderer still using the base material.
 */
using UnityEngine;

public class ColorKeyTexture : MonoBehaviour {
    public Material baseMat;
    public Material resultMat;
    public Texture2D texx;
    public Texture2D result;
    public Color[] colors;
    private Color[] oldColors;
    public Texture2D[] alphaTex;
    public BetterList<Renderer> targets = new BetterList<Renderer>();

    /// <summary>
    /// Each call creates a new texture and material. Pixel i of texx maps to (i % width, i /
    /// width). For example, with width 4, i=9 gives x=1 and y=2. That point is read in each mask
    /// using the mask's own width, so every mask must be at least as large as texx. colors[j] pairs
    /// with alphaTex[j].
    /// </summary>
    void UpdateTexture() {
        result = new Texture2D(texx.width,texx.height);
        resultMat = new Material(baseMat);
        Color[] oriColors = texx.GetPixels();

        BetterList<Color[]> alphas = new BetterList<Color[]>();
        for (int i = 0; i < alphaTex.Length; ++i) {
            alphas.Add(alphaTex[i].GetPixels());
        }

        for (int i = 0; i < oriColors.Length; ++i) {
            int x = i % texx.width;
            int y = i / texx.width;
            for (int j = 0; j < alphas.size; ++j) {
                // If several masks cover the same pixel, their colours are multiplied together.
                if (alphas[j][x + alphaTex[j].width * y].a > 0.2f) {
                    oriColors[i] *= colors[j];
                }
            }
        }

        result.SetPixels(oriColors);
        result.Apply();
        resultMat.mainTexture = result;

        // Renderers are gathered only while the list is empty, so renderers that were set up by
        // hand are kept.
        if (targets.size == 0) {
            Renderer[] rds = GetComponentsInChildren<Renderer>();
            for (int i = 0; i < rds.Length; ++i) {
                if (rds[i].sharedMaterial == baseMat) {
                    targets.Add(rds[i]);
                }
            }
        }

        for (int i = 0; i < targets.size; ++i) {
            targets[i].sharedMaterial = resultMat;
        }
    }

    void OnEnable() {
        // The texture is rebuilt on enable only while no targets are known. Once renderers have
        // been found, enabling the object again does not rebuild it.
        if (targets.size == 0) {
            UpdateTexture();
        }
    }

    /// <summary>
    /// Two arrays count as equal if they are the same reference, or if they have the same length
    /// and matching elements in order. If only one of them is null, they are not equal.
    /// </summary>
    public bool ByteArraysEqual(Color[] b1, Color[] b2) {
        if (b1 == b2) return true;
        if (b1 == null || b2 == null) return false;
        if (b1.Length != b2.Length) return false;
        for (int i = 0; i < b1.Length; i++) {
            if (b1[i] != b2[i]) return false;
        }
        return true;
    }
}
