using UnityEngine;

public class ManualZoomGun : BulletGun
{

}
