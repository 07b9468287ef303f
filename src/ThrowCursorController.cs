/*
 * Drives a throw-aim gauge. Ready shows the panel and sweeps a cursor between -90 and 90 degrees.
 * GetThrowingDistance stops the sweep and maps the angle to a distance, and ThrowCancel or a
 * delayed ThrowDone hides the panel. The throw button stays disabled while the item count is zero.
 */
using UnityEngine;


public class ThrowCursorController : MonoBehaviour {
	public enum throwState
	{
		none,
		Ready
	}

	public UIButton	throwBtn;
	public UIButton throwCancelBtn;
	public UILabel grenadeCntLbl;
	public UISprite throwIconSprite;
	public UISprite throwGuage;
	public GameObject cursor;
	public float cursorSpeed = 200.0f;
	public float speedWeight = 4.0f;
	public float zone1Ratio = 0.1f; //0.1
	public float zone2Ratio = 0.2f; //0.2
	public float doneLeftTime = 0.5f;

	throwState state;
	float curAngle = 90.0f;
	float direction = -1;	// 방향. -1 , 1
	uint curThrowableItemCount;

	public void Awake()
	{
		ShowThrowReady(false);
	}

	public void ThrowCancel()
	{
		state = throwState.none;
		ShowThrowReady(false);
	}

	public void ThrowDone(){
		Invoke ("ThrowCancel", doneLeftTime);
	}

	public void ShowThrowReady(bool enable)
	{
		gameObject.SetActive (enable);
		throwGuage.gameObject.SetActive (enable);
		cursor.SetActive (enable);
		throwCancelBtn.gameObject.SetActive (enable);
	}

	public void Ready()
	{
		ShowThrowReady (true);
		direction = -1f;
		state = throwState.Ready;
		curAngle = 90.0f;
	}

	public void Update()
	{
		// UI 갱신
		if (state == throwState.none)
		{
			return;
		}

		// The speed factor is 1 at ±90 degrees and 1 + speedWeight at 0, so the cursor moves
		// fastest mid-sweep; with the defaults that is 5x.
		float speed = 1.0f + (1f - Mathf.Abs(curAngle / 90f)) * speedWeight;
	
		float newDegree = curAngle + (speed * cursorSpeed * direction * Time.deltaTime);

		// 끝에 도달한경우 방향을 바꿔주자
		if(90 <= Mathf.Abs(newDegree))
		{
			direction *= -1f;
			// E.g. from -88 degrees with 0.02 s steps, the factor is about 1.09 and the step about
			// 4.4, giving -92.4. The direction then flips to +1 and the angle clamps to -90.
			newDegree = Mathf.Clamp(newDegree , -90f, 90f);
		}

		curAngle = newDegree;

		cursor.transform.localRotation = Quaternion.Euler(0, 0, curAngle);
	}

	public float GetThrowingDistance()
	{
		state = throwState.none;
		float reductionRatio = Mathf.Abs (curAngle / 90f); // reductionRatio 이 0에 가까울수록 각도가 좁다.
		// With the default ratios, |angle| up to 9 degrees returns 0, up to 18 degrees returns
		// 0.8, and anything wider returns 2.1.
		if (reductionRatio <= zone1Ratio) {
			return 0;	//가까운거리 ( 벽에 부딪힘)
		}
		if (reductionRatio <= zone2Ratio) {
			return 0.8f;	//먼거리 (벽밖으로 던짐)
		}
		return 2.1f; 			//짧은거리 (가슴, 머리위으로 던짐)
	}


	public void SetThrowCnt(uint throwCount)
	{
		curThrowableItemCount = throwCount;
		grenadeCntLbl.text = throwCount.ToString();
		EnableThrowButton (true);
	}


	public void EnableThrowButton(bool enable)
	{
		if (0 < curThrowableItemCount) {
			throwBtn.isEnabled = enable;
		} else {
			throwBtn.isEnabled = false;
		}
	}

	public void ShowUI(bool show)
	{
		throwBtn.gameObject.SetActive (show);
		
		if (state == throwState.Ready) 
		{
			ShowThrowReady(show);
		}
	}

}
