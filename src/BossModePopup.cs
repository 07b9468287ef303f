/*
 * Shows a boss-mode backdrop by borrowing the BattlePlayerBackPanel found on the supplied panel
 * object. Its back UI is parented to the cinematic camera and moved onto the first render layer,
 * while that camera's culling mask is narrowed to the data's layer names. OnOpenEnd sets the
 * camera before the panel because _SetPanelData returns early without a camera, then closes the
 * popup if there is no panel. OnCloseEnd restores the saved culling mask and the panel's layers,
 * activity and parents.
 */
using System;
using Singleton;
using UnityEngine;

public class BossModePopup : PopupBase
{
	public BattlePlayerBackPanel battlePlayerBackPanel;
	
	private BossModePopupData _data;
	private Camera _camera;
	private int _preCullMask = 0;
	private Transform _backParent = null;
		
	public override void OnOpenEnter(object data, Action callback)
	{
		// Returns a back panel left from an earlier opening to its own parent before the field is
		// overwritten.
		_resetPopupData();
		_data = data as BossModePopupData;
		
		// panel Data 에서 battlePlayerBackPanel 의 있을 부분으로 대력.
		battlePlayerBackPanel = _data.panelObj.GetComponent<BattlePlayerBackPanel>();
		callback();
	}
	
	public override void OnOpenEnd()
	{
		_SetCamera();
		_SetPanelData();
		_ExceptionClose();
	}
	
	public override void OnCloseEnter() 
	{
		base.OnCloseEnter();
	}
	
	public override void OnCloseEnd()
	{
		_ResetCamera();
		_ResetPanelData();
	}

	private void _resetPopupData()
	{
		if(battlePlayerBackPanel != null)
		{
			battlePlayerBackPanel.ResetParent();
		}
	}
	
	private void _SetPanelData()
	{
		if(_camera == null || panel == null)
			return;
		
		// Remembered so _ResetPanelData can put the back panel back under its original parent.
		_backParent = panel.transform;
		battlePlayerBackPanel.gameObject.SetActive(true);
		battlePlayerBackPanel.BackUI.gameObject.SetActive(true);
		
		battlePlayerBackPanel.transform.parent = transform;
		battlePlayerBackPanel.BackUI.transform.parent = _camera.transform;
		
		battlePlayerBackPanel.BackUI.SetLayerRecursive(LayerMask.NameToLayer(_data.renderLayerName01));
		battlePlayerBackPanel.frontUI.SetLayerRecursive(LayerMask.NameToLayer("NGUI"));
		
		battlePlayerBackPanel.transform.InitLocalTransform();
		battlePlayerBackPanel.BackUI.transform.InitLocalTransform();
	}
	
	private void _SetCamera()
	{
		_camera = Singleton<GameManager>.Instance.cameraManager.CinematicCamera;
		if(_camera != null)
		{
			// Saved before being overwritten so _ResetCamera can restore it on close.
			_preCullMask = _camera.cullingMask;
			_camera.cullingMask = PluginUtil.GetLayerMask(_data.renderLayerName01, _data.renderLayerName02, _data.renderLayerName03, _data.renderLayerName04);
		}
	}
	
	private void _ResetCamera()
	{
		if(_camera != null)
		{
			_camera.cullingMask = _preCullMask;
		}
	}

	private void _ResetPanelData()
	{
		battlePlayerBackPanel.BackUI.SetLayerRecursive(LayerMask.NameToLayer("NGUI"));
		battlePlayerBackPanel.gameObject.SetActive(false);
		battlePlayerBackPanel.transform.parent = _backParent;
		battlePlayerBackPanel.BackUI.transform.parent = panel.transform;
		battlePlayerBackPanel.frontUI.transform.parent = panel.transform;
		panel.transform.InitLocalTransform();
	}
	
	private void _ExceptionClose()
	{
		if(panel == null)
		{
			Close();
		}
	}
}
