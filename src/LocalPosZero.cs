/*
 * Each frame eases the local position toward offset, closing movingSpeed times deltaTime of the
 * remaining gap.
 */
using UnityEngine;

public class LocalPosZero : MonoBehaviour
{
    public Vector3 offset = Vector3.zero;
	public float movingSpeed = 2f;

    void Update()
    {
        Vector3 currentPos = transform.localPosition;
        transform.localPosition = Vector3.Lerp(currentPos, offset, movingSpeed * Time.deltaTime);
    }
}
