/// <summary>
/// PrefabTemplate that instantiates a StoryBoxInfo prefab when first needed.
/// </summary>
public class PrefabStoryBoxInfo : PrefabTemplate<StoryBoxInfo>
{
}
