/*
 * Empty component; Start and Update do nothing.
 */
using UnityEngine;

public class GunSelectPopupTitle : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
