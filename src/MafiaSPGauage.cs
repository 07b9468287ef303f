using UnityEngine;

/// <summary>
/// The shield-point gauge placed beside an HP gauge.
/// </summary>
public class MafiaSPGauage : MonoBehaviour
{
}
