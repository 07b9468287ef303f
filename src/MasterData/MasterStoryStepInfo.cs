/*
 * Holds one story step and classifies it by which of its ID columns is set, also resolving its
 * cutscene through the master table.
 */
using System;

namespace MasterData {
[Serializable]
public class MasterStoryStepInfo
{
    public uint     ID;
    public string   Type;
    public uint     CutSceneID;
    public uint     StoryJobID;
    public uint     StoryDialogueID;
    public uint     StoryMapPathGroupID;
    public uint     BossBattleID;
    public uint     AutoPlay;

    /// <summary>
    /// 설정된 ID에 따라 스텝의 종류를 구분하여 반환함
    /// </summary>
    public DefsScenario.StepType StepType
    {
        get 
        {
            // Checked in a fixed priority: if CutSceneID is 3 and StoryJobID is 5, the step is
            // CutScene and the job ID is ignored.
            if (CutSceneID > 0)
                return DefsScenario.StepType.CutScene;
            if (StoryJobID > 0)
                return DefsScenario.StepType.Job;
            if (StoryDialogueID > 0)
                return DefsScenario.StepType.Dialog;
            if (StoryMapPathGroupID > 0)
                return DefsScenario.StepType.Battle;
            if (BossBattleID > 0)
                return DefsScenario.StepType.BossBattle;
            // Reached only when all five IDs are 0; the match is exact and case-sensitive.
            if (Type.Equals("Tutorial"))
                return DefsScenario.StepType.Tutorial;
            
            return DefsScenario.StepType.None;
        }
    }

    /// <summary>
    /// 이번 스텝에 사용하는 연출 정보
    /// </summary>
    public MasterStoryCutSceneInfo CutSceneInfo
    {
        // Looked up on every read, not cached.
        get { return MasterTable.Instance.GetMasterStoryCutSceneInfo(CutSceneID); }
    } 
}
}
