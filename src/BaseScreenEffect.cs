using UnityEngine;

/// <summary>
/// An overlay shown over the battle screen by the ScreenEffectManager. With a duration it hides
/// itself after that many seconds; without one it stays until hidden. A drag moves it by dragRatio
/// (a scope sways with the aim) up to maxDragOffset, and it eases back to where it was placed.
/// </summary>
public class BaseScreenEffect : MonoBehaviour
{
	public float duration = 0f;
	public float dragRatio = 0f;
	public float maxDragOffset = 0f;
	public float returnSpeed = 5f;

	private Vector3 _originLocalPosition;
	private bool _originSet;
	private float _remainTime;

	public void Show()
	{
		_SetOrigin();

		// Off and on again, so its tweens and animations start over when it is already shown.
		if (gameObject.activeSelf)
			gameObject.SetActive(false);
		gameObject.SetActive(true);

		_remainTime = duration;
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public void ResetPosition()
	{
		if (_originSet)
			transform.localPosition = _originLocalPosition;
	}

	public void OnDrag(Vector2 delta)
	{
		if (dragRatio == 0f)
			return;

		_SetOrigin();
		Vector3 offset = transform.localPosition - _originLocalPosition + new Vector3(delta.x, delta.y, 0f) * dragRatio;
		if (maxDragOffset > 0f && offset.magnitude > maxDragOffset)
			offset = offset.normalized * maxDragOffset;
		transform.localPosition = _originLocalPosition + offset;
	}

	void Update()
	{
		if (_originSet && dragRatio != 0f && returnSpeed > 0f)
		{
			transform.localPosition = Vector3.Lerp(transform.localPosition, _originLocalPosition, Mathf.Clamp01(Time.deltaTime * returnSpeed));
		}

		if (duration > 0f)
		{
			_remainTime -= Time.deltaTime;
			if (_remainTime <= 0f)
				Hide();
		}
	}

	void _SetOrigin()
	{
		if (!_originSet)
		{
			_originLocalPosition = transform.localPosition;
			_originSet = true;
		}
	}
}
