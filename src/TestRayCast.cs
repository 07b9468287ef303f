/*
 * Editor context-menu raycast probes. Two of them cast through the camera from screen point (0,0),
 * the bottom-left corner, and log the elapsed realtime. FireFront casts along the forward axis,
 * records the segment for a gizmo and marks the texel it hits.
 */
using UnityEngine;

public class TestRayCast : MonoBehaviour {
	private Vector3 from;
	private Vector3 to;

	[ContextMenu("Fire")]
	public void FireRay()
	{
		Camera cam = GetComponent<Camera> ();
		Ray ray = cam.ScreenPointToRay (Vector3.zero);

		RaycastHit hitInfo;
		float start = Time.realtimeSinceStartup;
		// The elapsed time is logged once on a hit and again at the end, both measured from the
		// same start.
		if (Physics.Raycast (ray, out hitInfo, 10000f, PluginUtil.GetLayerMask("Default"))) {
			MafiaDebug.Debug.Log ("ray time hitted :" + (Time.realtimeSinceStartup - start).ToString());
		}

		MafiaDebug.Debug.Log ("ray time end :" + (Time.realtimeSinceStartup - start).ToString());
	}

	[ContextMenu("FireEmpty")]
	public void FireEmpty()
	{
		Camera cam = GetComponent<Camera> ();
		Ray ray = cam.ScreenPointToRay (Vector3.zero);
		
		RaycastHit hitInfo;
		float start = Time.realtimeSinceStartup;
		if (Physics.Raycast (ray, out hitInfo, 10000f, PluginUtil.GetLayerMask("NGUI"))) {
			MafiaDebug.Debug.Log ("ray time hitted :" + (Time.realtimeSinceStartup - start).ToString());
		}
		
		MafiaDebug.Debug.Log ("ray time end :" + (Time.realtimeSinceStartup - start).ToString());
	}

	[ContextMenu("FireFront")]
	public void FireFront() {
		Ray ray = new Ray (transform.position, transform.forward);
		RaycastHit hitInfo;
		float start = Time.realtimeSinceStartup;
		if (Physics.Raycast (ray, out hitInfo, 10000f, PluginUtil.GetLayerMask("NGUI"))) {
			from = ray.origin;
			to = hitInfo.point;

			if(hitInfo.collider is MeshCollider)
			{
				MafiaDebug.Debug.Log("UV Texture coord : " + hitInfo.textureCoord.ToString());
				Renderer ren = hitInfo.transform.GetComponent<Renderer>();
				if(ren != null)
				{
					Texture2D tex = ren.sharedMaterial.mainTexture as Texture2D;
					if(tex != null)
					{
						Vector2 p = hitInfo.textureCoord;
						// Scales the UV to pixels; e.g. (0.5, 0.25) on a 256x256 texture marks
						// pixel (128, 64). SetPixel needs a readable texture, and Apply uploads
						// the change.
						tex.SetPixel((int)(p.x * tex.width), (int)(p.y * tex.height), Color.black);
						tex.Apply ();
					}
				}
			}
		} else {
			from = ray.origin;
			// On a miss, the gizmo shows the full 10000-unit ray.
			to = ray.origin + ray.direction * 10000f;
		}
	}

	void OnDrawGizmos()
	{
		Gizmos.DrawLine (from, to);
	}
}
