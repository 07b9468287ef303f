/*
 * Pulses a sprite's fill between near-empty and near-full, closing 3% of the remaining gap each
 * frame and turning around at 0.9 and 0.1.
 */
using UnityEngine;

public class SimpleLoading : MonoBehaviour {
	
    [SerializeField]
	private UISprite sprite;

	private bool _invertFill = false;	

	void OnEnable()
	{
		sprite.fillAmount = 0f;
	}

	void Update () {
		if(null == sprite) return;
		
		if(_invertFill)
		{
			sprite.fillAmount = Mathf.Lerp(sprite.fillAmount, 0f, 0.03f);
			if(0.1f >= sprite.fillAmount)
			{
				_invertFill = !_invertFill;
			}
		}
		else
		{
			sprite.fillAmount = Mathf.Lerp(sprite.fillAmount, 1f, 0.03f);
			if(0.9f <= sprite.fillAmount)
			{
				_invertFill = !_invertFill;
			}
		}
	}
}
