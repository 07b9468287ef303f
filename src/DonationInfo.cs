using UnityEngine;

/// <summary>
/// Carries no behaviour yet.
/// </summary>
public class DonationInfo : MonoBehaviour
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
