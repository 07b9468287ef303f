/*
 * While gizmos are drawn, lays the numbered child transforms along a quadratic Bezier curve:
 * children sort by the integer in their names, the first and last stay put as endpoints, pivot is
 * the control point, and each inner child is placed on the curve by nested Lerps.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LineMaker : MonoBehaviour
{

    public Transform pivot;

    // Use this for initialization
    void Start()
    {

    }

    private void OnDrawGizmos()
    {
        List<Component> cTransforms = new List<Component>(GetComponentsInChildren(typeof(Transform)));
        List<Transform> transformList = cTransforms.ConvertAll(c => (Transform)c);
        transformList.Remove(transform);
        // Every child name must parse as an integer, or Convert.ToInt32 throws.
        transformList.Sort((a, b) => Convert.ToInt32(a.name).CompareTo(Convert.ToInt32(b.name)));

        for (int i = 1; i < transformList.Count - 1; i++)
        {
            // With 5 children, i = 1, 2, 3 gives rates of 1/4, 2/4 and 3/4. The inner points
            // lie between the first and last child.
            float fRate = (float)i / (float)(transformList.Count - 1);

            transformList[i].position = Vector3.Lerp(Vector3.Lerp(transformList[0].position, pivot.position , fRate),
                                            Vector3.Lerp(pivot.position, transformList[transformList.Count-1].position, fRate)
                                             , fRate);
        }
    }
}
