/*
 * Subclass of SkillStateBase that adds no members.
 */
using UnityEngine;

public class SkillActionBase : SkillStateBase
{ 
    
}
