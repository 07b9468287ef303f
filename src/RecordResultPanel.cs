/*
 * Holds inspector references to a button parent and a thumbnail.
 */
using UnityEngine;
using MafiaDebug;

public class RecordResultPanel : MonoBehaviour
{
    public GameObject ButtonParent;
    public UITexture Thumbnail;
}
