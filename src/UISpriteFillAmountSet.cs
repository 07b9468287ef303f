/*
 * Splits one fill value across several layered UISprites, each capped at its own endValue. Start
 * builds the layers once, cloning defaultGuage for entries without a gauge. Update then pushes
 * fillAmount to every sprite whenever it has changed.
 */
using System.Collections.Generic;
using UnityEngine;

#region Data

[System.Serializable]
public class UISpriteFillAmountSetData
{
	public GameObject guage;
	public UISprite sprite;
	public float endValue;
	public Color color = Color.white;
}

#endregion

/// <summary>
/// 그라데이션되는 UISprite 들에 배분해서 fillAmount를 채워줌
/// </summary>
public class UISpriteFillAmountSet : MonoBehaviour {

	#region _variable

	public GameObject defaultGuage;

	public List<UISpriteFillAmountSetData> dataSet;
	
	[Range(0f,1f)]
	public float fillAmount;

	private float _oldAmount;
	private bool _Init;

	#endregion

	#region _unity

	void Start () {
		_ResetUI();
	}

	void Update()
	{
		_FillAmount();
	}

	#endregion
	
	#region _function

	private void _FillAmount()
	{
		if( !_Init ) return;
		// Skips the work until _ResetUI has finished, and whenever the value equals the last one
		// applied.
		if( fillAmount == _oldAmount ) return;

		for(int i=0; i<dataSet.Count; i++)
		{
			// Example: endValues 0.3 and 0.7 with fillAmount 0.5 give fills of 0.3 and 0.5.
			if(fillAmount > dataSet[i].endValue)
				dataSet[i].sprite.fillAmount = dataSet [i].endValue;
			else
				dataSet[i].sprite.fillAmount = fillAmount;
			dataSet[i].sprite.color = dataSet[i].color;
		}
		_oldAmount = fillAmount;
	}

	private void _ResetUI()
	{
		if( dataSet == null || dataSet.Count == 0 )
			return;
		
		int minDepth = 9999999;
		for(int i=0; i<dataSet.Count; i++)
		{
			UISpriteFillAmountSetData	data = dataSet[i];
			if (data.guage == null)
			{
				// The first missing gauge reuses defaultGuage itself; later ones are clones, all
				// parented under this object.
				if(i == 0)
					data.guage = defaultGuage;
				else
					data.guage = (GameObject)GameObject.Instantiate(defaultGuage.gameObject);
				data.guage.transform.parent = this.transform;
				data.sprite = data.guage.GetComponentInChildren<UISprite>();
				PluginUtil.InitLocalTransform(data.guage.transform);
			}
			data.sprite.fillAmount = 0f;
			if(minDepth > data.sprite.depth)
				minDepth = data.sprite.depth;
		}

		// Raises each sprite's depth by the entry count minus one, down to zero, e.g. by 2, 1 and
		// 0 for three entries, so earlier entries draw above later ones.
		for(int i = 0, depth = dataSet.Count; i < dataSet.Count; i++, depth--)
		{
			UISpriteFillAmountSetData	data = dataSet[i];
			if( data != null )
			{
				data.sprite.depth = data.sprite.depth + (depth - 1);
			}
		}

		_Init = true;
	}

    #endregion

}
