using System;

/// <summary>
/// Which contents guide unlocks a tutorial; a ContentsGuideID with no guide row counts as unlocked.
/// </summary>
[Serializable]
public class TutorialTriggerData
{
	public TutorialID ID;
	public uint ContentsGuideID;
}
