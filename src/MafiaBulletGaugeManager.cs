/*
 * Draws the equipped gun's magazine as a row of bullet icons under one pivot per gun slot, with
 * labels for the current and maximum counts. InitGauge builds both rows from the shooter's guns,
 * and ArrangeBulletGuage rebuilds one row. UpdateGauge shows the matching pivot and paints each
 * icon from the magazine contents. Reload, CancelReload and ReloadEnd animate reloading:
 * magazine-swap guns refill through a coroutine kept in _coroutine_reload so it can be stopped,
 * and per-bullet guns update one icon at a time. Several methods record the last slot touched in
 * _selectedPivot and _selectedGauge, which GetGaugeTransform and PlayBeatAnimation read.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MafiaBulletGaugeManager : MonoBehaviour
{
		public MafiaBulletGauge prefabMachinGun;
		public MafiaBulletGauge prefabShotGun;
		public MafiaBulletGauge prefabPistol;
		public MafiaBulletGauge prefabRifle;

		public UILabel curBulletCnt;
		public UILabel maxBulletCnt;

		public Transform pivotGun1;
		public Transform pivotGun2;

		private Transform _selectedPivot = null;
		/// <summary>
		/// Holds one icon per magazine slot, in left-to-right order; icon i mirrors magazine entry
		/// i.
		/// </summary>
		List<MafiaBulletGauge> _gaugeSlot1 = new List<MafiaBulletGauge> ();
		List<MafiaBulletGauge> _gaugeSlot2 = new List<MafiaBulletGauge> ();
		List<MafiaBulletGauge> _selectedGauge = null;
		Shooter _currentShooter = null;
		public Transform GetGaugeTransform { get { return _selectedPivot; } }

		IEnumerator _coroutine_reload;

		void OnEnable ()
		{
				// Repaints when re-enabled, but only after InitGauge has supplied a shooter that
				// has a selected gun.
				if (null != _currentShooter && null != _currentShooter.gunManager && null != _currentShooter.gunManager.selectedGun) {
						UpdateGauge (_currentShooter.gunManager.selectedGun);
				}
		}

		public void InitGauge (Shooter selectedShooter)
		{
				_currentShooter = selectedShooter;
				// Clears the lists only. Icon objects already under the pivots stay in place,
				// unlike in ArrangeBulletGuage.
				_gaugeSlot1.Clear ();
				_gaugeSlot2.Clear ();
		
				_InitGauge (GunSlot.Slot1);
				// Slot2 runs last, so after this call the selected pivot and list are Slot2's.
				_InitGauge (GunSlot.Slot2);
		}
	
		void _InitGauge (GunSlot slot)
		{
				if (_currentShooter == null || _currentShooter.gunManager == null) {
						return;
				}
		
				Transform selectedPivot;
				List<MafiaBulletGauge> selectedGauge;

				if (slot == GunSlot.Slot1) {
						selectedPivot = pivotGun1;
						selectedGauge = _gaugeSlot1;
				} else if (slot == GunSlot.Slot2) {
						selectedPivot = pivotGun2;
						selectedGauge = _gaugeSlot2;
				} else {
						return;
				}

				// The selection is recorded before the gun check, so an empty slot still becomes
				// the selected one.
				_selectedPivot = selectedPivot;
				_selectedGauge = selectedGauge;
		
				GunBase selectedGun = _currentShooter.gunManager.GetGun (slot);
				if (selectedGun == null) {
						return;
				}

				MafiaBulletGauge prefab = _GetGaugePrefab(selectedGun.gunInfo.category);

				// An unknown category gives no prefab and leaves the row empty.
				if (null != prefab) {
						for (int i = 0; i < selectedGun.magazine.GetMaxMagazineSize (); i++) {
								MafiaBulletGauge bulletGauge = PluginUtil.Instantiate<MafiaBulletGauge> (prefab, selectedPivot);
								selectedGauge.Add (bulletGauge);
						}
			
						int gaugeWidth = prefab.normalBullet.width + prefab.spacing;
						int totalWidth = gaugeWidth * selectedGauge.Count;
						// Icons sit to the left of the pivot. Width 10, spacing 2 and 6 bullets
						// give steps of 12 and positions -72, -60 and so on up to -12.
						int startWidth = -totalWidth;
			
						for (int i = 0; i < selectedGauge.Count; i++) {
								selectedGauge [i].transform.localPosition = new Vector3 (startWidth + (i * gaugeWidth), 0, 0);
						}
				}
		}
	
		public void ArrangeBulletGuage (GunSlot slot)
		{
				if (_currentShooter == null || _currentShooter.gunManager == null) {
						return;
				}
		
				Transform selectedPivot;
				List<MafiaBulletGauge> selectedGauge;

				if (slot == GunSlot.Slot1) {
						selectedPivot = pivotGun1;
						selectedGauge = _gaugeSlot1;
						_gaugeSlot1.Clear ();
				} else if (slot == GunSlot.Slot2) {
						selectedPivot = pivotGun2;
						selectedGauge = _gaugeSlot2;
						_gaugeSlot2.Clear ();
				} else {
						return;
				}

				_selectedPivot = selectedPivot;
				_selectedGauge = selectedGauge;
		
				// Destroy is deferred to the end of the frame, so childCount and the indices stay
				// stable during this loop. The icons created below are not removed by it.
				if (selectedPivot.childCount > 0) {
						for (int i = 0; i < selectedPivot.childCount; i++) {
								Transform trans = selectedPivot.GetChild (i);
								Destroy (trans.gameObject);
						}
				}

				GunBase selectedGun = _currentShooter.gunManager.GetGun (slot);
				if (selectedGun == null) {
						return;
				}
		
				MafiaBulletGauge prefab = _GetGaugePrefab (selectedGun.gunInfo.category);
		
				if (null != prefab) {
						for (int i = 0; i < selectedGun.magazine.GetMaxMagazineSize (); i++) {
								MafiaBulletGauge bulletGauge = PluginUtil.Instantiate<MafiaBulletGauge> (prefab, selectedPivot);
								selectedGauge.Add (bulletGauge);
						}
			
						int gaugeWidth = prefab.normalBullet.width + prefab.spacing;
						int totalWidth = gaugeWidth * selectedGauge.Count;
						int startWidth = -totalWidth;
			
						for (int i = 0; i < selectedGauge.Count; i++) {
								selectedGauge [i].transform.localPosition = new Vector3 (startWidth + (i * gaugeWidth), 0, 0);
						}
				}
		}
	
		MafiaBulletGauge _GetGaugePrefab (string category)
		{
				// Maps the category string through DefsGun; any category outside these four yields
				// null.
				switch (DefsGun.GetGunCategory (category)) {
				case GunCategory.Machine:
						return prefabMachinGun;
				case GunCategory.Pistol:
						return prefabPistol;
				case GunCategory.Rifle:
						return prefabRifle;
				case GunCategory.Shotgun:
						return prefabShotGun;
				default:
						return null;
				}
		}
	
		public void UpdateGauge (GunBase selectedGun)
		{
				List<MafiaBulletGauge> selectedGauge = null;
		
				// Only the slot being shown keeps its pivot active.
				if (selectedGun.slot == GunSlot.Slot1) {
						pivotGun1.gameObject.SetActive (true);
						pivotGun2.gameObject.SetActive (false);
						selectedGauge = _gaugeSlot1;
				} else if (selectedGun.slot == GunSlot.Slot2) {
						pivotGun1.gameObject.SetActive (false);
						pivotGun2.gameObject.SetActive (true);
						selectedGauge = _gaugeSlot2;
				}

				_selectedGauge = selectedGauge;

				if (null != selectedGauge) {
						for (int i = 0; i < selectedGauge.Count; i++) {
								// For example, capacity 6 with 4 loaded rounds, round 1 critical,
								// paints icons 0, 2 and 3 normal, icon 1 power, and icons 4 and 5
								// used.
								if (i >= selectedGun.magazine.magazine.Count) {
										selectedGauge [i].UpdateGauge (BULLET_TYPE.USED);
								} else if (selectedGun.magazine.magazine [i].bulletDamageType == BULLET_DAMAGE_TYPE.STATUSEFFECT_CRITICAL) {
										selectedGauge [i].UpdateGauge (BULLET_TYPE.POWER_BULLET);
								} else {
										selectedGauge [i].UpdateGauge (BULLET_TYPE.NORMAL);
								}

								// Reload(false) is the counterpart of the Reload(true) that the
								// reload paths set on icons.
								selectedGauge [i].Reload (false);
						}
				}
		
				// The labels are updated even when the slot matched neither list.
				_UpdateBulletCount (selectedGun);
		}
	
		void _UpdateBulletCount (GunBase currentGun, bool reloadEnd = false)
		{
				curBulletCnt.text = currentGun.magazine.GetCurMagazineSize ().ToString ();
				// Shows, for example, "4" and "/6".
				maxBulletCnt.text = "/" + currentGun.magazine.GetMaxMagazineSize ().ToString ();
		
				if (reloadEnd) {
						Hashtable ht = new Hashtable ();
						ht.Add ("ease", LeanTweenType.easeOutElastic);
						ht.Add ("useEstimatedTime", true);

						// Pops the count from double size back to normal in 0.2 seconds.
						// Cancelling first stops an earlier tween from competing with this one.
						curBulletCnt.transform.localScale = Vector2.one * 2;
						LeanTween.cancel (curBulletCnt.gameObject);
						LeanTween.scale (curBulletCnt.gameObject, Vector3.one, 0.2f, ht);
				}
		}
	
		public void Reload (GunBase currentGun)
		{
				// Does nothing while this object is inactive.
				if (!gameObject.activeSelf) {
						return;
				}
		
				List<MafiaBulletGauge> gauage = null;
				Transform reloadTransform = null;
		
				if (currentGun.slot == GunSlot.Slot1) {
						reloadTransform = pivotGun1;
						gauage = _gaugeSlot1;
				} else if (currentGun.slot == GunSlot.Slot2) {
						reloadTransform = pivotGun2;
						gauage = _gaugeSlot2;
				}
		
				if (currentGun.ReloadType == GunReloadType.Change_Magazine) {				// 탄창인지
						_coroutine_reload = _Coroutine_Reload (currentGun, gauage);
						StartCoroutine (_coroutine_reload);
				} else if (currentGun.ReloadType == GunReloadType.Add_Bullet) {				// 단발인지
						int cnt = currentGun.magazine.GetCurMagazineSize ();
						// Rounds already loaded keep their icons; the empty slots from the current
						// count onward are marked used and put in the reload state.
						for (int i = cnt, end = gauage.Count; i < end; i++) {
								gauage [i].UpdateGauge (BULLET_TYPE.USED);
								gauage [i].Reload (true);
						}
				}
		}

		IEnumerator _Coroutine_Reload (GunBase realodingGun, List<MafiaBulletGauge> gauage)
		{
				for (int i = 0, end = gauage.Count; i < end; i++) {
						gauage [i].UpdateGauge (BULLET_TYPE.USED);
						gauage [i].Reload (true);
				}

				int bulletIndex = 0;
				// The reload length is the gun's reload time scaled by the owner's reload ratio
				// stat.
				float duration = realodingGun.gunData.NowGunStat.ReloadTimeSecond * realodingGun.Owner.shooterAddStat.add_ReloadTimeRatio;
				float time = 0;
		
				float reloadTimePerBullet = duration / gauage.Count;
			
				float startTime = Time.realtimeSinceStartup;
				// Real time is used, so the fill keeps its pace while Time.timeScale changes.
				while (startTime + duration > Time.realtimeSinceStartup) {
						// With 2 seconds and 8 icons, each icon takes 0.25 s. At 0.6 s,
						// bulletIndex is 2, so icons 0 to 2 show as normal. Clamping keeps the
						// index inside the list.
						bulletIndex = Mathf.Min ((int)(time / reloadTimePerBullet), gauage.Count - 1);
						for (int i = 0; i <= bulletIndex; i++) {
								if (gauage [i].bulletType != BULLET_TYPE.NORMAL) {
										gauage [i].UpdateGauge (BULLET_TYPE.NORMAL);
								}
								gauage [i].Reload (true);	
						}
						// time is measured after drawing, so the first frame fills only icon 0.
						time = Time.realtimeSinceStartup - startTime;
						yield return null;
				}
		
				// The icons end all normal here; ReloadEnd repaints them from the actual magazine.
				_coroutine_reload = null;
				yield break;
		}
	
		public void CancelReload (GunBase currentGun)
		{
				if (!gameObject.activeSelf) {
						return;
				}
		
				List<MafiaBulletGauge> gauage = null;
				Transform reloadTransform = null;
		
				if (currentGun.slot == GunSlot.Slot1) {
						reloadTransform = pivotGun1;
						gauage = _gaugeSlot1;
				} else if (currentGun.slot == GunSlot.Slot2) {
						reloadTransform = pivotGun2;
						gauage = _gaugeSlot2;
				}

				_selectedPivot = reloadTransform;
				_selectedGauge = gauage;
		
				if (currentGun.ReloadType == GunReloadType.Change_Magazine) {				// 탄창인지
						// Resets the pivot's scale, which ReloadEnd stretches vertically.
						reloadTransform.localScale = Vector3.one;
						if (null != _coroutine_reload) {
								StopCoroutine (_coroutine_reload);
						}
				} else if (currentGun.ReloadType == GunReloadType.Add_Bullet) {				// 단발인지
						// Per-bullet reloads pop single icons, so every icon's scale is reset.
						for (int i = 0, end = gauage.Count; i < end; i++) {
								gauage [i].transform.localScale = Vector3.one;
						}
				}
		}
	
		public void ReloadEnd (GunBase currentGun)
		{
				if (!gameObject.activeSelf) {
						return;
				}
		
				List<MafiaBulletGauge> gauage = null;
				Transform reloadTransform = null;
		
				if (currentGun.slot == GunSlot.Slot1) {
						reloadTransform = pivotGun1;
						gauage = _gaugeSlot1;
				} else if (currentGun.slot == GunSlot.Slot2) {
						reloadTransform = pivotGun2;
						gauage = _gaugeSlot2;
				}
		
				_selectedPivot = reloadTransform;
				_selectedGauge = gauage;

				if (currentGun.ReloadType == GunReloadType.Change_Magazine) {				// 탄창인지
						Hashtable ht = new Hashtable ();
						ht.Add ("ease", LeanTweenType.easeOutBack);
						ht.Add ("useEstimatedTime", true);

						// The pivot starts stretched to double height and eases back to normal
						// over 0.2 seconds.
						reloadTransform.localScale = new Vector3 (1, 2, 1);

						LeanTween.cancel (reloadTransform.gameObject);
						LeanTween.scale (reloadTransform.gameObject, Vector3.one, 0.2f, ht);
			
						if (null != _coroutine_reload) {
								StopCoroutine (_coroutine_reload);
						}
						// Stopping the coroutine before UpdateGauge lets the real magazine
						// contents replace the all-normal fill.
						UpdateGauge (currentGun);
				} else if (currentGun.ReloadType == GunReloadType.Add_Bullet) {				// 단발인지
						// The newest round is the last loaded one: with 3 rounds, icon 2 is
						// updated. At least one round must be loaded, or the indexing fails.
						int idx = currentGun.magazine.GetCurMagazineSize () - 1;
						MafiaBulletGauge gauageOne = gauage [idx];
						BULLET_TYPE bulletType = BULLET_TYPE.NORMAL;
				
						if (currentGun.magazine.magazine [idx].bulletDamageType == BULLET_DAMAGE_TYPE.STATUSEFFECT_CRITICAL) {
								bulletType = BULLET_TYPE.POWER_BULLET;
						}
						gauageOne.UpdateGauge (bulletType);

						Hashtable ht = new Hashtable ();
						ht.Add ("ease", LeanTweenType.easeOutElastic);
						ht.Add ("useEstimatedTime", true);

						gauageOne.transform.localScale = Vector2.one * 2;
						LeanTween.cancel (gauageOne.gameObject);
						LeanTween.scale (gauageOne.gameObject, Vector3.one, 0.2f, ht);

						gauageOne.Reload (false);
				}
		
				// Also pops the count label.
				_UpdateBulletCount (currentGun, true);
		}
	
		public void PlayBeatAnimation ()
		{
				// Acts on the last selected slot, so a slot must have been selected first.
				for (int i = 0; i < _selectedGauge.Count; i++) {
						_BeatBulletAni (_selectedGauge [i]);
				}
		}
	
		void _BeatBulletAni (MafiaBulletGauge bulletGauge)
		{
				if (null == bulletGauge) {
						return;
				}
			
				if (bulletGauge.bulletType == BULLET_TYPE.NORMAL) {
						// Normal icons are held at normal size, and cancelling stops any pop that
						// is running.
						bulletGauge.transform.localScale = new Vector3 (1f, 1f, 1f);
						
						Hashtable ht = new Hashtable ();
						ht.Add ("ease", LeanTweenType.easeOutQuart);
						ht.Add ("useEstimatedTime", true);
			
						LeanTween.cancel (bulletGauge.gameObject);
						LeanTween.scale (bulletGauge.gameObject, Vector3.one, 0.2f, ht);
				} else if (bulletGauge.bulletType == BULLET_TYPE.POWER_BULLET || bulletGauge.bulletType == BULLET_TYPE.STATUS_EFFECT) {
						// Power and status-effect icons start wide and tall and shrink back in 0.2
						// seconds; used icons are left alone.
						bulletGauge.transform.localScale = new Vector3 (1.7f, 2.5f, 1f);
						
						Hashtable ht = new Hashtable ();
						ht.Add ("ease", LeanTweenType.easeOutQuart);
						ht.Add ("useEstimatedTime", true);
			
						LeanTween.cancel (bulletGauge.gameObject);
						LeanTween.scale (bulletGauge.gameObject, Vector3.one, 0.2f, ht);
				}
		}
}
