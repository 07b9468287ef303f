/*
 * Shows a harvested gold amount on a label, formatted like "+ 150".
 */
using UnityEngine;

public class GoldHarvestEff : MonoBehaviour
{
	public UILabel goldLabel;

	public void SetGold(int gold)
	{
		goldLabel.text = "+ " + gold;
	}

    private void Start()
    {
    }
    
    private void Update()
    {
    }
}
