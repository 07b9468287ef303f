/*
 * Component holding the JackInfo and trigger list that TutorialManager reads.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialAssetData : MonoBehaviour
{
    public JackInfo jackInfo;
    public List<TutorialTriggerData> TriggerList = null;
}
