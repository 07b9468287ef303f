using UnityEngine;
using BeaconTool;

/// <summary>
/// Placeholder family mark for the money bar.
/// </summary>
public class MoneyBarFamilyMark : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
