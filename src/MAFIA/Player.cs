/*
 * Assembles and runs one battle participant: a car plus seats keyed by CharType, each seat pairing
 * a shooter component with its avatar object. Setup builds the driver, shooter and car, reparents
 * them onto seat sockets, and initialises state, UI and AI. InitForBattle then sets orientation,
 * fills the id lookup and registers with BattlePlayerManager through OnPlay, and starts the units.
 * Most per-unit work goes through RunFunctionAllUnit (seats, then the car) or RunFunctionShooter
 * (seats filtered by type). Death and Runway both end with a timed coroutine that releases the
 * camera follow, disables the units and hides the object.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Singleton;

namespace MAFIA
{
    public class Player : MonoBehaviour
    {
        public Tracker tracker;
        public cPlayerInfo playerInfo;
        public CarSet carSet;
        /// <summary>
        /// Seat map enumerated by RunFunctionAllUnit and RunFunctionShooter, so every entry's
        /// shooter is called without a null check; a seat added without a shooter fails the first
        /// time units are iterated.
        /// </summary>
        public Dictionary <CharType,ShooterSet> passengers_charType = new Dictionary<CharType,ShooterSet>();

        /// <summary>
        /// Id lookup filled from unitList by _ArrangeUnitDictionary during OnPlay; until then
        /// GetUnit(int) returns null for every id.
        /// </summary>
        public Dictionary<int, Unit> units = new Dictionary<int, Unit>();
        /// <summary>
        /// Every unit registered through AddUnit during setup, in creation order and with no
        /// repeats; layer setup and AI assignment walk this list.
        /// </summary>
        public List<Unit> unitList = new List<Unit>();
        public Transform bombingPlace;
        public Transform cameraTargetedTransform;
        public Transform cameraPostionTransform;
        public Transform cameraPostionDefaultFront;
        public Transform cameraPostionDefaultBack;
        public bool isBackPos;
        /// <summary>
        /// Returns the front transform when isBackPos is true and the back transform when it is
        /// false.
        /// </summary>
        public Transform getCameraDefalutTransform => isBackPos ? cameraPostionDefaultFront : cameraPostionDefaultBack;

        public PlayerSpawnEventController spawnEventController = new PlayerSpawnEventController();

        public ConsumableItemType consumableItemCategory = ConsumableItemType.NONE;
        public GrenadeType throwableItemCategory = GrenadeType.None;

        public PlayerUIController UIController;

        public PlayerState state;

        public BulletBoard bulletBoard;
        public mfSkillManager skillManager;
        public mfStatusEffectManager SEManager;

        public PlayerFocusUI focusUI;
        public SelectTargetPlayer selectTargeter;

        public PlayerCutsceneFSM cutsceneFsm;

        /// <summary>
        /// OnStartBattle raises PLAYER_ONSTART on this handler, passing this player as the
        /// argument.
        /// </summary>
        public FunctionHandler<PLAYER_BATTLE_EVENT, object> eventCallbackHandler = new FunctionHandler<PLAYER_BATTLE_EVENT, object>();

        /// <summary>
        /// Rebuilds the seat map from child Unit components. Shooters get consecutive seats
        /// starting at CharType value 2, in child order, so the first shooter goes to (CharType)2
        /// and the second to (CharType)3. Dictionary.Add throws if two drivers are found. Avatars
        /// are not filled in here.
        /// </summary>
        public void BindUnitForEditor()
        {
            passengers_charType.Clear();
            Unit[] CtrlUnits = gameObject.GetComponentsInChildren<Unit>();
            var seatNum = 2;
            for (int n = 0; n < CtrlUnits.Length; n++)
            {
                if (CtrlUnits[n].GetBattleObjectType() == BATTLE_OBJECT_TYPE.CAR)
                {
                    MafiaCar mafiaCar = CtrlUnits[n] as MafiaCar;
                    carSet = new CarSet() { mafiaCar = mafiaCar };
                }
                else if (CtrlUnits[n].GetBattleObjectType() == BATTLE_OBJECT_TYPE.SHOOTER)
                {
                    Shooter shooter = CtrlUnits[n] as Shooter;
                    ShooterSet set = new ShooterSet();
                    set.shooter = shooter;
                    passengers_charType.Add((CharType)seatNum++, set);
                }
                else if (CtrlUnits[n].GetBattleObjectType() == BATTLE_OBJECT_TYPE.DRIVER)
                {
                    ShooterSet set = new ShooterSet();
                    set.shooter = CtrlUnits[n] as ShooterBase;
                    passengers_charType.Add(CharType.Driver, set);
                }
            }
        }

        /// <summary>
        /// Uses List.Contains, so adding the same unit again leaves the list unchanged.
        /// </summary>
        public void AddUnit(Unit childUnit)
        {
            if (unitList.Contains(childUnit) == false)
            {
                unitList.Add(childUnit);
            }
        }

        /// <summary>
        /// Existing entries are kept. If two units share an nUnitId, the first one in unitList wins
        /// and the later one is never reachable by id.
        /// </summary>
        void _ArrangeUnitDictionary()
        {
            for(int i=0;i< unitList.Count; ++i)
            {
                if (units.ContainsKey(unitList[i].unitBaseInfo.nUnitId) == false)
                {
                    units.Add(unitList[i].unitBaseInfo.nUnitId, unitList[i]);
                }
            }
        }

        /// <summary>
        /// The Car case reads carSet directly, so carSet has to exist before this is asked for the
        /// car; any other type with no seat returns null.
        /// </summary>
        public Unit GetUnit(CharType type)
        {
            if (type == CharType.Car)
            {
                return carSet.mafiaCar;
            }

            if (passengers_charType.ContainsKey(type))
                return passengers_charType[type].shooter;

            return null;
        }

        public Unit GetUnit(int unitId)
        {
            if (units.ContainsKey(unitId))
                return units[unitId];

            return null;
        }


        /// <summary>
        /// Shooter00 is the seat CreateShooter fills, so this returns that shooter once setup has
        /// run.
        /// </summary>
        public ShooterBase GetMainShooter()
        {
            if (passengers_charType.ContainsKey(CharType.Shooter00) == false)
            {
                return null;
            }
            return passengers_charType[CharType.Shooter00].shooter;
        }
        public ShooterBase GetMainDriver()
        {
            if (passengers_charType.ContainsKey(CharType.Driver) == false)
            {
                return null;
            }
            return passengers_charType[CharType.Driver].shooter;
        }

        public MafiaCar GetCar()
        {
            return carSet.mafiaCar;
        }

        public ShooterBase GetShooter(CharType charType)
        {
            if (passengers_charType.ContainsKey(charType))
            {
                return passengers_charType[charType].shooter;
            }
            return null;
        }

        void Update()
        {
        }


        public void OnReady()
        {
            RunFunctionAllUnit(p => p.OnReady());
        }

        public void OnStart()
        {
            RunFunctionAllUnit(p => p.OnStart());
        }


        /// <summary>
        /// Order matters here: every unit's InitBattle runs before the tracker, the skill and
        /// status-effect managers and the optional focus UI start. Each unit's OnStartBattle runs
        /// after those, and the event is raised last, so listeners see a fully started player.
        /// </summary>
        public void OnStartBattle()
        {
            RunFunctionAllUnit(p => p.InitBattle() );
            tracker.OnStartBattle();
            skillManager.OnStartBattle();
            SEManager.OnStartBattle();
            if (focusUI)
            {
                focusUI.OnStartBattle();
            }
            RunFunctionAllUnit(p => p.OnStartBattle());
        

            Singleton<BattlePlayerManager>.Instance.SetMapStatusEffect(this);

            eventCallbackHandler.CallEvent(PLAYER_BATTLE_EVENT.PLAYER_ONSTART, this);
        }

        public void OnEndBattle()
        {
            RunFunctionAllUnit(p => p.OnEndBattle());

            if (selectTargeter != null)
            {
                selectTargeter.SetEnable(false);
            }
        }


        void _ThrowGun()
        {
            // SHOOTER falls through to the last branch of RunFunctionShooter, so every seat except
            // the driver throws its gun.
            RunFunctionShooter(SHOOTER_TYPE.SHOOTER, p => p.gunManager.ThrowGun());
        }

        /// <summary>
        /// Walks every child transform. For each CarSit whose type has a seat, it parents the
        /// shooter under the sit and the avatar under the shooter, zeroes the shooter's local
        /// position, and wires health ownership. If several sits share a type, the last one visited
        /// keeps the shooter.
        /// </summary>
        void _RebindTransform()
        {
            UnityStandardAssets.Utility.FollowTarget follweTarget = null;
            // The follow component is only looked up for the controlled player; otherwise it stays
            // null and every camera branch below that needs it is skipped.
            if (playerInfo.playerData.controlledTarget)
            {
                follweTarget = cameraPostionTransform.GetComponent<UnityStandardAssets.Utility.FollowTarget>();
            }
            Transform[] CtrlTransform = gameObject.GetComponentsInChildren<Transform>();
            for (int n = 0; n < CtrlTransform.Length; n++)
            {
                CarSit sit = CtrlTransform[n].GetComponent<CarSit>();

                if (sit != null) {
                    if (passengers_charType.ContainsKey(sit.type))
                    {
                        if (sit.type == CharType.Shooter00)
                        {
                            // The bullet board travels with the main shooter's seat, so it moves
                            // with that seat for the rest of the battle.
                            bulletBoard.transform.parent = sit.transform;
                            bulletBoard.transform.InitLocalTransform();
                        }
                        ShooterSet set = passengers_charType[sit.type];

                        set.shooter.player = this;
                        AddUnit(set.shooter);
                        set.shooter.transform.parent = sit.transform;
                        set.avatar.transform.parent = set.shooter.transform;
                        set.shooter.transform.localPosition = Vector3.zero;
                        if (playerInfo.playerData.controlledTarget && null != follweTarget)
                        {
                            follweTarget.target = CtrlTransform[n].transform;
                        }

                        // Each shooter needs a HealthSystem somewhere under it; the next line
                        // dereferences the result.
                        set.shooter.health = set.shooter.GetComponentInChildren<HealthSystem>();
                        set.shooter.health.OwnerPlayer = this;
                        set.shooter.health.OwnerUnit = set.shooter;


                        if (null != set.shooter && CtrlTransform[n].name == "Socket_Passenger")
                        {
                            set.shooter.transform.parent.position = CtrlTransform[n].transform.position;
                            set.shooter.transform.parent.parent = CtrlTransform[n].transform;
                            if (playerInfo.playerData.controlledTarget && null != follweTarget)
                            {
                                follweTarget.target = CtrlTransform[n].transform;
                            }
                            else if (playerInfo.playerData.controlledTarget == false)
                            {
                                // The player who is not the controlled target gets the camera
                                // target transform attached to the passenger socket instead of
                                // driving the follow component.
                                cameraTargetedTransform.transform.parent = CtrlTransform[n].transform;
                                cameraTargetedTransform.transform.InitLocalTransform();
                            }
                        }
                        else if (null != set.shooter && CtrlTransform[n].name == "Socket_Driver")
                        {
                            set.shooter.transform.position = CtrlTransform[n].transform.position;
                            set.shooter.transform.parent = CtrlTransform[n].transform;
                        }

                    }
                }


            }
        }

        void _SetUnitLayer()
        {
            for (int n = 0; n < unitList.Count; n++)
            {
                unitList[n].SetLayer();
            }
        }

        public void InitLayer()
        {
            _SetUnitLayer();
        }


        /// <summary>
        /// Show schedules these by method name through Invoke, so renaming either method silently
        /// stops Show from working; a later Show call does not cancel one already pending.
        /// </summary>
        void _ShowOn()
        {
            gameObject.SetActive(true);
            RunFunctionShooter(SHOOTER_TYPE.ALL, p => p.enabled = true);
        }

        private void _ShowOff()
        {
            gameObject.SetActive(false);
            RunFunctionShooter(SHOOTER_TYPE.ALL, p => p.enabled = true);
        }

        public void Show(bool bEnable)
        {
            if (bEnable == true)
            {
                // Showing happens after 1 second; hiding waits 5 seconds.
                Invoke("_ShowOn", 1.0f);
            }
            else
            {
                Invoke("_ShowOff", 5.0f);
            }
        }

        /// <summary>
        /// Called at the end of Setup. The cutscene FSM is created only once and reused on later
        /// calls.
        /// </summary>
        public void OnInitBattle()
        {
            skillManager.OnInitBattle();
            RunFunctionShooter(SHOOTER_TYPE.ALL, p => p.Init());

            if( cutsceneFsm == null )
            {
                cutsceneFsm = PlayerCutsceneFSM.CreateFsmData(this);
            }
        }



        /// <summary>
        /// Needs the units created first: it fills the id lookup from unitList and only then
        /// registers with BattlePlayerManager.
        /// </summary>
        public void OnPlay()
        {
            _ArrangeUnitDictionary();


            Singleton<BattlePlayerManager>.Instance.AddInGamePlayer(this);
        }

        // 플레이어를 잠시 목적지 이동만 하고 정지된 상태
        public void StartBattlePlay(float time, bool battleStart = true)
        {
            // AI is switched off for the whole wait and only switched back on by the coroutine
            // when battleStart is true.
            tracker.trackBehaviour.SetSidePosition(true);
            RunFunctionShooter(SHOOTER_TYPE.ALL, (p)=>p.AI.Enable(false));
            StartCoroutine(_StartBattlePlay(time, battleStart));
        }

        IEnumerator _StartBattlePlay(float time, bool battleStart)
        {
            yield return new WaitForSeconds(time);

            // With battleStart false the side position is cleared but AI stays off and
            // OnStartBattle is not called; EnableAI or another caller has to turn it back on.
            tracker.trackBehaviour.SetSidePosition(false);

            if( battleStart )
            {
                RunFunctionShooter(SHOOTER_TYPE.ALL, (p) => p.AI.Enable(true));
                OnStartBattle();
            }
        }

        public void OnDie()
        {
            // The DIE state check makes repeated calls do nothing, so despawning and the
            // deactivation coroutine run once per death.
            if (this.state.GetState() == STATE_PAYER.DIE)
            {
                return;
            }
            this.state.NextState(STATE_PAYER.DIE);

            // This player is recorded as the dead player and removed from the in-game list before
            // units get OnDie, so unit handlers already see it as out of play.
            Singleton<BattlePlayerManager>.Instance.deadPlayer = this;
            Singleton<BattlePlayerManager>.Instance.RemoveInGamePlayer(this);
            spawnEventController.Despawn();

            if (UIController != null)
            {
                UIController.Disable();
            }

            RunFunctionAllUnit(p => p.OnDie());


            if (UIController)
            {
                UIController.Disable();
            }
            if (focusUI != null)
            {
                focusUI.EnableAll(false);
            }

            


            if (tracker != null)
            {
                tracker.CollideWithBoids(false);
            }

            // The object stays visible for 5 seconds after death before _DeactivateCoroutine hides
            // it.
            StartCoroutine(_DeactivateCoroutine(5.0f));
        }

        /// <summary>
        /// Unlike _Hide, this also calls Deactivate on every unit. It does not remove the player
        /// from the in-game list, because OnDie already did.
        /// </summary>
        IEnumerator _DeactivateCoroutine(float time)
        {
            yield return new WaitForSeconds(time);

            Singleton<GameManager>.Instance.cameraManager.ReleaseMainCameraFollowingTarget(cameraPostionTransform);

            RunFunctionAllUnit(p => p.Deactivate());
            gameObject.SetActive(false);
            DisableAll();
        }


        public void EnableAI(bool value)
        {
            RunFunctionShooter(SHOOTER_TYPE.ALL, p => p.AI.Enable(value));
        }


        /// <summary>
        /// Reuses a shooter already in the Driver seat; otherwise BattleUnitCreator builds one and
        /// returns its prefab through the out parameter. An existing avata replaces that prefab. If
        /// no prefab results, SetDriverAvatar returns without doing anything.
        /// </summary>
        public void CreateDriver()
        {
            if(playerInfo.driver == null )
            {
                return;
            }

            GameObject driverPrefab = null;
            ShooterBase driverShooter = null;
            driverShooter = GetShooter(CharType.Driver);
            if (driverShooter == null)
            {
                driverShooter = BattleUnitCreator.CreateDriver(playerInfo.driver.shooterBaseInfo, out driverPrefab);
            }
            if( driverShooter.avata != null )
            {
                driverPrefab = driverShooter.avata;
            }
            SetDriverAvatar(driverShooter, driverPrefab, playerInfo.driver);
        }

        /// <summary>
        /// Every entry in shooters is written into the Shooter00 seat. From the second pass on,
        /// GetShooter finds the shooter created in the first pass, so it is reused and re-set with
        /// that entry's info. With three entries, the Shooter00 seat ends up carrying the third
        /// entry's info.
        /// </summary>
        public void CreateShooter()
        {
            if (playerInfo.shooters == null)
                return;

            for (int n = 0; n < playerInfo.shooters.Count; n++)
            {
                cShooterInfo shooterInfo = playerInfo.shooters[n];
                GameObject shooterPrefab = null;
                ShooterBase shooterShooter = null;
                shooterShooter = GetShooter(CharType.Shooter00);
                if (shooterShooter == null)
                {
                    // The costume indexer expects Head and Body entries in costumeInfos for every
                    // shooter that has to be created.
                    shooterShooter = BattleUnitCreator.CreateShooter(shooterInfo.shooterBaseInfo, shooterInfo.shooterBaseInfo.costumeInfos[DefsCostume.COSTUME_AVATA_TYPE.Head], shooterInfo.shooterBaseInfo.costumeInfos[DefsCostume.COSTUME_AVATA_TYPE.Body],out shooterPrefab);
                }
                if (shooterShooter.avata != null)
                {
                    shooterPrefab = shooterShooter.avata;
                }

                
                SetShooterAvatar(shooterShooter, shooterPrefab, shooterInfo, CharType.Shooter00);
            }
        }



        /// <summary>
        /// Only the car's explosion state is reset; the seats are left as they are.
        /// </summary>
        public void Reset()
        {
            if (carSet != null)
            {
                if (carSet.mafiaCar != null)
                {
                    carSet.mafiaCar.ResetExplosion();
                }
            }
        }

        /// <summary>
        /// Marks the player as local or remote, then builds everything in order. The tracker must
        /// exist before CreateCar hands it to the car. All seats and the car must exist before
        /// _RebindTransform places them on sockets. The units must be in unitList before AI is
        /// assigned and OnInitBattle runs.
        /// </summary>
        public void Setup(bool isLocal)
        {
            playerInfo.playerData.localUser = isLocal;
            if (UIController == null)
            {
                UIController = GetComponent<PlayerUIController>();
            }


            // 정해진 순서가 중요하다.
            if (UIController != null)
            {
                UIController.Enable();
            }
            tracker = GetComponent<Tracker>();
            tracker.CreateTracker();
            CreateDriver();
            CreateShooter();
            CreateCar();
            _RebindTransform();

            foreach(var e in passengers_charType)
            {
                // Every seat's avatar is sent CombatReady with true, so every seat needs an avatar
                // at this point.
                e.Value.avatar.SendMessage("CombatReady", true);
            }
            if (bombingPlace)
            {
                bombingPlace.gameObject.SetActive(false);
            }

            // Potion, repair kit and stimpack become the consumable; every other item type is cast
            // to GrenadeType. Later items overwrite earlier ones, so the last item of each kind
            // wins.
            if (playerInfo.playerData.itemInfos.Count > 0)
            {
                for (int n = 0; n < playerInfo.playerData.itemInfos.Count; n++)
                {
                    ConsumableItemType_new itemType = playerInfo.playerData.itemInfos[n].itemType;
                    switch ((ConsumableItemType)itemType)
                    {
                        case ConsumableItemType.POTION: case ConsumableItemType.REPAIRKIT: case ConsumableItemType.STIMPACK:
                            {
                                consumableItemCategory = (ConsumableItemType)itemType;
                            }
                            break;
                        default:
                            {
                                throwableItemCategory = (GrenadeType)itemType;
                            }
                            break;
                    }
                }
            }

            // The state object is created once and reused, but InitState runs on every Setup.
            if (state == null)
            {
                state = PlayerState.Create(this);
            }
            state.InitState();

            if (UIController)
            {
                UIController.ActivateUIAll(true);
            }

            if (focusUI)
            {
                focusUI.Init(this);
            }

            for (int n = 0; n < unitList.Count; n++)
            {
                Singleton<BattlePlayerManager>.Instance.SetAI(unitList[n]);
            }

            OnInitBattle();
        }

        /// <summary>
        /// Does nothing when driverPrefab is null. Otherwise it fills or creates the Driver seat,
        /// parents the shooter to this player, resets local transforms, applies driver info when
        /// the shooter is a Driver, and registers the unit and its health ownership.
        /// </summary>
        public void SetDriverAvatar(ShooterBase driverShooter, GameObject driverPrefab, cDriverInfo info)
        {

            ShooterSet set = null;
            if (driverPrefab == null)
            {
                return;
            }

            // HP data comes from playerInfo.driver rather than from the info argument.
            Singleton<ItemManager>.Instance.UpdateAvataHpData(driverShooter.gameObject, playerInfo.driver.shooterBaseInfo.hpInfo);

            if (passengers_charType.ContainsKey(CharType.Driver) == false)
            {
                set = new ShooterSet();
                passengers_charType.Add(CharType.Driver, set);
            }
            else
            {
                set = passengers_charType[CharType.Driver];
            }

            set.avatar = driverPrefab;
            set.shooter = driverShooter;

            set.shooter.transform.parent = transform;
            set.shooter.characterType = CharType.Driver;
            set.shooter.transform.InitLocalTransform();
            set.avatar.transform.InitLocalTransform();
            Driver driver = set.shooter as Driver;
            if (driver != null)
            {
                driver.SetInfo(info);
            }

            if (set.shooter != null)
            {
                set.shooter.player = this;
                AddUnit(set.shooter);
            }

            set.shooter.health = set.shooter.GetComponentInChildren<HealthSystem>();
            set.shooter.health.OwnerPlayer = this;
            set.shooter.health.OwnerUnit = set.shooter;

            MafiaBaseAnimator anim = set.avatar.GetComponent<MafiaBaseAnimator>();

            if (UIController != null)
            {
                // The HP bar for this unit id, if the UI has one, is made to follow the avatar's
                // head bone.
                PositionFollow follow = UIController.GetHpPosition(set.shooter.unitBaseInfo.nUnitId);
                if (follow != null)
                {
                    follow.target = anim.headBone;
                }
            }

            // Weapon sockets start at the animator's bones. The child search below can override
            // one hand, but it stops at the first Dummy_Weapon or Dummy_WeaponL it finds, so at
            // most one socket is replaced.
            set.shooter.weaponSocket[GunHandType.RightHand] = anim.weaponBone;
            set.shooter.weaponSocket[GunHandType.LeftHand] = anim.weaponBone_left;

            Transform[] transformItem = set.avatar.GetComponentsInChildren<Transform>();
            foreach (Transform t in transformItem)
            {
                if (t.name == "Dummy_Weapon")
                {
                    set.shooter.weaponSocket[GunHandType.RightHand] = t;
                    break;
                }
                else if (t.name == "Dummy_WeaponL")
                {
                    set.shooter.weaponSocket[GunHandType.LeftHand] = t;
                    break;
                }
            }
            set.shooter.ChangeAvatar(set.avatar);
        }

        /// <summary>
        /// Same seat wiring as SetDriverAvatar, for any seat given by posIndex. There is no early
        /// return on a null avatar. Sockets come only from the animator bones, and ChangeAvatar
        /// runs before the HP bar is bound to the head bone.
        /// </summary>
        public void SetShooterAvatar(ShooterBase shooter, GameObject avatarPrefab, cShooterInfo shooterInfo ,CharType posIndex)
        {
            Singleton<ItemManager>.Instance.UpdateAvataHpData(shooter.gameObject, shooterInfo.shooterBaseInfo.hpInfo);

            ShooterSet set = null;

            if (passengers_charType.ContainsKey(posIndex) == false)
            {
                set = new ShooterSet();
                passengers_charType.Add(posIndex, set);
            }
            else
            {
                set = passengers_charType[posIndex];
            }

            set.shooter = shooter;
            Shooter shooterComponent = set.shooter as Shooter;
            if (shooterComponent != null)
            {
                shooterComponent.SetInfo(shooterInfo);
            }

            set.shooter.player = this;
            AddUnit(set.shooter);

            set.shooter.characterType = posIndex;
            set.avatar = avatarPrefab;

            set.shooter.health = set.shooter.GetComponentInChildren<HealthSystem>();
            set.shooter.health.OwnerPlayer = this;
            set.shooter.health.OwnerUnit = set.shooter;

            set.shooter.transform.InitLocalTransform();
            set.avatar.transform.InitLocalTransform();

            MafiaBaseAnimator anim = set.avatar.GetComponent<MafiaBaseAnimator>();

            set.shooter.weaponSocket[GunHandType.RightHand] = anim.weaponBone;
            set.shooter.weaponSocket[GunHandType.LeftHand] = anim.weaponBone_left;

            set.shooter.ChangeAvatar(set.avatar);

            if (UIController != null)
            {
                PositionFollow follow = UIController.GetHpPosition(set.shooter.unitBaseInfo.nUnitId);
                if (follow != null)
                {
                    follow.target = set.avatar.GetComponent<MafiaBaseAnimator>().headBone;
                }
            }
        }

        /// <summary>
        /// Returns with no car when carInfo is null. The car avatar is created only once, from the
        /// first skin entry, so skinInfo needs at least one element. Later calls reuse the same
        /// avatar and only re-apply info and wiring.
        /// </summary>
        public void CreateCar()
        {
            if (playerInfo.carInfo == null)
            {
                return;
            }
            if (carSet == null)
            {
                carSet = new CarSet();
            }
            if (carSet.avatarCar == null)
            {
                carSet.avatarCar = Singleton<ItemManager>.Instance.CreateCar(
                    playerInfo.carInfo.skinInfo[0].assetBundleName,
                    playerInfo.carInfo.skinInfo[0].prefabName,
                    LoadedAssetType.Unit);
            }

            carSet.avatarCar.GetComponent<MafiaCar>().SetInfo(playerInfo.carInfo);

            // Transform.Find looks for a child path named SocketCar under this player.
            Transform carSocket = this.transform.Find("SocketCar");
            carSet.avatarCar.transform.parent = carSocket;
            carSet.avatarCar.transform.InitLocalTransform();
            carSet.mafiaCar = carSet.avatarCar.GetComponent<MafiaCar>();
            carSet.mafiaCar.player = this;
            AddUnit(carSet.mafiaCar);
            carSet.mafiaCar.Init();
            // Needs the tracker that Setup created before this call.
            carSet.mafiaCar.SetTracker(tracker);
            Unit u_tcar = GetUnit(CharType.Car);
            // The car's HealthSystem is read from the avatar root itself, not from its children as
            // for shooters.
            u_tcar.health = carSet.avatarCar.GetComponent<HealthSystem>();
            u_tcar.health.OwnerPlayer = this;
            u_tcar.health.OwnerUnit = u_tcar;
        }


        /// <summary>
        /// Flips every seat with SetBack and turns the bullet board: front position gets a yaw of
        /// 180 and back gets 0, while the x and z angles are kept.
        /// </summary>
        public void SetBackRunner(bool bBack)
        {
            isBackPos = bBack;

            RunFunctionShooter(SHOOTER_TYPE.ALL, (p)=>p.SetBack(isBackPos));

            Vector3 bulletBoardLocalRotation = bulletBoard.transform.localRotation.eulerAngles;
            if (bBack == false)
            {
                bulletBoardLocalRotation.y = 180.0f;
            }
            else
            {
                bulletBoardLocalRotation.y = 0.0f;
            }
            bulletBoard.transform.localEulerAngles = bulletBoardLocalRotation;
        }


        /// <summary>
        /// Needs the car unit and its health to exist; this looks only at the car, not the seats.
        /// </summary>
        public bool IsCarDead()
        {
            Unit carUnit = GetUnit(CharType.Car);
            if (carUnit.health.dead == true)
                return true;

            return false;
        }
        /// <summary>
        /// True if any seat unit or the car has health.dead set. Every unit is visited even after
        /// one is found dead.
        /// </summary>
        public bool IsDead()
        {
            bool ret = false;
            RunFunctionAllUnit(p => {
                if (p.health.dead == true)
                {
                    ret = true;
                }
            });
            return ret;
        }



        /// <summary>
        /// Seats run in dictionary enumeration order, and the car always runs last; carSet has to
        /// be set before any call.
        /// </summary>
        public void RunFunctionAllUnit(Action<Unit> function)
        {
            foreach (var e in passengers_charType)
            {
                function(e.Value.shooter);
            }

            function(carSet.mafiaCar);
        }

        /// <summary>
        /// ALL reaches every seat, DRIVER only the Driver seat, and any other value every seat
        /// except Driver. For example, SHOOTER with seats Driver and Shooter00 calls only
        /// Shooter00.
        /// </summary>
        public void RunFunctionShooter(SHOOTER_TYPE shooterType, Action<ShooterBase> function)
        {
            foreach (var e in passengers_charType)
            {
                if (shooterType == SHOOTER_TYPE.ALL)
                {
                    function(e.Value.shooter);
                }
                else if ( (e.Key == CharType.Driver) && (shooterType == SHOOTER_TYPE.DRIVER) )
                {
                    function(e.Value.shooter);
                }
                else if ((e.Key != CharType.Driver) && (shooterType != SHOOTER_TYPE.DRIVER))
                {
                    function(e.Value.shooter);
                }
            }
        }



        public void DisableAll()
        {
            RunFunctionAllUnit(u =>
            {
                u.Disable();
            });

            DisableTracker();
        }

        public void DisableTracker()
        {
            if (tracker != null)
            {
                tracker.Disable();
            }
        }

        /// <summary>
        /// Initialises the tracker and moves it one zero-length frame. A teammate of the local
        /// player copies its isBackPos, and an opponent takes the opposite. For example, a local
        /// isBackPos of true gives teammates true and enemies false. With no local player,
        /// orientation is left unchanged. OnPlay builds the id lookup and registers the player
        /// before OnStart runs.
        /// </summary>
        public void InitForBattle()
        {
            tracker.InitTracker();
            tracker.FrameMove(0.0f);

            var my = Singleton<BattlePlayerManager>.Instance.GetMyPlayer();

            if ( my != null )
            {
                if (playerInfo.playerData.teamNum == Singleton<BattlePlayerManager>.Instance.GetMyPlayer().playerInfo.playerData.teamNum)
                {
                    // 여기서 설정
                    SetBackRunner(Singleton<BattlePlayerManager>.Instance.GetMyPlayer().isBackPos);
                }
                else
                {
                    // 여기서 설정
                    SetBackRunner(!Singleton<BattlePlayerManager>.Instance.GetMyPlayer().isBackPos);
                }
            }

            carSet.mafiaCar.SetCulling(playerInfo.playerData.controlledTarget);
            OnPlay();
            OnStart();
        }

        /// <summary>
        /// UIController is used without a null check, so this needs a player that has a UI
        /// controller.
        /// </summary>
        public void Emoji(int emoji_id)
        {
           UIController.ShowEmoji(emoji_id);
        }

        /// <summary>
        /// Moves the runner to track zone F_09 over runawayTime seconds, then hides the player once
        /// that same time has passed. Does nothing when there is no tracker.
        /// </summary>
        public void Runway(float runawayTime)
        {
            if (tracker != null)
            {
                TRACK_POSITION_ZONE startF = TRACK_POSITION_ZONE.F_09;

                tracker.runner.MoveToTrackPosition(startF, runawayTime);

                StartCoroutine(_Hide(runawayTime));
            }
        }

        /// <summary>
        /// Unlike _DeactivateCoroutine, units are disabled but not deactivated, and the player is
        /// removed from the in-game list only after it is hidden.
        /// </summary>
        IEnumerator _Hide(float time)
        {
            yield return new WaitForSeconds(time);

            Singleton<GameManager>.Instance.cameraManager.ReleaseMainCameraFollowingTarget(cameraPostionTransform);

            DisableAll();
            gameObject.SetActive(false);
            Singleton<BattlePlayerManager>.Instance.RemoveInGamePlayer(this);
        }
    }

}
