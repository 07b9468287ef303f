/*
 * Each frame casts a circle of the given radius from the object's 2D position along its forward
 * vector, showing hitted on any collider hit and notHitted otherwise.
 */
using UnityEngine;

public class RayCastTest : MonoBehaviour
{

    public GameObject hitted;
    public GameObject notHitted;

    [Range(0, 2)]
    public float radius = 0.1f;

    void Start()
    {

    }

    void Update()
    {
        Vector2 pos = transform.position;
        Vector2 forward = transform.forward;
        
        var hit = Physics2D.CircleCast(pos, radius, forward);
        
        if (hit == true && hit.collider != null)
        {
            hitted.SetActive(true);
            notHitted.SetActive(false);
        }
        else
        {
            hitted.SetActive(false);
            notHitted.SetActive(true);
        }
    }
}
