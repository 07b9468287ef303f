/*
 * Exercises battle-side behaviour: HP sync packets from a fake battle server, unit registration,
 * leaving through the menu or the result popup, time scale on victory, damage marks and focus
 * markers, skill casts and throws, relay packets, cooldown charging, PlayMaker actions on guns and
 * AI, and ragdolls. Tests that talk to servers run inside a BattleWorld, and the rest call
 * Game.Reset first instead. SpawnMyUnit, SyncHP, RunAction and MyGun build the shared fixtures: a
 * local player's registered unit, a one-unit HPSync packet, a two-state machine and a bare
 * automatic gun.
 */
using System.Collections.Generic;
using MafiaPacket;
using Nettention.Proud;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class BattleFightTests
	{
		/// <summary>
		/// Builds a unit owned by a local, controlled player with id 1 and gives it a health system
		/// with the given maximum. It registers the unit with BattlePlayerManager and lets one
		/// frame pass before returning.
		/// </summary>
		static Unit SpawnMyUnit(int unitId, float maxHP)
		{
			MAFIA.Player player = new GameObject("Player").AddComponent<MAFIA.Player>();
			player.playerInfo = new cPlayerInfo { playerData = new cPlayerData { player_id = 1, localUser = true, controlledTarget = true } };
			Unit unit = new GameObject("Unit").AddComponent<Unit>();
			unit.SetInfo(new cUnitBaseInfo { nUnitId = unitId });
			unit.player = player;
			unit.CreateHealthSystem();
			unit.health.maxHP = maxHP;
			BattlePlayerManager.Instance.AddUnit(unit);
			Game.Frames(1);
			return unit;
		}

		/// <summary>
		/// Sends one HPSync for a single unit with one damage entry. That entry's hp is the new
		/// absolute HP, not the damage: from 100, a value of 60 means 40 damage.
		/// </summary>
		static void SyncHP(BattleWorld world, int unitId, float hp)
		{
			HPInfoUnit hit = new HPInfoUnit { damage_type_list_count = 1 };
			hit.unit_info.unit_id = unitId;
			hit.damage_type_list.Add(new DamageTypeUnit { hp = hp, hp_regen_max = 100 });
			HPInfo info = new HPInfo { hpinfo_unit_count = 1 };
			info.hpinfo_unit_list.Add(hit);
			world.Battle.Send.HPSync(world.Battle.Client, RmiContext.ReliableSend, "room-1", info);
		}

		[Fact]
		public void TheBattleServersHpSyncDamagesTheUnitAndNeverTakesItBelowZero()
		{
			using (BattleWorld world = new BattleWorld())
			{
				world.MatchToBattle();
				Unit unit = SpawnMyUnit(11, 100f);
				List<string> hits = new List<string>();
				// The callback records damage and ratio as text. The first sync from 100 to 60
				// must read "40 0.6", and the second asks for -10, so health must stop at 0 with a
				// zero ratio.
				unit.health.onDamageHpCallback = (damage, ratio) => hits.Add(damage + " " + ratio);

				SyncHP(world, 11, 60f);
				Game.RunUntil(() => hits.Count == 1);
				Assert.Equal(60f, unit.health.currentHP);
				Assert.Equal("40 0.6", hits[0]);

				SyncHP(world, 11, -10f);
				Game.RunUntil(() => hits.Count == 2);
				Assert.Equal(0f, unit.health.currentHP);
				Assert.Equal(0f, unit.health.GetCurrentHPRatio);
			}
		}

		[Fact]
		public void AnHpSyncListingAUnitNotSpawnedHereStillAppliesToTheOtherUnits()
		{
			using (BattleWorld world = new BattleWorld())
			{
				world.MatchToBattle();
				Unit unit = SpawnMyUnit(11, 100f);
				// Unit 12 is listed first and was never spawned. The test finishes only if unit
				// 11, listed after it, still drops to 60.
				HPInfo info = new HPInfo { hpinfo_unit_count = 2 };
				foreach (int unitId in new[] { 12, 11 })
				{
					HPInfoUnit hit = new HPInfoUnit { damage_type_list_count = 1 };
					hit.unit_info.unit_id = unitId;
					hit.damage_type_list.Add(new DamageTypeUnit { hp = 60f, hp_regen_max = 100 });
					info.hpinfo_unit_list.Add(hit);
				}

				world.Battle.Send.HPSync(world.Battle.Client, RmiContext.ReliableSend, "room-1", info);
				Game.RunUntil(() => unit.health.currentHP == 60f);
			}
		}

		[Fact]
		public void AUnitAlreadyInTheBattleGoesIntoPlayWithItsPlayer()
		{
			using (BattleWorld world = new BattleWorld())
			{
				world.MatchToBattle();
				Unit unit = SpawnMyUnit(11, 100f);
				// The unit is already in BattlePlayerManager from SpawnMyUnit and is also added to
				// its player. OnPlay must leave it findable both in the full list and by id 11.
				unit.AI = new GameObject("AI").AddComponent<UnitAI>();
				unit.player.AddUnit(unit);

				unit.player.OnPlay();

				Assert.Contains(unit, BattlePlayerManager.Instance.GetUnitAll(true));
				Assert.Same(unit, BattlePlayerManager.Instance.GetUnit(11));
			}
		}

		[Fact]
		public void LeavingThroughTheInBattleMenuTellsTheBattleServer()
		{
			using (BattleWorld world = new BattleWorld())
			{
				// A story battle on map 40 is joined on the battle server before the menu's
				// EndBattle, which must send Exit.
				world.Start(BattleType.PVE_Story, new PVE_Story_BattleInfo { PVEBattleType = BattleType.PVE_Story, mapId = 40 });
				world.EnterAndRegister();
				world.Match.Match(world.Battle, BattleWorld.Me, 0, "story-room", BattleType.PVE_Story);
				world.Battle.WaitFor("Join");

				Prefab.Popup<IngameOptionPopup>().EndBattle();

				world.Battle.WaitFor("Exit");
			}
		}

		[Theory]
		[InlineData(BattleType.PVE_Story, true)]
		[InlineData(BattleType.PVE_Sponsor, true)]
		[InlineData(BattleType.PVP_User, false)]
		public void TheInBattleMenuOffersLeavingOnlyInStoryAndSponsorBattles(BattleType type, bool offered)
		{
			using (BattleWorld world = new BattleWorld())
			{
				// Sponsor battles open with sponsor info and the other types with story info. Only
				// the exit button's active state is checked.
				world.Holder.OpenBattle(type, type == BattleType.PVE_Sponsor ? new MasterData.WASObject_SponsorInfo() : (object)new PVE_Story_BattleInfo());
				IngameOptionPopup menu = Prefab.Popup<IngameOptionPopup>();

				menu.OnOpenEnter(null, () => { });

				Assert.Equal(offered, menu.exitGameButton.activeSelf);
			}
		}

		[Fact]
		public void ConfirmingTheResultLeavesTheBattleServerAndGoesBackToTheLobby()
		{
			using (BattleWorld world = new BattleWorld())
			{
				// An empty agit table is set before the result popup's OK. That OK must leave the
				// battle server and switch to the lobby state, the Lobby zone and the agit scene.
				MasterTable.Instance.master_agit = new MasterData.MasterAgit[0];
				world.MatchToBattle();
				GameResultPopup result = Prefab.Popup<GameResultPopup>();

				result.OnOK();

				world.Battle.RunUntil(() => !world.Battle.Joined);
				Assert.Equal(CEO.State.eLobby, CEO.Instance.state);
				Assert.Equal(GAME_ZONE_TYPE.Lobby, mfSceneManager.Instance.nextZone);
				Assert.Equal(SCENE_TYPE.SCENE_AGIT, mfSceneManager.Instance.nowScene);
			}
		}

		[Fact]
		public void TheVictoryFreezesTimeEvenWhileTheEndSlowdownIsStillBlending()
		{
			Game.Reset();
			// SetTimeScale starts the slowdown, which is still blending when the victory popup
			// stops two frames later. Time scale must still end at 0.
			Singleton.Singleton<TimeManager>.Instance.SetTimeScale(0.2f, 0.5f);
			Game.Frames(2);

			new GameObject("Victory").AddComponent<VictoryPopup>()._Stop();
			Game.Frames(2);

			Assert.Equal(0f, Time.timeScale);
		}

		[Fact]
		public void ACarsDamageLevelMarkSpawnsAtTheDisplaysOwnPlace()
		{
			Game.Reset();
			World2ScreenUI mark = Prefab.Make<World2ScreenUI>();
			mark.gameObject.AddComponent<mfObjectPoolElement>();
			DamageNumberDisplay display = Prefab.Make<DamageNumberDisplay>(null, true);
			display.carDamagePrefabList.Add(new CarDamageLevelType { level = DamagedLevel.Damaged2, prefab = mark.gameObject });
			// The display sits at x 5 with scale 2. The mark must still appear under it with zero
			// local position and unit local scale.
			display.transform.position = new Vector3(5f, 0f, 0f);
			display.transform.localScale = Vector3.one * 2f;

			display.ShowCarDamageLevelUI(null, DamagedLevel.Damaged2);

			Transform shown = display.GetComponentInChildren<World2ScreenUI>().transform;
			Assert.Equal(Vector3.zero, shown.localPosition);
			Assert.Equal(Vector3.one, shown.localScale);
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void APlayersFocusUIWithOneMarkerMissingStillStartsAndEndsWithTheBattle(bool targetGiven)
		{
			Game.Reset();
			PlayerFocusUI focus = new GameObject("Focus").AddComponent<PlayerFocusUI>();
			GameObject marker = new GameObject("Marker");
			// Only one of the two markers is set, and starting the battle must cope with the
			// missing one. EnableAll(false) must then hide the set marker, which by that point
			// sits under the focus transform.
			if (targetGiven)
				focus.targetMarker = marker;
			else
				focus.specialTargetMarker = marker;

			focus.OnStartBattle();
			focus.EnableAll(false);

			Assert.False(marker.activeSelf);
			Assert.Same(focus.transform, marker.transform.parent);
		}

		[Fact]
		public void TheFriendSkillButtonWithNoDriverSkillIsNotCooling()
		{
			Game.Reset();
			// A freshly made controller has no driver skill, so IsCoolTime must report false.
			BattleSkillUIController skills = Prefab.Make<BattleSkillUIController>(null, true);

			Assert.False(skills.IsCoolTime());
		}

		[Theory]
		[InlineData(MAFIA.SKILL_CAST_INTURRUPT_TYPE.NONE, 0f)]
		[InlineData(MAFIA.SKILL_CAST_INTURRUPT_TYPE.HP, 50f)]
		public void AHitSmallerThanTheCastsInterruptBudgetDoesNotBreakTheCast(MAFIA.SKILL_CAST_INTURRUPT_TYPE type, float budget)
		{
			using (BattleWorld world = new BattleWorld())
			{
				world.MatchToBattle();
				Unit unit = SpawnMyUnit(11, 100f);
				GameObject skill = new GameObject("Skill");
				SkillCastBase cast = new GameObject("Cast").AddComponent<SkillCastBase>();
				SkillStateBase failed = new GameObject("Failed").AddComponent<SkillStateBase>();
				cast.transform.parent = skill.transform;
				failed.transform.parent = skill.transform;
				// NONE with budget 0 and HP with budget 50 must both survive the 40 damage from
				// 100 to 60. In both cases the cast stays active and the fail state stays
				// inactive.
				cast.inturruptType = type;
				cast.inturruptValue = budget;
				cast.castingTime = 5f;
				cast.nextState_fail = failed;
				SkillBehaviour behaviour = skill.AddComponent<SkillBehaviour>();
				behaviour.OwnerObj = unit;
				behaviour.startState = cast;
				behaviour.StartBehaviour();
				int hits = 0;
				unit.health.onDamageHpCallback += (damage, ratio) => hits++;

				SyncHP(world, 11, 60f);
				Game.RunUntil(() => hits == 1);

				Assert.True(cast.gameObject.activeSelf);
				Assert.False(failed.gameObject.activeSelf);
			}
		}

		[Theory]
		[InlineData(true, MAFIA.SKILL_END_TYPE.ANIMATION_END_CALLBACK, MafiaAnimationType.NONE)]
		[InlineData(true, MAFIA.SKILL_END_TYPE.TIME, MafiaAnimationType.BOSS_CAT_SKILL_01_FIRE)]
		[InlineData(false, MAFIA.SKILL_END_TYPE.ANIMATION_END_CALLBACK, MafiaAnimationType.NONE)]
		[InlineData(false, MAFIA.SKILL_END_TYPE.TIME, MafiaAnimationType.BOSS_CAT_SKILL_01_FIRE)]
		public void AThrowSkillThrowsOncePerTargetAndEndsWithoutAnAnimationToWaitFor(bool dual, MAFIA.SKILL_END_TYPE endType, MafiaAnimationType animationType)
		{
			Game.Reset();
			// Both throw actions get the same setup: unit 11 owns the skill, the animator's bones
			// are its own transform, and the packet player lists unit 12, never spawned, then unit
			// 11. Exactly one pooled object must spawn. The action stays active only when it ends
			// on TIME with 5 seconds to run; on ANIMATION_END_CALLBACK with no animation it must
			// already be inactive.
			Unit target = SpawnMyUnit(11, 100f);
			Thrower thrower = new GameObject("Thrower").AddComponent<Thrower>();
			ExplosionThowableObj throwable = new GameObject("Throwable").AddComponent<ExplosionThowableObj>();
			throwable.throwObject = new GameObject("Model");
			MafiaBaseAnimator animator = new GameObject("Animator").AddComponent<MafiaBaseAnimator>();
			animator.animator = animator.gameObject.AddComponent<Animator>();
			animator.weaponBone = animator.weaponBone_left = animator.transform;
			target.effectManager = target.gameObject.AddComponent<BattleObjectEffectManagerSet>();
			target.effectManager.AddManager(target.gameObject.AddComponent<BattleObjectEffectManager>());
			target.effectManager.effectManager[0].effectSetList.Add(new BattleObjectEffectPosisionSet { transform = animator.transform });
			GameObject skill = new GameObject("Skill");
			SkillStateBase action;
			if (dual)
			{
				SkillAction_DualThrow dualThrow = new GameObject("DualThrow").AddComponent<SkillAction_DualThrow>();
				dualThrow.endType = endType;
				dualThrow.endTime = 5f;
				dualThrow.animationType = animationType;
				dualThrow.thrower = thrower;
				dualThrow.throwableObj = throwable;
				action = dualThrow;
			}
			else
			{
				SkillAction_Throw2 throw2 = new GameObject("Throw2").AddComponent<SkillAction_Throw2>();
				throw2.endType = endType;
				throw2.endTtime = 5f;
				throw2.animationType = animationType;
				throw2.thrower = thrower;
				throw2.throwableObj = throwable;
				action = throw2;
			}
			action.transform.parent = skill.transform;
			SkillBehaviour behaviour = skill.AddComponent<SkillBehaviour>();
			behaviour.OwnerObj = target;
			behaviour.mafiaAnimator = animator;
			behaviour.packetPlayer.targets.Add(new SkillTargetInfo { unitId = 12 });
			behaviour.packetPlayer.targets.Add(new SkillTargetInfo { unitId = 11 });

			action.gameObject.SetActive(true);
			action.OnStartState();
			animator.StartAction();

			Assert.Single(Object.FindObjectsOfType<mfObjectPoolElement>(), element => element.spawnedFromPool);
			Assert.Equal(endType == MAFIA.SKILL_END_TYPE.TIME, action.gameObject.activeSelf);
		}

		[Fact]
		public void ARelayPacketThatCannotBeUnpackedIsDroppedSoTheNextOneStillPlays()
		{
			Game.Reset();
			SkillBehaviourPacketPlayer player = new SkillBehaviourPacketPlayer();
			// The UNITIDS entry claims one unit but carries no list entries, so adding it throws.
			// The next state and VARIABLES entry must still set hits to "3" and leave no data
			// queued.
			SkillRelayDataInfos bad = new SkillRelayDataInfos { datatype = (int)MAFIA.SKILL_STATE_DATA_TYPE.UNITIDS, unit_count_ = 1 };
			SkillRelayDataInfos good = new SkillRelayDataInfos { datatype = (int)MAFIA.SKILL_STATE_DATA_TYPE.VARIABLES, unit_count_ = 1 };
			good.SkillRelayData_list_.Add(new SkillRelayData { skey = "hits", sdata = "3" });
			player.AddRcvState(new GameObject("First").AddComponent<SkillStateBase>());
			Assert.ThrowsAny<System.Exception>(() => player.AddRcvData(bad));

			player.AddRcvState(new GameObject("Second").AddComponent<SkillStateBase>());
			player.AddRcvData(good);

			Assert.Equal("3", (string)player.variables["hits"]);
			Assert.Empty(player.rcvData);
		}

		[Fact]
		public void AClientPercentageConditionBelowAHundredPassesOnlySomeOfTheTime()
		{
			Game.Reset();
			// A 50 percent greaterThan condition is rolled 200 times. With a real 50 percent
			// chance, a one-sided result across 200 rolls is very unlikely, so both outcomes must
			// appear.
			mfSECondition_Client_Percentage condition = mfSECondition_Client_Percentage.Create(new sSEConditionInfo { conditionValue1 = 50f, conditionValue2 = (float)MAFIA.Inequality.greaterThan });
			List<bool> rolls = new List<bool>();
			for (int i = 0; i < 200; i++)
				rolls.Add(condition.IsValid());

			Assert.Contains(true, rolls);
			Assert.Contains(false, rolls);
		}

		[Fact]
		public void ASkillChargesFastOnceThenEveryScaledCoolTimeUpToItsMaximum()
		{
			Game.Reset();
			// The cooler holds at most 2 charges. Each second passed is 30 pairs of Engine.Step
			// and cooler.Update.
			SkillCooler cooler = new SkillCooler(null, 2);
			List<SkillCooler.CHARGE_TYPE> charges = new List<SkillCooler.CHARGE_TYPE>();
			cooler.OnCoolCallBack = charges.Add;
			System.Action<float> pass = seconds =>
			{
				for (int i = 0; i < seconds * 30; i++)
				{
					Engine.Step();
					cooler.Update();
				}
			};

			// With StartCool(6, 0.5), the first charge is in by 1.2 s, no second by 3.9 s, and the
			// second by 4.4 s. Ten more seconds add nothing beyond the maximum of 2.
			cooler.StartCool(6f, 0.5f);
			pass(1.2f);
			Assert.Equal(1, cooler.GetNowChargeCount);
			pass(2.7f);
			Assert.Equal(1, cooler.GetNowChargeCount);
			pass(0.5f);
			Assert.Equal(2, cooler.GetNowChargeCount);
			pass(10f);
			Assert.Equal(2, cooler.GetNowChargeCount);

			// After one charge is spent and cooling restarts, no fast charge comes: the count is
			// still 1 at 2.7 s and reaches 2 by 3.2 s. The callback has fired three times in all,
			// once per charge gained.
			cooler.ReduceChargeCount();
			cooler.StartCool(6f, 0.5f);
			pass(2.7f);
			Assert.Equal(1, cooler.GetNowChargeCount);
			pass(0.5f);
			Assert.Equal(2, cooler.GetNowChargeCount);
			Assert.Equal(3, charges.Count);
		}

		// Runs the action as the one state of a machine that leaves for "Done" when it finishes.
		static PlayMakerFSM RunAction(FsmStateAction action)
		{
			PlayMakerFSM fsm = new GameObject("Fsm").AddComponent<PlayMakerFSM>();
			fsm.Fsm.States = new[]
			{
				new FsmState { Name = "Run", Actions = new[] { action }, Transitions = new[] { new FsmTransition { FsmEvent = new FsmEvent("FINISHED"), ToState = "Done" } } },
				new FsmState { Name = "Done", Actions = new FsmStateAction[0], Transitions = new FsmTransition[0] }
			};
			fsm.Fsm.StartState = "Run";
			Game.Frames(1);
			return fsm;
		}

		// A local shooter's automatic gun, not yet in any of the shooter's gun slots.
		static BulletGun MyGun()
		{
			MAFIA.Player player = new GameObject("Player").AddComponent<MAFIA.Player>();
			player.playerInfo = new cPlayerInfo { playerData = new cPlayerData { player_id = 1, localUser = true, controlledTarget = true } };
			GameObject shooter = new GameObject("Shooter");
			shooter.AddComponent<BattleGunManager>().enabled = false;
			ShooterBase owner = shooter.AddComponent<ShooterBase>();
			owner.player = player;
			owner.shooterAddStat.InitData(new cShooterBaseInfo { gunInfos = new List<cGunInfo>(), costumeInfos = new Dictionary<DefsCostume.COSTUME_AVATA_TYPE, cAvataCostumeInfo>() });
			owner.mafiaAnimator = shooter.AddComponent<MafiaShooterBaseAnimator>();
			owner.mafiaAnimator.animator = shooter.AddComponent<Animator>();
			BulletGun gun = new GameObject("Gun").AddComponent<BulletGun>();
			gun.Owner = owner;
			gun.OwnerManager = owner.gunManager;
			gun.gunInfo = new cGunInfo { stat = new cGunStat() };
			gun.gunData.NowGunStat = new cGunStat { fireRate = 0f };
			gun.gunController = gun.gameObject.AddComponent<GunControlManager>();
			gun.gunController.OwnerGun = gun;
			gun.recoil = gun.gameObject.AddComponent<GunRecoil>();
			gun.gunTriggerController = new BattleGunTriggerController_Auto { OwnerGun = gun };
			gun.gunCommander = gun.gameObject.AddComponent<GunStateCommander>();
			gun.gunCommander.InitData(gun);
			return gun;
		}

		[Theory]
		[InlineData(FSM_EventAI_Action_SetShooterAIPersonalData.ShooterAIPersonalDataType.fireSequentialMax, 3f, 3f)]
		[InlineData(FSM_EventAI_Action_SetShooterAIPersonalData.ShooterAIPersonalDataType.fireTermSecMax, 2f, 2f)]
		[InlineData(FSM_EventAI_Action_SetShooterAIPersonalData.ShooterAIPersonalDataType.accuracy, 2f, 0.999f)]
		public void AnEventAiSetsTimesAndCountsAsGivenAndKeepsRatiosBelowOne(FSM_EventAI_Action_SetShooterAIPersonalData.ShooterAIPersonalDataType type, float value, float stored)
		{
			Game.Reset();
			ShooterAI ai = new GameObject("AI").AddComponent<ShooterAI>();
			ai.shooterAIPersonalData = new ShooterAIPersonalData();

			// The action writes the field named by Type. Counts and times keep the given value,
			// while accuracy 2 is stored as 0.999.
			RunAction(new FSM_EventAI_Action_SetShooterAIPersonalData { shooterAIObj = new FsmGameObject { Value = ai.gameObject }, Type = type, value = value });

			// The field is read by the enum member's name through reflection, so each tested
			// member must match a field of ShooterAIPersonalData.
			Assert.Equal(stored, (float)typeof(ShooterAIPersonalData).GetField(type.ToString()).GetValue(ai.shooterAIPersonalData));
		}

		[Fact]
		public void PackingWithNoGunToSwapToStopsAtTheLoggedError()
		{
			Game.Reset();
			BulletGun gun = MyGun();

			// unpackGunId is an empty FsmInt, so there is no gun to swap to. After the animator's
			// gun-change event, the callback is cleared, the machine stays in Run and the gun
			// stays in PACK.
			PlayMakerFSM fsm = RunAction(new PackGunFsmAction { obj = new FsmGameObject { Value = gun.gameObject }, unpackGunId = new FsmInt() });
			gun.Owner.mafiaAnimator.ChangeGunFromAnimation();

			Assert.Null(gun.Owner.mafiaAnimator.changeGunCallback);
			Assert.Equal("Run", fsm.ActiveStateName);
			Assert.Equal(GUN_STATE_NEW.PACK, gun.gunCommander.gunStateData.state);
		}

		[Fact]
		public void ZoomingOutWaitsForTheFireRateThenFinishes()
		{
			Game.Reset();
			BulletGun gun = MyGun();
			// One shot now: the gun may fire again only after its fire rate (1 s here).
			gun.gunTriggerController.Trigger();
			gun.gunTriggerController.Update(0f);
			gun.gunTriggerController.DetriggerForce();

			PlayMakerFSM fsm = RunAction(new ZoomOutGunFsmAction { obj = new FsmGameObject { Value = gun.gameObject }, waitFirerate = ZoomOutGunFsmAction.WAIT_TYPE.WAIT_FIRERATE });

			// Right after starting, the machine is still waiting in Run. It must reach Done once
			// the fire rate wait has passed.
			Assert.Equal("Run", fsm.ActiveStateName);
			Game.RunUntil(() => fsm.ActiveStateName == "Done", 60);
		}

		[Fact]
		public void ARagdollGoesBackUnderItsCarAfterStartingThereAndBeingBlownTwice()
		{
			Game.Reset();
			GameObject car = new GameObject("Car");
			GameObject body = new GameObject("Body");
			body.transform.parent = car.transform;
			RagdollCharacter ragdoll = body.AddComponent<RagdollCharacter>();
			// The body starts under the car. Two explosions detach it, and turning the ragdoll off
			// must put it back under the car.
			Assert.Same(car.transform, body.transform.parent);

			ragdoll.Expolsion(60f, Vector3.zero, 5f, Vector3.zero);
			ragdoll.Expolsion(60f, Vector3.zero, 5f, Vector3.zero);
			Assert.Null(body.transform.parent);
			ragdoll.SetActivateRagdoll(false);

			Assert.Same(car.transform, body.transform.parent);
		}
	}
}
