/*
 * Grid cell for one donation info row: it shows the text and its family points with an " FP"
 * suffix and, when the row's delay is above zero, slides the content in from the right after that
 * delay.
 */
using UnityEngine;
using System.Collections;

public class DonationInfoCell : GridCellBase
{
    public GameObject contentPivot;
    public UILabel contentLabel;
    public UILabel familyPointLabel;

    protected override void UpdateCellData(object data)
    {
        DonationInfoCellData customData = data as DonationInfoCellData;

        contentLabel.text = customData.content;
        familyPointLabel.text = customData.familyPoint.ToString() + " FP";

        if (0 < customData.delay)
            StartCoroutine(Coroutine_MoveIn(customData.delay, 0.2f, 20));
    }

    IEnumerator Coroutine_MoveIn(float delay, float duration, float startX)
    {
        contentPivot.SetActive(false);
        float toX = contentPivot.transform.localPosition.x;
        // Moves the hidden pivot right by startX (20 from UpdateCellData); after the delay it is
        // shown and eased back to the recorded x, and cancel first stops any earlier tween on it.
        contentPivot.transform.localPosition += new Vector3(startX, 0, 0);
        yield return new WaitForSeconds(delay);

        contentPivot.SetActive(true);
        Hashtable optional = new Hashtable();
        optional.Add("ease", LeanTweenType.easeOutBack);
        optional.Add("useEstimatedTime", true);

        LeanTween.cancel(contentPivot);
        LeanTween.moveLocalX(contentPivot, toX, duration, optional);
    }
}
