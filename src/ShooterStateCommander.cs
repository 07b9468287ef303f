/// <summary>
/// Sets up shooter state for a main commander and an optional sub commander. InitData calls Init,
/// which through the base class also runs the sub's Init, giving each commander a fresh
/// ShooterStateData. It then binds the shooter and its animator to both. The sub is always marked
/// non-main, while the main takes its isMain flag.
/// </summary>
public class ShooterStateCommander : StateCommanderBase
{
    public ShooterStateData shooterStateData;
    public ShooterStateCommander subShooterCommander;

    public bool isMain = true;

    public override void Init()
    {
        base.Init();

        shooterStateData = new ShooterStateData();

        this.stateData = shooterStateData;
    }

    public void InitData(ShooterBase OwnerShooter)
    {
        Init();

        if (subCommander != null)
        {
            subShooterCommander = subCommander as ShooterStateCommander;
            subShooterCommander.shooterStateData.shooter = OwnerShooter;
            subShooterCommander.shooterStateData.animator = OwnerShooter.mafiaAnimator as MafiaShooterBaseAnimator;
            subShooterCommander.shooterStateData.isMainState = false;
        }
        shooterStateData.shooter = OwnerShooter;
        shooterStateData.animator = OwnerShooter.mafiaAnimator as MafiaShooterBaseAnimator;
        shooterStateData.isMainState = isMain;      
    }
}
