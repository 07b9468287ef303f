/*
 * Empty MonoBehaviour in the MafiaGunUI namespace, with no members.
 */
using UnityEngine;

namespace MafiaGunUI
{
    public class SelectUpgrade : MonoBehaviour
    {
    }
}
