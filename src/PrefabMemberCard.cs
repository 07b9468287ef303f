/*
 * PrefabTemplate that instantiates a MemberCard prefab when first needed.
 */
using MAFIA.Member;

public class PrefabMemberCard : PrefabTemplate<MemberCard>
{
}
