/*
 * Shows a progress slider while the assets a battle needs are loaded in six parallel groups: the
 * environment scene, robot bodies, skill FX presets, projectile prefabs, portrait and skill icons,
 * and the environment's cell tile. Initialize starts one master coroutine, and that coroutine
 * starts one coroutine per group. Each group builds its descriptor list from the popup data, asks
 * the shared AssetBundleManager to preload it, and sends the manager's progress callback into a
 * property that refreshes the slider. The master coroutine waits for all six completion flags
 * before running the data's preloadedAction. Any group operation still running when the popup is
 * destroyed is cancelled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BridaFen.ABLib;
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Popups.Base;
using BridaFen.PerfLib.Profiling;
using BridaFen.Robocon.App.AssetBundles;
using BridaFen.Robocon.App.Battle;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Battle.ATB;
using BridaFen.Robocon.Domain.Battle.Skills;
using BridaFen.Robocon.Domain.Stats;
using ThriftMasterData;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.App.PopupControllers
{
	public class BattleLoadingPopupController : BasePopupController<BattleLoadingPopupData>
	{
		/// <summary>
		/// The slider's value is set to the mean of the six group progresses each time one of them
		/// changes.
		/// </summary>
		[SerializeField]
		private Slider _progressSlider;

        /// <summary>
        /// Each group keeps its descriptors, its in-flight operation and its last reported
        /// progress. The operation field is null before the group starts and again once its
        /// completion callback has arrived.
        /// </summary>
        private AssetDescriptor[] _sceneAssets;
        private ICancelableOperation _scenePreloadingOperation;
        private float _scenesProgress;

        private AssetDescriptor[] _bodyAssets;
        private ICancelableOperation _bodyPreloadingOperation;
        private float _bodiesProgress;

		private AssetDescriptor[] _fxPresetAssets;
		private ICancelableOperation _fxPresetPreloadingOperation;
		private float _fxPresetsProgress;

        private AssetDescriptor[] _projectileAssets;
        private ICancelableOperation _projectilePreloadingOperation;
        private float _projectilesProgress;

        private AssetDescriptor[] _iconAssets;
        private ICancelableOperation _iconPreloadingOperation;
        private float _iconsProgress;

        private AssetDescriptor _cellAsset;
        private ICancelableOperation _cellPreloadingOperation;
        private float _cellProgress;

        /// <summary>
        /// A group whose list is not built yet, or is empty, reads as 1 so it does not pull the
        /// average down. For example, a battle with no projectile skills still contributes a full
        /// sixth. Setting a value equal to the stored one skips the slider refresh.
        /// </summary>
        private float ScenesProgress
		{
			get { return _sceneAssets != null && _sceneAssets.Length >= 1 ? _scenesProgress : 1f; }
			set
			{
				if (_scenesProgress == value)
				{
					return;
				}
				_scenesProgress = value;
				RefreshProgress();
			}
		}

		private float BodiesProgress
		{
			get { return _bodyAssets != null && _bodyAssets.Length >= 1 ? _bodiesProgress : 1f; }
			set
			{
				if (_bodiesProgress == value)
				{
					return;
				}
				_bodiesProgress = value;
				RefreshProgress();
			}
		}

		private float FxPresetsProgress
		{
			get { return _fxPresetAssets != null && _fxPresetAssets.Length >= 1 ? _fxPresetsProgress : 1f; }
			set
			{
				if (_fxPresetsProgress == value)
				{
					return;
				}
				_fxPresetsProgress = value;
				RefreshProgress();
			}
		}

		private float ProjectilesProgress
		{
			get { return _projectileAssets != null && _projectileAssets.Length >= 1 ? _projectilesProgress : 1f; }
			set
			{
				if (_projectilesProgress == value)
				{
					return;
				}
				_projectilesProgress = value;
				RefreshProgress();
			}
		}

		private float IconsProgress
		{
			get { return _iconAssets != null && _iconAssets.Length >= 1 ? _iconsProgress : 1f; }
			set
			{
				if (_iconsProgress == value)
				{
					return;
				}

				_iconsProgress = value;
				RefreshProgress();
			}
		}

		/// <summary>
		/// This group has no empty-list fallback. Once started it always holds one descriptor, and
		/// it reads 0 until the loader reports.
		/// </summary>
		private float CellProgress
		{
			get { return _cellProgress; }
			set
			{
				if (_cellProgress == value)
				{
					return;
				}

				_cellProgress = value;
				RefreshProgress();
			}
		}

		/// <summary>
		/// This is a plain mean with six equal weights. For example, scenes done (1), bodies half
		/// loaded (0.5), no projectiles (1) and the other three at 0 give 2.5 / 6 ≈ 0.42.
		/// </summary>
		public float Progress
		{
			get { return (ScenesProgress + BodiesProgress + FxPresetsProgress + ProjectilesProgress + IconsProgress + CellProgress) / 6f; }
		}

		/// <summary>
		/// Preload runs the data's preloadedAction only after every group finishes. The explicit
		/// refresh afterwards makes the slider show the current mean even if no setter has changed
		/// a value yet.
		/// </summary>
		public override void Initialize()
		{
			Preload(_modelData.preloadedAction);
			RefreshProgress();
		}

		/// <summary>
		/// Only operations still in flight are cancelled, because each group's coroutine nulls its
		/// field as soon as its completion callback arrives.
		/// </summary>
		private void OnDestroy()
		{
			if (_scenePreloadingOperation != null)
			{
				_scenePreloadingOperation.Cancel();
				_scenePreloadingOperation = null;
			}

			if (_bodyPreloadingOperation != null)
			{
				_bodyPreloadingOperation.Cancel();
				_bodyPreloadingOperation = null;
			}

			if (_fxPresetPreloadingOperation != null)
			{
				_fxPresetPreloadingOperation.Cancel();
				_fxPresetPreloadingOperation = null;
			}

			if (_projectilePreloadingOperation != null)
			{
				_projectilePreloadingOperation.Cancel();
				_projectilePreloadingOperation = null;
			}

			if (_iconPreloadingOperation != null)
			{
				_iconPreloadingOperation.Cancel();
				_iconPreloadingOperation = null;
			}

			if (_cellPreloadingOperation != null)
			{
				_cellPreloadingOperation.Cancel();
				_cellPreloadingOperation = null;
			}
		}

		/// <summary>
		/// The coroutine is wrapped in Recorder.RecordCoroutine under the "Battle/Preload" label.
		/// The six group coroutines use the same label, passing 2 where this call passes 1.
		/// </summary>
		private void Preload(Action callback = null)
		{
            StartCoroutine(Recorder.RecordCoroutine("Preload", 1, "Battle/Preload", PreloadCoroutine(callback)));
		}

		/// <summary>
		/// All six groups are started without waiting between them, so they load in parallel, and
		/// each completion lambda flips only its own flag.
		/// </summary>
		private IEnumerator PreloadCoroutine(Action callback)
		{
            bool scenesDone = false;
            // If starting a group throws, its flag is set at once so the wait loop below cannot
            // stall on that group.
            try
            {
                PreloadScenes(() => { scenesDone = true; });
            }
            catch (Exception error)
            {
                scenesDone = true;
            }

            bool bodiesDone = false;
            try
            {
                PreloadBodies(() => { bodiesDone = true; });
            }
            catch (Exception error)
            {
                bodiesDone = true;
            }

			bool fxPresetsDone = false;
			try
			{
				PreloadFxPresets(() => { fxPresetsDone = true; });
			}
			catch (Exception error)
			{
				fxPresetsDone = true;
			}

            bool projectilesDone = false;
            try
            {
                PreloadProjectiles(() => { projectilesDone = true; });
            }
            catch (Exception error)
            {
                projectilesDone = true;
            }

            bool iconsDone = false;
            try
            {
                PreloadIcons(() => { iconsDone = true; });
            }
            catch (Exception error)
            {
                iconsDone = true;
            }

            bool cellsDone = false;
            try
            {
	            PreloadCells(() => { cellsDone = true; });
            }
            catch (Exception error)
            {
	            cellsDone = true;
            }

            // This runs once, after every group has been started and before the wait begins.
            Singleton<AssetBundleManager>.instance.Cleanup();

            // The loop polls once per frame until all six flags are set, and the callback runs
            // only after that. A group that never reports completion therefore keeps
            // preloadedAction from running.
            while (!scenesDone || !bodiesDone || !fxPresetsDone || !projectilesDone || !iconsDone || !cellsDone)
            {
                yield return null;
            }

	        if (callback != null)
	        {
		        callback();
	        }
        }

		private void PreloadScenes(Action callback = null)
		{
            StartCoroutine(Recorder.RecordCoroutine("PreloadScenes", 2, "Battle/Preload", PreloadScenesCoroutine(callback)));
		}

		private IEnumerator PreloadScenesCoroutine(Action callback)
		{
            // Only the environment's scene is added, so this group always has exactly one
            // descriptor.
            HashSet<AssetDescriptor> scenes = new HashSet<AssetDescriptor>();
            scenes.Add(AssetBundleNameHelper.GetAssetForEnvironment(_modelData.environmentId));
            _sceneAssets = scenes.ToArray();

            ScenesProgress = 0f;
            bool done = false;
            Exception[] errors = null;
            // The completion callback sets done whether or not errors came back, so a failed scene
            // load still lets the wait end.
            _scenePreloadingOperation = Singleton<AssetBundleManager>.instance.PreloadScenes(_sceneAssets, AssetBundlePriorityType.High,
                (float p) => { ScenesProgress = p; }, (Exception[] errs) => {
                errors = errs.Where(e => e != null).ToArray();
                done = true;
            });

            // The loop polls once per frame. The operation field is cleared afterwards so
            // OnDestroy will not cancel a finished operation.
            while (!done)
            {
                yield return null;
            }
            _scenePreloadingOperation = null;

			if (callback != null)
			{
				callback();
			}
		}

		private void PreloadBodies(Action callback = null)
		{
            StartCoroutine(Recorder.RecordCoroutine("PreloadBodies", 2, "Battle/Preload", PreloadBodiesCoroutine(callback)));
		}

		private IEnumerator PreloadBodiesCoroutine(Action callback)
		{
            // Bodies are collected from every participant in every wave. The set drops repeated
            // descriptors, so a robot used in several waves or by several participants is loaded
            // once.
            HashSet<AssetDescriptor> bodies =
                _modelData.waves.Aggregate(
                    new HashSet<AssetDescriptor>(),
                    (aggregate, w) =>
                    {
                        aggregate.UnionWith(w.Participants.Select(p => AssetBundleNameHelper.GetAssetForBattleRobot(p.Stats)));
                        return aggregate;
                    }
                );
            _bodyAssets = bodies.ToArray();

            BodiesProgress = 0f;
            bool done = false;
            Exception[] errors = null;
            _bodyPreloadingOperation = Singleton<AssetBundleManager>.instance.PreloadAssets<GameObject>(_bodyAssets, AssetBundlePriorityType.High,
                (float p) => { BodiesProgress = p; }, (Exception[] errs) => {
                    errors = errs.Where(e => e != null).ToArray();
                    done = true;
                });

            while (!done)
            {
                yield return null;
            }
            _bodyPreloadingOperation = null;

			if (callback != null)
			{
				callback();
			}
		}

		private void PreloadFxPresets(Action callback = null)
		{
            StartCoroutine(Recorder.RecordCoroutine("PreloadFxPresets", 2, "Battle/Preload", PreloadFxPresetsCoroutine(callback)));
		}

		/// <summary>
		/// Skills come from each participant's attack skill plus its robot and pilot skills where
		/// those lists are non-null. The set keeps each skill model only once.
		/// </summary>
		private IEnumerator PreloadFxPresetsCoroutine(Action callback)
		{
            //Preload FXPreset assets before start battle.
            HashSet<SkillModel> skills =
                _modelData.waves.Aggregate(
	                new HashSet<SkillModel>(),
	                (aggregate, w) =>
	                {
		                foreach (IBattleParticipant participant in w.Participants)
		                {
			                aggregate.Add(participant.Stats.AttackSkill);
			                if (participant.Stats.RobotSkills != null)
			                {
				                aggregate.UnionWith(participant.Stats.RobotSkills.Cast<SkillModel>());
			                }
			                if (participant.Stats.PilotSkills != null)
			                {
				                aggregate.UnionWith(participant.Stats.PilotSkills.Cast<SkillModel>());
			                }
		                }
		                return aggregate;
	                }
                );

			// Each distinct skill adds the fxPreset names of its effects, skipping null effect
			// lists, null effects and empty names. Repeated names collapse, so two skills sharing
			// one preset add a single descriptor.
			HashSet<string> fxPresetNames = skills.Aggregate(
                new HashSet<string>(),
                (aggregate, s) =>
                {
	                if (s.skillEffects == null)
	                {
		                return aggregate;
	                }

	                foreach (SkillEffectModel se in s.skillEffects)
	                {
		                if (se == null || string.IsNullOrEmpty(se.fxPreset))
		                {
			                continue;
		                }
		                aggregate.Add(se.fxPreset);
	                }
					return aggregate;
                }
            );

			// An empty name set produces an empty array, which makes FxPresetsProgress read 1.
			_fxPresetAssets = fxPresetNames.Select(p => AssetBundleNameHelper.GetAssetForFXPreset(p)).ToArray();

			FxPresetsProgress = 0f;
			bool done = false;
			Exception[] errors = null;

			_fxPresetPreloadingOperation = Singleton<AssetBundleManager>.instance.PreloadAssets<FXPreset>(_fxPresetAssets, AssetBundlePriorityType.High,
				(float p) => { FxPresetsProgress = p; }, (Exception[] errs) => {
					errors = errs.Where(e => e != null).ToArray();
					done = true;
				});

			while (!done)
			{
				yield return null;
			}
			_fxPresetPreloadingOperation = null;

			// Nulls were filtered out in the completion callback, so only real failures are
			// logged. Of the six groups, only this one and the cell group log their errors.
			if (errors != null && errors.Length > 0)
			{
				foreach (Exception error in errors)
				{
					Debug.LogError(error);
				}
			}

			if (callback != null)
			{
				callback();
			}
		}

        private void PreloadProjectiles(Action callback = null)
        {
            StartCoroutine(Recorder.RecordCoroutine("PreloadProjectiles", 2, "Battle/Preload", PreloadProjectilesCoroutine(callback)));
        }

		private IEnumerator PreloadProjectilesCoroutine(Action callback)
		{
            // Skills are gathered the same way as in the FX preset group: attack, robot and pilot
            // skills of every participant in every wave.
            HashSet<SkillModel> skills =
	            _modelData.waves.Aggregate(
		            new HashSet<SkillModel>(),
		            (aggregate, w) =>
		            {
			            foreach (IBattleParticipant participant in w.Participants)
			            {
				            aggregate.Add(participant.Stats.AttackSkill);
				            if (participant.Stats.RobotSkills != null)
				            {
					            aggregate.UnionWith(participant.Stats.RobotSkills.Cast<SkillModel>());
				            }
				            if (participant.Stats.PilotSkills != null)
				            {
					            aggregate.UnionWith(participant.Stats.PilotSkills.Cast<SkillModel>());
				            }
			            }
			            return aggregate;
		            }
	            );
            // Skills with ProjectileType.None, or with no prefab name, contribute nothing to this
            // group.
            _projectileAssets = skills
                .Where(s => s.projectileType != ProjectileType.None && !string.IsNullOrEmpty(s.projectilePrefab))
                .Select(s => AssetBundleNameHelper.GetAssetForProjectile(s.projectilePrefab))
                .ToArray();

            ProjectilesProgress = 0f;
            bool done = false;
            Exception[] errors = null;
            _projectilePreloadingOperation = Singleton<AssetBundleManager>.instance.PreloadAssets<GameObject>(_projectileAssets, AssetBundlePriorityType.High,
                (float p) => { ProjectilesProgress = p; }, (Exception[] errs) => {
                    errors = errs.Where(e => e != null).ToArray();
                    done = true;
                });

            while (!done)
            {
                yield return null;
            }
            _projectilePreloadingOperation = null;

			if (callback != null)
			{
				callback();
			}
		}

		private void PreloadIcons(Action callback = null)
		{
            StartCoroutine(Recorder.RecordCoroutine("PreloadIcons", 2, "Battle/Preload", PreloadIconsCoroutine(callback)));
        }

		private IEnumerator PreloadIconsCoroutine(Action callback)
		{
            // Without master data no icon can be resolved, so the group reports done at once.
            // _iconAssets stays null in that case, which makes IconsProgress read 1.
            MasterData masterData = SuperNovaModelManager.Instance.Get<MasterData>();
            if (masterData == null)
            {
	            if (callback != null)
	            {
		            callback();
	            }
	            yield break;
            }

			HashSet<AssetDescriptor> iconsToPreload = new HashSet<AssetDescriptor>();

			// Teams from all waves are made distinct first, so a team object that appears in
			// several waves is walked only once. The set then drops repeated icons across
			// participants.
			_modelData.waves
				.SelectMany(w => w.teams)
				.Distinct()
				.SelectMany(t => t.Participants)
				.Aggregate(iconsToPreload,
					(aggregate, r) =>
					{
						Robot robot;
						// The robot portrait and skill icons are added only when their ids are
						// found in master data; ids that are not found are skipped without error.
						if (masterData.Robot.TryGetValue(r.Stats.RobotID, out robot))
						{
							aggregate.Add(AssetBundleNameHelper.GetAssetForRobotPortrait(robot));
						}

						if (r.Stats.RobotSkills != null)
						{
							foreach (RobotSkillModel robotSkill in r.Stats.RobotSkills)
							{
								Skill skill;
								if (SuperNovaModelManager.Instance.Get<MasterData>().Skill.TryGetValue(robotSkill.id, out skill))
								{
									aggregate.Add(AssetBundleNameHelper.GetAssetForSkill(skill));
								}
							}
						}

						Pilot pilot;
						// A participant with no pilot, or whose pilot id is not in master data,
						// adds no pilot icons.
						if(r.Pilot != null && masterData.Pilot.TryGetValue(r.Pilot.PilotId, out pilot))
						{
							aggregate.Add(AssetBundleNameHelper.GetAssetForPilotRaceIcon(pilot));
							aggregate.Add(AssetBundleNameHelper.GetAssetForPilotCutout(pilot));
							aggregate.Add(AssetBundleNameHelper.GetAssetForPilotPortrait(pilot));
						}

						return aggregate;
					}
				);

			// These two fallback images are always added, so the icon list is never empty once
			// this point is reached.
			iconsToPreload.Add(AssetBundleNameHelper.GetAssetForUnknownPilotCutout());
			iconsToPreload.Add(AssetBundleNameHelper.GetAssetForUnkownPilotPortrait());

			_iconAssets = iconsToPreload.ToArray();

			IconsProgress = 0f;
			bool done = false;
			Exception[] errors = null;
			_iconPreloadingOperation = Singleton<AssetBundleManager>.instance.PreloadAssets<UnityEngine.Sprite>(_iconAssets, AssetBundlePriorityType.High,
				(float p) => { IconsProgress = p; }, (Exception[] errs) => {
					errors = errs.Where(e => e != null).ToArray();
					done = true;
				});

			while (!done)
			{
				yield return null;
			}
			_iconPreloadingOperation = null;

			if (callback != null)
			{
				callback();
			}
		}

		private void PreloadCells(Action callback = null)
		{
			StartCoroutine(Recorder.RecordCoroutine("PreloadCells", 2, "Battle/Preload", PreloadCellsCoroutine(callback)));
		}

		private IEnumerator PreloadCellsCoroutine(Action callback)
		{
			// Each environment has one tile asset, loaded through the single-asset call, so
			// completion delivers a single error rather than an array.
			_cellAsset = AssetBundleNameHelper.GetAssetForCellTile(_modelData.environmentId);
			CellProgress = 0f;
			bool done = false;
			Exception error = null;
			_cellPreloadingOperation = Singleton<AssetBundleManager>.instance.PreloadAsset<GameObject>(_cellAsset, AssetBundlePriorityType.High,
				(float p) => { CellProgress = p; }, (Exception err) => {
					error = err;
					done = true;
				});

			while (!done)
			{
				yield return null;
			}
			_cellPreloadingOperation = null;

			if (error != null)
			{
				Debug.LogError(error);
			}

			if (callback != null)
			{
				callback();
			}
		}

		/// <summary>
		/// This is called from every progress setter and once from Initialize.
		/// </summary>
		private void RefreshProgress()
		{
            _progressSlider.value = Progress;
        }
	}
}
