/*
 * Sets a reload button's look from two flags. SetEnable tints every child sprite and the
 * fast-reload label, and shows that label only for fast reload. Update slows the spinner to a stop
 * whenever both flags are off.
 */
using UnityEngine;

public class ReloadBtn : MonoBehaviour
{
	public	UILabel					fastReloadText;
	public	UIButton				reloadButton;
	public	Color					originalColor;
	public	Color					disableColor;
	public	Color					fastReloadColor;

	private	Spin					spin;
	private	UISprite[]				sprites;
	private	Vector3					originalSpinSpeed;
	private	Vector3					spinSpeedVelocity;
	private	bool					fastReloadable;

	void				Start()
	{
		reloadButton = GetComponentInChildren<UIButton>();
		spin = GetComponentInChildren<Spin>();
		sprites = GetComponentsInChildren<UISprite>();
		if (spin) originalSpinSpeed = spin.rotationsPerSecond;
		SetEnable(false, false);
	}

	public void			SetEnable(bool curReloadable, bool curFastReloadable)
	{
		if (reloadButton.isEnabled == curReloadable && fastReloadable == curFastReloadable) {
			return;
		}
		fastReloadText.gameObject.SetActive(curFastReloadable);

		// Fast reload takes priority over plain reload: (true, true) picks the fast color, (true,
		// false) the original color, and (false, false) the disabled color.
		var color = curFastReloadable ? fastReloadColor : curReloadable ? originalColor : disableColor;
		for (var i = 0; i < sprites.Length; i++) sprites[i].color = color;
		fastReloadText.color = color;

		// Turning either flag on snaps the spin rate back to the speed saved in Start and clears
		// the damping velocity, so a later slowdown starts fresh.
		if (spin) {
			if (curFastReloadable) {
				spin.rotationsPerSecond = originalSpinSpeed;
				spinSpeedVelocity = Vector3.zero;
			} else if (curReloadable) {
				spin.rotationsPerSecond = originalSpinSpeed;
				spinSpeedVelocity = Vector3.zero;
			}
		}

		reloadButton.isEnabled = curReloadable;
		fastReloadable = curFastReloadable;
	}

	void				Update()
	{
		// With both flags off, SmoothDamp eases the spin rate toward zero with a smoothing time of
		// half a second.
		if (spin && !reloadButton.isEnabled && !fastReloadable) {
			spin.rotationsPerSecond = Vector3.SmoothDamp(spin.rotationsPerSecond, Vector3.zero, ref spinSpeedVelocity, 0.5f);
		}
	}
}
