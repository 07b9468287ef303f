/*
 * Tracks achievement progress against master data and reports it to the platform.
 * InitAchievementMasterData groups master rows by achievement type, drops duplicate IDs and sorts
 * each group. Until it has run, CheckAchievement rejects every type, and otherwise it only queues
 * requests. The platform load fills a cache of known progress and sets the loaded flag. The
 * AchievementLoop coroutine started in Awake waits for that flag, then feeds queued requests one
 * at a time to ProcessAchievement, which reports progress through PlatformManager; the cache
 * changes only when a report succeeds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.SocialPlatforms;
using System.Linq;

namespace MAFIA_ACHIEVEMENT
{
    #region Class
    /// <summary>
    /// Locally cached progress of one platform achievement on a 0 to 100 scale; Completed holds
    /// from 100 up, so 99.9 still counts as open.
    /// </summary>
    [Serializable]
    public class MafiaAchievement
    {
        // Attributes
        public string ID;
        public double PercentCompleted;

        public bool Completed
        {
            get
            {
                return this.PercentCompleted >= 100d;
            }
        }

        public MafiaAchievement(IAchievement iachieve)
        {
            ID = iachieve.id;
            PercentCompleted = iachieve.percentCompleted;
        }

        public MafiaAchievement(string id, double percent)
        {
            ID = id;
            PercentCompleted = percent;
        }
    }

    /// <summary>
    /// One pending CheckAchievement call, kept until AchievementLoop hands it to
    /// ProcessAchievement.
    /// </summary>
    public class AchievementQueueData
    {
        public DefsAchievementNamespace.AchievementType MafiaAchievementType;
        public uint Value1;
        public uint Value2;

        public AchievementQueueData(DefsAchievementNamespace.AchievementType achievementType, uint value1, uint value2)
        {
            MafiaAchievementType = achievementType;
            Value1 = value1;
            Value2 = value2;
        }
    }
    #endregion

    public class AchievementManager : Singleton.Singleton<AchievementManager>
    {
        #region Fields
        private const string SaveFileName = "Achievements";
        /// <summary>
        /// Master rows per type, each list ascending by Value1 then Value2; a type without rows has
        /// no key at all.
        /// </summary>
        private Dictionary<DefsAchievementNamespace.AchievementType, List<MasterData.MasterAchievement>> _initializedAchievementDic =
            new Dictionary<DefsAchievementNamespace.AchievementType, List<MasterData.MasterAchievement>>();
        /// <summary>
        /// Progress per platform achievement ID. It stays null until the platform load callback
        /// runs, which is why AchievementLoop waits on _achievementLoaded first.
        /// </summary>
        private Dictionary<string, MafiaAchievement> _loadedAchievement;

        private bool _achievementLoaded;
        private Queue<AchievementQueueData> _achievementQueue = new Queue<AchievementQueueData>();
        #endregion

        #region Init
        private void Awake()
        {
            StartCoroutine(AchievementLoop());
        }

        /// <summary>
        /// Ascending by Value1, with ties broken by Value2: rows (2,0), (1,5), (1,3) sort to (1,3),
        /// (1,5), (2,0). ProcessAchievement relies on this order, since only the first uncleared
        /// entry gets partial progress.
        /// </summary>
        int SortAchievement(MasterData.MasterAchievement l, MasterData.MasterAchievement r)
        {
            int ret = l.Value1.CompareTo(r.Value1);

            if (ret == 0)
            {
                ret = l.Value2.CompareTo(r.Value2);
            }

            return ret;
        }

        public void InitAchievementMasterData()
        {
            _initializedAchievementDic.Clear();
            if (MasterTable.Instance.master_achievement != null)
            {
                for (int i = 0; i < MasterTable.Instance.master_achievement.Length; i++)
                {
                    var achievementType = MasterTable.Instance.master_achievement[i].AchievementEnumType;

                    if (!_initializedAchievementDic.ContainsKey(achievementType))
                    {
                        _initializedAchievementDic.Add(achievementType, new List<MasterData.MasterAchievement>());
                    }

                    // Duplicates are checked by ID within one type only; the first row with an ID
                    // is kept, and later ones are logged and skipped.
                    var overlapCheck = (from e in _initializedAchievementDic[achievementType]
                                        where e.ID == (MasterTable.Instance.master_achievement[i].ID)
                                        select e).FirstOrDefault();
                    if (overlapCheck != null)
                    {
                        MafiaDebug.Debug.LogErrorFormat("[Achievement] Init - already initialized data ID : {0}", MasterTable.Instance.master_achievement[i].ID);
                        continue;
                    }

                    _initializedAchievementDic[achievementType].Add(MasterTable.Instance.master_achievement[i]);
                }

                foreach (var item in _initializedAchievementDic)
                {
                    item.Value.Sort(SortAchievement);
                }
            }
        }

        public void InitAchievement(BasePlatform targetPlatform, Action achievementsEndCallback)
        {
            LoadAchievementsFromPlatform(targetPlatform, achievementsEndCallback);
        }
        #endregion

        #region Load
        public void LoadAchievementsFromPlatform(BasePlatform targetPlatform, Action achievementsEndCallback)
        {
            MafiaDebug.Debug.Log("[Achievement]", "LoadAchievementsFromPlatform");

            // The callback replaces the whole cache with a new dictionary, so progress recorded
            // locally before a reload is dropped. Dictionary.Add throws if the platform returns
            // one id twice.
            targetPlatform.LoadAchievement((achievements) =>
            {
                _achievementLoaded = true;
                _loadedAchievement = new Dictionary<string, MafiaAchievement>();

                for (int i = 0; i < achievements.Length; i++)
                {
                    _loadedAchievement.Add(achievements[i].id, new MafiaAchievement(achievements[i]));
                    MafiaDebug.Debug.Log("[Achievement]", string.Format("{0} Loaded from platform", achievements[i].id));
                }

                MafiaDebug.Debug.Log("[Achievement]", string.Format("LoadAchievements count : {0}", achievements.Length));

                UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);

                if (achievementsEndCallback != null)
                {
                    achievementsEndCallback();
                }
            });
        }
        #endregion

        #region Achievement 도전과제 확인
        /// <summary>
        /// Runs for the object's lifetime. It polls the loaded flag once a second, then takes at
        /// most one queued entry per pass and waits for that entry's coroutine to finish, so
        /// requests are applied in enqueue order.
        /// </summary>
        private IEnumerator AchievementLoop()
        {
            while (true)
            {
                while (!_achievementLoaded)
                {
                    MafiaDebug.Debug.Log("[Achievement]", "Achievement data is loading");
                    yield return new WaitForSeconds(1f);
                }

                if (_achievementQueue.Count > 0)
                {
                    yield return StartCoroutine(ProcessAchievement(_achievementQueue.Dequeue()));
                }

                yield return null;
            }
        }

        /// <summary>
        /// 도전과제를 체크하는 함수    
        /// </summary>
        /// <param name="achievementType">도전과제 종류(타입)</param>
        /// <param name="value1"> 도전과제에서 요구하는 값 (value1 == 2 일 경우 2킬을 달성했으면 완료)</param>
        /// <param name="value2"> 도전과제에서 요구하는 값 (두 개의 값이 필요할 수도 있음)
        ///                      예 : 특정 맵/특정 캐릭터만 이용/특정 시간 이내에 격파 </param>
        public void CheckAchievement(DefsAchievementNamespace.AchievementType achievementType, uint value1 = 0, uint value2 = 0)
        {
            // Only types present in the grouped master data are queued; others are logged and
            // dropped, so calls made before InitAchievementMasterData are lost.
            if (!_initializedAchievementDic.ContainsKey(achievementType))
            {
                MafiaDebug.Debug.LogErrorFormat("[Achievement] Invalid AchievementType : {0}", achievementType);
                return;
            }

            MafiaDebug.Debug.Log("[Achievement]", string.Format("Enqueue {0} {1} {2}", achievementType, value1, value2));
            _achievementQueue.Enqueue(new AchievementQueueData(achievementType, value1, value2));
        }

        /// <summary>
        /// Walks the sorted list for the type, one entry per frame. Entries completed in the cache
        /// are skipped, entries that IsCleared accepts are reported at 100, and only the first
        /// other entry gets partial progress. Example with Value1 goals 5, 10 and 20 and a reported
        /// value1 of 7: if IsCleared accepts only goal 5, goal 5 is reported at 100, goal 10 at 70,
        /// and goal 20 not at all.
        /// </summary>
        IEnumerator ProcessAchievement(AchievementQueueData achievementQueue)
        {
            MafiaDebug.Debug.Log("[Achievement]", string.Format("Process AchievementQueueData : {0} {1} {2}", achievementQueue.MafiaAchievementType
                                                                , achievementQueue.Value1, achievementQueue.Value2));

            MasterData.MasterAchievement masterAchievement = null;
            bool lastAchievement = true;

            for (int i = 0; i < _initializedAchievementDic[achievementQueue.MafiaAchievementType].Count; i++)
            {
                // With a nonzero Value2 the row is found by an exact match on both values instead
                // of by index, so every pass of the loop examines that same row, or none.
                if (achievementQueue.Value2 != 0)    // value2 = missionStar(날 수 도 있다.) ==> 고정값이다
                {
                    masterAchievement = (from e in _initializedAchievementDic[achievementQueue.MafiaAchievementType]
                                         where e.Value1 == achievementQueue.Value1 && e.Value2 == achievementQueue.Value2
                                         select e).FirstOrDefault();
                }
                else
                {
                    masterAchievement = _initializedAchievementDic[achievementQueue.MafiaAchievementType][i];
                }

                if (masterAchievement == null) // masterdata 에 정의되지 않은 업적일 경우 continue
                {
                    continue;
                }

                // The cache key is AchievementID, the platform-side ID, not the master ID used for
                // duplicate checks.
                if (_loadedAchievement.ContainsKey(masterAchievement.AchievementID) && _loadedAchievement[masterAchievement.AchievementID].Completed)
                {
                    continue;
                }

                if (masterAchievement.IsCleared(achievementQueue.Value1, achievementQueue.Value2))
                {
                    UpdateAchivementProgress(masterAchievement.AchievementID, 100f);
                }
                else if (lastAchievement)
                {
                    // Cleared after the first uncleared entry, so at most one partial report is
                    // sent per request.
                    lastAchievement = false;

                    // Partial progress uses Value2 when the row has one, else Value1; a row with
                    // both at zero gets no partial report, which avoids division by zero. Example:
                    // a row with Value1 4 and a reported 3 gives 75.
                    if (masterAchievement.Value2 == 0)
                    {
                        if (masterAchievement.Value1 != 0)
                        {
                            UpdateAchivementProgress(masterAchievement.AchievementID,
                                (((float)achievementQueue.Value1) / masterAchievement.Value1) * 100f);
                        }
                    }
                    else
                    {
                        UpdateAchivementProgress(masterAchievement.AchievementID,
                            (((float)achievementQueue.Value2) / masterAchievement.Value2) * 100f);
                    }
                }
                yield return null;
            }
            yield return null;
        }

        /// <summary>
        /// The platform is updated first and the cache only in the success callback. After a failed
        /// report the entry stays open locally, so a later request can report it again.
        /// </summary>
        private void UpdateAchivementProgress(string ID, float progress)
        {
            if (string.IsNullOrEmpty(ID))
            {
                MafiaDebug.Debug.LogError("[Achievement] UpdateAchivementProgress ID is Null");
                return;
            }

            Singleton.Singleton<PlatformManager>.Instance.UpdateAchivementProgress(ID, progress, (success) =>
            {
                if (success)
                {
                    _AddLoadedAchievement(ID, progress);
                }
                else
                {
                    MafiaDebug.Debug.LogErrorFormat("[Achievement] UpdateAchivementProgress Fail : {0} {1}", ID, progress);
                }
            });

        }

        /// <summary>
        /// Updates or adds the cache entry; a progress of 100 makes Completed true, so later
        /// requests skip that achievement.
        /// </summary>
        private void _AddLoadedAchievement(string ID, float progress)
        {
            MafiaDebug.Debug.Log("[Achievement]", string.Format("UpdateAchivementProgress Success {0} {1}", ID, progress));

            if (_loadedAchievement.ContainsKey(ID))
            {
                _loadedAchievement[ID].PercentCompleted = progress;
            }
            else
            {
                _loadedAchievement.Add(ID, new MafiaAchievement(ID, progress));
            }
        }
        #endregion

        #region Miscs
        public void ResetAchievement()
        {
            Singleton.Singleton<PlatformManager>.Instance.ResetAchievement();
            MafiaDebug.Debug.Log("[Achievement]", "Reset");
        }
        #endregion
    }
}
