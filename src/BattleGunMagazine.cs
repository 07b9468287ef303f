/*
 * Keeps a gun's loaded rounds as a list whose last element is the top round, the next one to be
 * fired. The refill methods build rounds through _MakeBullet, which rolls each round critical or
 * normal from the gun's current critical odds. The Change methods can then mark rounds critical in
 * patterns counted down from the top. A peek cursor walks down from the top so callers can look
 * ahead without removing rounds; each method that changes the count moves it back to the top, and
 * PopBullet pulls it down if it would point past the end. When the gun's infiniteMagazine stat is
 * positive, the peek methods return one shared round instead of reading the list.
 */
using UnityEngine;
using System.Collections.Generic;
using MafiaDebug;

public class BattleGunMagazine : MonoBehaviour {
	
	public List<BattleGunBulletInfo> magazine = new List<BattleGunBulletInfo>();
    public GunBase OwnerGun;
    private int _peekIndex=0;
    /// <summary>
    /// Every method here that adds or removes rounds keeps this counter equal to magazine.Count,
    /// and the index math reads the counter rather than the list.
    /// </summary>
    private int _magazineBulletCount = 0;
    /// <summary>
    /// Shared round with index 0 and damage type NONE. The peek methods hand it out while the
    /// magazine is infinite, and it is not stored in the list.
    /// </summary>
    private BattleGunBulletInfo nomalBullet= new BattleGunBulletInfo(0,BULLET_DAMAGE_TYPE.NONE);
    public int GetCurMagazineSize()
    {
        return _magazineBulletCount;
    }
    public int GetMaxMagazineSize()
    {
        return (int)OwnerGun.gunData.NowGunStat.magazineSize;
    }
    public bool IsContainCri()
    {
        if (magazine.Exists(p => p.bulletDamageType == BULLET_DAMAGE_TYPE.STATUSEFFECT_CRITICAL))
            return true;
        return false;
    }
    public bool IsFull()
    {
        return GetMaxMagazineSize() == _magazineBulletCount;
    }
    public float GetMagazineRatio()
    {
        return (float)GetCurMagazineSize() / (float)GetMaxMagazineSize();
    }
    private void _UpdateMagazinePeekIndex()
    {
        _peekIndex = _magazineBulletCount - 1;
    }
    public void ResetPeekIndex()
    {
        _UpdateMagazinePeekIndex();
    }
    public BattleGunBulletInfo PeekNextBullet()
    {
        if ((int)OwnerGun.gunData.NowGunStat.infiniteMagazine > 0)
            return nomalBullet;
		
        // Each call returns the round at the cursor and moves the cursor one step down. With 3
        // rounds, calls return indices 2, 1, 0 and then null, until ResetPeekIndex or a count
        // change moves the cursor back to the top.
        if (_magazineBulletCount > 0 && _peekIndex >= 0)
		{
			BattleGunBulletInfo result = magazine[_peekIndex];
            _peekIndex--;
            return result;
		}
		
		//탄창탄의 개수보다 많이 들어가게 된다 그때(예비탄이 나간다)
        return null;
    }
    /// <summary>
    /// interval 이하 이거나 내려간 시점
    /// </summary>
    public BattleGunBulletInfo PeekBullet()
    {
        if ((int)OwnerGun.gunData.NowGunStat.infiniteMagazine > 0)
            return nomalBullet;

        // Reads the top round without touching the peek cursor.
        if (_magazineBulletCount > 0)
            return magazine[_magazineBulletCount - 1];
        return null;
    }
    public void ClearMagazine()
    {
        magazine.Clear();
        _magazineBulletCount = 0;
        _peekIndex = 0;
    }
	/// <summary>
	/// 순수하게 탄창에 있는 탄을 날려버린다 
	/// </summary>
    public BattleGunBulletInfo PopBullet()
    {
        if (_magazineBulletCount > 0)
        {
            BattleGunBulletInfo result = magazine[_magazineBulletCount - 1];
            magazine.RemoveAt(_magazineBulletCount - 1);
            _magazineBulletCount--;
            // Keeps the cursor inside the shrunken list; with no rounds left it becomes -1, which
            // PeekNextBullet treats as exhausted.
            if (_peekIndex > _magazineBulletCount - 1)
                _peekIndex = _magazineBulletCount - 1;
            return result;
        }
        return null;
    }
    public void AddBullet()
    {
        // AddBullet and ChargeMagazine pass the 0-based position as the round index, while the
        // Change methods below pass 1-based numbers.
        magazine.Add(_MakeBullet(_magazineBulletCount));
        _magazineBulletCount++;
        _UpdateMagazinePeekIndex();
    }
    public void ChargeMagazine()
    {
        // Tops up only the missing rounds; a full or overfilled magazine gives zero or a negative
        // count and nothing is added.
        int remainBulletCount = GetMaxMagazineSize() - _magazineBulletCount;
        for (int i = 0; i < remainBulletCount; i++)
        {
            magazine.Add(_MakeBullet(_magazineBulletCount));
            _magazineBulletCount++;
        }
        _UpdateMagazinePeekIndex();
			
    }
    public void ChangeMagazine()
    {
        magazine.Clear();
        _magazineBulletCount = 0;
        for (int i = 1; i <= GetMaxMagazineSize(); i++)
        {
            magazine.Add(_MakeBullet(i));
            _magazineBulletCount++;
        }
		
        _UpdateMagazinePeekIndex();
    }
    public void ChangeCriMagazineAll(int chargeCount)
    {
        if (chargeCount <= 0)
        {
            return;
        }
        magazine.Clear();
        _magazineBulletCount = 0;
        for (int i = 1; i <= chargeCount; i++)
        {
            magazine.Add(_MakeBullet(i));
            _magazineBulletCount++;
        }

        // The rounds just made are then all forced critical, whatever _MakeBullet rolled for them.
        ChangeMagazine(MAGAZINE_CHANGE_BULLET_TYPE.CRI_ALL);
        _UpdateMagazinePeekIndex();
    }
    public void ChangeInfiniteMagazine()
    {
        magazine.Clear();
        _magazineBulletCount = 0;
        // Fills 999 rounds regardless of magazine size; EraseOverChargeBullets can later pop the
        // extra ones off the top.
        for (int i = 1; i <= 999; i++)
        {
            magazine.Add(_MakeBullet(i));
            _magazineBulletCount++;
        }

        _UpdateMagazinePeekIndex();
    }
    public void ChangeMagazine(MAGAZINE_CHANGE_BULLET_TYPE changeType)
    {
        int index;

        switch (changeType)
        {
            case MAGAZINE_CHANGE_BULLET_TYPE.CRI_3MULTIPE:
                // Counts from the top down and marks every third round critical, starting with the
                // third from the top. With 7 rounds, indices 4 and 1 become critical. Rounds are
                // only upgraded, never set back to normal.
                index = _magazineBulletCount - 1;
                int count = 0;
                while (index >= 0)
                {
                    if (count % 3 == 2)
                        magazine[index].bulletDamageType = BULLET_DAMAGE_TYPE.STATUSEFFECT_CRITICAL;
                    index--;
                    count++;
                }
                break;
            case MAGAZINE_CHANGE_BULLET_TYPE.CRI_ALL:

                for (int i = 0; i < magazine.Count; i++)
                    magazine[i].bulletDamageType = BULLET_DAMAGE_TYPE.STATUSEFFECT_CRITICAL;
                break;
            default:
                break;
        }
    }
    public void ChangeCriMagazine(int gap)
    {
        // Skips gap rounds from the top, marks the next one critical, then repeats every gap+1
        // rounds. With gap 2 and 6 rounds, indices 3 and 0 are marked. A gap of zero or less marks
        // every round.
        int index = gap;
        int i = _magazineBulletCount - 1;
        while (i >= 0)
        {
            if (index <= 0)
            {
                index = gap + 1;
                magazine[i].bulletDamageType = BULLET_DAMAGE_TYPE.STATUSEFFECT_CRITICAL;
            }
            i--;
            index--;
        }
    }
    public void EraseOverChargeBullets()
    {
        // Pops rounds from the top until the count matches the magazine size; 999 rounds with size
        // 30 pops 969.
        int overAmount = GetCurMagazineSize() - GetMaxMagazineSize();
        if (overAmount > 0)
        {
            for (int i = 0; i < overAmount; i++)
            {
                PopBullet();
            }
        }
        _UpdateMagazinePeekIndex();
    }
    
    private BattleGunBulletInfo _MakeBullet(int index)
    {
        BULLET_DAMAGE_TYPE type = BULLET_DAMAGE_TYPE.NORMAL;
        // Odds of 1 or more always give a critical round. Otherwise a uniform roll in [0, 1] that
        // falls below the odds does, so odds 0.25 make about a quarter of rounds critical and odds
        // 0 make none.
        if (OwnerGun.gunData.NowGunStat.CriBulletOdds >= 1)
            type = BULLET_DAMAGE_TYPE.STATUSEFFECT_CRITICAL;
        else
        {
            float rv = UnityEngine.Random.Range(0, 1f);
            if (rv < OwnerGun.gunData.NowGunStat.CriBulletOdds)
            {
                type = BULLET_DAMAGE_TYPE.STATUSEFFECT_CRITICAL;
            }
            else
                type = BULLET_DAMAGE_TYPE.NORMAL;
        }
        return new BattleGunBulletInfo(index, type);
    }
}
