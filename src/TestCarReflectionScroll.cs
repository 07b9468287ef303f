/*
 * Scrolls the _ReflectionMap texture offset on every target renderer's material by speedX and
 * speedY units per second. Start caches a material instance for each renderer, and Update then
 * shifts it each frame.
 */
using UnityEngine;

public class TestCarReflectionScroll : MonoBehaviour {

	public float speedX;
	public float speedY;
	public MeshRenderer[] targetRenderer;
	private Vector2 offset;
	private Material[] materials;

	void Start () {
		materials = new Material[targetRenderer.Length];
		for(int i = 0; i < targetRenderer.Length; ++i){
			materials[i] = targetRenderer[i].material;
		}
	}
	
	void Update () {
		offset.x += Time.deltaTime * speedX;
		offset.y += Time.deltaTime * speedY;

		for (int i = 0; i < targetRenderer.Length; ++i) {
			materials [i].SetTextureOffset ("_ReflectionMap", offset);
		}
	}
}
