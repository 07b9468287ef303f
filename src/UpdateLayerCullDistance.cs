/*
 * On start, sets this camera's cull distance for layer 14 to layerDis14.
 */
using UnityEngine;


public class UpdateLayerCullDistance : MonoBehaviour
{
    Camera cam;
    public int layerDis14 = 70;


    void Start()
	{
        cam = GetComponent<Camera>();
        float[] distances = cam.layerCullDistances;
        distances[14] = layerDis14;
        // Assigning the array back is what applies the change.
        cam.layerCullDistances = distances;

    }
}
