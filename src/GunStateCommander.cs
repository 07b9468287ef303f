/// <summary>
/// InitData runs Init, which replaces stateData with a new GunStateData, then stores the owning gun
/// in it.
/// </summary>
public class GunStateCommander : StateCommanderBase
{
    public GunStateData gunStateData;
   
    public override void Init()
    {
        base.Init();

        gunStateData = new GunStateData();

        this.stateData = gunStateData;
    }

    public void InitData(GunBase OwnerGun)
    {
        Init();

        gunStateData.gun = OwnerGun;
    }
}
