using UnityEngine;
using MafiaPacket;

/// <summary>
/// Class of information of gun fire 
/// </summary>
/// 기존 : HitBox에 부딪혔을때는 타겟이 맞지만, 탄막에 맞았을때는 타겟을 정확하게 알 수  없어서 HitBox를 추가로 저장한다
public class ShotHitInfo
{
    public RaycastHit hitInfo = new RaycastHit();
    public Ray bulletRay = new Ray(); // 탄이 발사되는 실제 방향

    public HitBox hitBox;
    public DefenseTypeEnum defenceType;

    //<-- 탄막 최적화 광선 : 히트 박스에는 더이상 총알 방향 광선이 필요 없고, 탄막에서 쏜 방향을 가지고 있어야 한다.
    public Vector3 hitPos;
    public MAFIA.Player hitPlayer;
    public BulletGun fireGun;
    public Vector2 bulletBoardHitPos;
    public BulletFireData bulletFireData;

    public ShotHitInfo(HitBox hb, RaycastHit rc, Ray r, DefenseTypeEnum d)
    {
        hitBox = hb;
        hitInfo = rc;
        bulletRay = r;
        defenceType = d;

    }

    public ShotHitInfo(HitBox hb, RaycastHit rc, Ray r, DefenseTypeEnum d, MAFIA.Player player, BulletGun gun, Vector2 bulletBoardHitPosition)
    {
        hitBox = hb;
        hitInfo = rc;
        bulletRay = r;
        defenceType = d;

        hitPlayer = player;
        fireGun = gun;
        bulletBoardHitPos = bulletBoardHitPosition;
    }

    /// <summary>
    /// Needs hitPlayer and fireGun, so call it only on hits built with the long constructor. It
    /// aims the ray from the gun's fire start position at the world point hit on the bullet board.
    /// </summary>
    public void UpdateRay()
    {
        Vector3 bulletBoardHitPos3D = hitPlayer.bulletBoard.transform.TransformPoint(bulletBoardHitPos); //탄막에 실제로 맞은 위치

        Vector3 firePos = fireGun.GetFireStartPosition();
        Vector3 bulletDir = bulletBoardHitPos3D - firePos;
        bulletDir.Normalize();

        bulletRay = new Ray(firePos, bulletDir);
    }
}
