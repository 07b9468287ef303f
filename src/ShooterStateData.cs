/*
 * Shooter state record holding the shooter, its animator and a main-or-sub flag.
 */
using System;
using UnityEngine;

[Serializable]
public class ShooterStateData : StateDataBase
{
    [HideInInspector]
    public ShooterBase shooter;
    
    [HideInInspector]
    public MafiaShooterBaseAnimator animator;

    public bool isMainState = true;
}
