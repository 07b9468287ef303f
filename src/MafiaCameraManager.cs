/*
 * Scene-wide camera registry, reached through the singleton Instance. Plain cameras are kept by
 * GameObject name, filled by RegisterCamera or lazily by FindCamera. MafiaCameraBase cameras are
 * kept by MafiaCustomCameraType, and the type-based enable and move methods treat that type as bit
 * flags. FocusOut redirects every camera named in focusOutList into a pooled render texture shown
 * through focusOutCamera; FocusIn undoes this and returns the texture to the pool, so the two
 * calls go in pairs. Clear empties all three collections.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Singleton;

public class MafiaCameraManager : Singleton.Singleton<MafiaCameraManager> {

	public MafiaFocusOutCamera focusOutCamera;
	public List<string> focusOutList;
	RenderTarget focusOutTarget = null;

	Dictionary<string, Camera> cameraPool = new Dictionary<string, Camera>();
	Dictionary<MafiaCustomCameraType, MafiaCameraBase> mafiaCameraPool = new Dictionary<MafiaCustomCameraType, MafiaCameraBase>();
	List<Camera> disabledCamera = new List<Camera>();

	public RenderTexture FocusOutTexture{
		get{
			// Lazily takes a texture from RenderTargetPool and hands it to focusOutCamera; it is
			// reused until FocusIn returns it and clears the field.
			if(null == focusOutTarget)
			{
				focusOutTarget = RenderTargetPool.GetRenderTexture();
				focusOutCamera.UpdateRenderTexture(focusOutTarget.renderTexture);
			}
			return focusOutTarget.renderTexture;
		}
	}
	
	public Camera FindCamera(string gameobjctName)
	{
		if (cameraPool.ContainsKey(gameobjctName))
		{
			return cameraPool[gameobjctName];
		}
		
		// LinQ로 하면 느리니 일단 이렇게 구현
		Camera[] cams = Camera.allCameras;
		// The first camera with a matching name is cached, so later calls with that name skip both
		// searches.
		for (int i = 0; i < cams.Length; i++) {
			if (cams[i].name == gameobjctName) {
				cameraPool.Add(gameobjctName, cams[i]);
				return cams[i];
			}
		}
		
		// 네이밍이 다른 개체 #1
		GameObject[] list = GameObject.FindGameObjectsWithTag("Camera");
		// Camera.allCameras lists only enabled cameras, so this tag search can still find an
		// active object tagged Camera whose Camera component is disabled.
		for (int i = 0; i < list.Length; i++) {
			if (list[i].name == gameobjctName) {
				Camera cam = list[i].GetComponent<Camera>();
				cameraPool.Add(gameobjctName, cam);
				return cam;
			}
		}
		
		return null;
	}
	
	public Camera FindCamera(MafiaCustomCameraType camType)
	{
		if (mafiaCameraPool.ContainsKey(camType))
		{
			return mafiaCameraPool[camType].GetComponent<Camera>();
		}
		
		return null;
	}

	public MafiaCameraBase FindMafiaCamera(MafiaCustomCameraType camType)
	{
		if (mafiaCameraPool.ContainsKey(camType))
		{
			return mafiaCameraPool[camType];
		}
		
		return null;
	}
	
	public GameObject CameraEnable(string gameobjctName, bool enable)
	{
		Camera cam = FindCamera(gameobjctName);
		
		if (null != cam)
		{
			cam.enabled = enable;
			return cam.gameObject;
		}

		return null;
	}

	public void RegisterCamera(string camName, Camera cam)
	{
		if (cameraPool.ContainsKey(camName))
		{
			cameraPool[camName] = cam;
		}
		else
		{
			cameraPool.Add(camName, cam);
		}
	}

	public void RegisterCamera(MafiaCustomCameraType camType, MafiaCameraBase cam)
	{
		if (mafiaCameraPool.ContainsKey(camType))
		{
			mafiaCameraPool[camType] = cam;
		}
		else
		{
			mafiaCameraPool.Add(camType, cam);
		}
	}

	public void FocusOut()
	{
		focusOutCamera.gameObject.SetActive(true);

		for (int i = 0; i < focusOutList.Count; ++i)
		{
			Camera cam = FindCamera(focusOutList[i]);
			
			if (null != cam)
			{
				cam.targetTexture = FocusOutTexture;
			}
		}
	}
	
	public void FocusIn()
	{
		focusOutCamera.gameObject.SetActive(false);
		
		for (int i = 0; i < focusOutList.Count; ++i)
		{
			Camera cam = FindCamera(focusOutList[i]);
			
			if (null != cam)
			{
				cam.targetTexture = null;
			}
		}

		// Runs after every listed camera is detached from the texture; clearing the field makes
		// the next FocusOut take a new one from the pool.
		RenderTargetPool.RestoreRenderTexture(focusOutTarget);
		focusOutTarget = null;

		focusOutCamera.ReleaseRenderTexture();
	}

	public void CameraEnable(MafiaCustomCameraType type, bool value)
	{
		foreach (var item in mafiaCameraPool)
		{
			// An entry matches when all of its flag bits are in type: asking for A|B toggles both
			// A and B cameras, and an entry whose key is 0 matches any request.
			if((type & item.Key) == item.Key)
			{
				item.Value.gameObject.SetActive(value);
			}
		}
	}
	
	public void CameraMove(MafiaCustomCameraType type, Transform target, float time)
	{
		foreach (var item in mafiaCameraPool)
		{
			if((type & item.Key) == item.Key)
			{
				Hashtable ht = new Hashtable();
				ht.Add("ease", LeanTweenType.easeInOutCirc);
				// Cancelling first keeps earlier tweens on the object from competing with the new
				// move and rotate, which both use easeInOutCirc over time seconds toward the
				// target's world position and Euler angles.
				LeanTween.cancel(item.Value.gameObject);
				LeanTween.move(item.Value.gameObject, target.position, time, ht);
				LeanTween.rotate(item.Value.gameObject, target.eulerAngles, time, ht);
			}
		}
	}
	
	public void TurnOffAllCameraWithoutUI()
	{
		Camera[] cams = Camera.allCameras;
		for (int i = 0; i < cams.Length; ++i)
		{
			// Only cameras enabled right now are listed, and the two UI cameras are matched by
			// exact name; each camera turned off here is recorded for TurnOnAllDisabledCamera.
			if (cams[i].name != "UICamera" && cams[i].name != "UICamera3D")
			{
				cams[i].enabled = false;
				disabledCamera.Add(cams[i]);
			}
		}
	}

	public void TurnOnAllDisabledCamera()
	{
		for (int i = 0; i < disabledCamera.Count; ++i)
		{
			// Destroyed cameras compare equal to null in Unity and are skipped; the list is then
			// emptied so a later call does not enable them again.
			if (null != disabledCamera[i])
			{
				disabledCamera[i].enabled = true;
			}
		}

		disabledCamera.Clear();
	}

	public void Clear()
	{
		cameraPool.Clear();
		mafiaCameraPool.Clear();
		disabledCamera.Clear();
	}

}
