// The start: the battle's prefabs, as the engine stand-in's registry builds them.
using System.Linq;
using BridaFen.Robocon.App.Battle;
using BridaFen.Robocon.Presentation.Battle;
using BridaFen.Robocon.Presentation.Battle.DebugMenu;
using UnityEngine;
using UnityEngine.UI;
using static Host.Scenes;

namespace Host
{
    public static partial class Prefabs
    {
        static void RegisterBattle()
        {
            // The robot model that every robot of the server's bundles is, the Beetle: a root with its Animator
            // (whose controller's idle picks its next blend at each loop's end) and its body, the first child,
            // whose treads scroll their texture as the robot moves; its wheels pan (TreadPan) as the animator's
            // gait runs.
            Registry.AddResource("Bundles/robot", () =>
            {
                var robot = new GameObject("Robot", typeof(Animator), typeof(TreadPan));
                var idle = new AnimatorControllerState { name = "Idle", length = 1.1f, behaviours = new StateMachineBehaviour[] { ScriptableObject.CreateInstance<Robot_AC_IdleRandomizer>() } };
                robot.GetComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController { name = "OC_Beetle", states = new[] { idle } };
                var body = Child(robot, "Body");
                var treads = Child(body, "Treads", typeof(MeshRenderer), typeof(TreadScroll));
                treads.GetComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard")) { name = "Tread" };
                foreach (var wheel in new[] { "Beetle_Wheel_L_D", "Beetle_Wheel_R_D" })
                    Child(body, wheel, typeof(MeshRenderer)).GetComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard")) { name = wheel };
                return robot;
            });
            // The robots' attack impact preset (the server's bundle names it): its hit shakes the battle's camera.
            Registry.AddResource("Bundles/fxpresets~fx_impact/fx_impact", () =>
            {
                var hit = ScriptableObject.CreateInstance<FXAsset>();
                hit.name = "fx_impact_apply";
                hit.cameraFXs = new[] { new FXAsset.CameraFXEntry { prefab = new GameObject("ShakeCamera", typeof(ShakeCameraFX)) } };
                var preset = ScriptableObject.CreateInstance<SkillEffectFXPreset>();
                preset.name = "fx_impact";
                preset.applyFX = hit;
                return preset;
            });
            // The debug battle's fire test: the projectile's mesh.
            Registry.AddResource("Battle/TestProjectile", () => new GameObject("TestProjectile", typeof(MeshRenderer)));
            // The robots' own effects, the player's and the opponent's (FXComponent and FlyoffQueueComponent play
            // them by the preset's names): a text over the robot for each hit, heal, miss, buff, status and
            // counter, and on its destruction its debris and explosion with its sound.
            foreach (var side in new[] { "Player", "Opponent" })
                Registry.AddResource("Battle/" + side.ToLowerInvariant() + "RobotFXPreset", () =>
                {
                    var preset = ScriptableObject.CreateInstance<RobotFXPreset>();
                    preset.name = side + "RobotFX";
                    preset.damageTextFX = TextFX<DamageTextVFX>(side + "DamageText");
                    preset.critDamageTextFX = TextFX<DamageTextVFX>(side + "CritDamageText");
                    preset.comboAttackedFX = TextFX<DamageTextVFX>(side + "ComboDamageText");
                    preset.healTextFX = TextFX<HealTextVFX>(side + "HealText");
                    preset.failTextFX = TextFX<FailTextVFX>(side + "FailText");
                    preset.buffTextFX = TextFX<BuffTextVFX>(side + "BuffText");
                    preset.statusTextFX = TextFX<StatusTextVFX>(side + "StatusText");
                    preset.specialTextFX = TextFX<SpecialTextVFX>(side + "SpecialText");
                    // A damage's icon of the attacker's affinity when it is favoured; a buff's arrow up or down, and its stat.
                    foreach (var damage in new[] { preset.damageTextFX, preset.critDamageTextFX, preset.comboAttackedFX }.Select(fx => fx.vfxs[0].prefab))
                        foreach (var icon in new[] { "_affinityIconThermal", "_affinityIconElectrical", "_affinityIconPhysical" })
                            Registry.SetField(damage.GetComponent<DamageTextVFX>(), icon, Child(damage, icon.Substring(1), typeof(RectTransform), typeof(Image)));
                    var buff = preset.buffTextFX.vfxs[0].prefab.GetComponent<BuffTextVFX>();
                    foreach (var arrow in new[] { "_postiveImage", "_negativeImage" })
                        Registry.SetField(buff, arrow, Child(buff.gameObject, arrow.Substring(1), typeof(RectTransform), typeof(Image)).GetComponent<Image>());
                    buff._description = Child(buff.gameObject, "Stat", typeof(RectTransform), typeof(Text)).GetComponent<Text>();
                    // the attack's row (a pilot's Battle Focus): its share, "20 %", and its name
                    var config = typeof(BuffTextVFX).GetNestedType("StatConfig", System.Reflection.BindingFlags.NonPublic);
                    var attack = System.Activator.CreateInstance(config, true);
                    config.GetField("stat").SetValue(attack, BridaFen.Robocon.Domain.Battle.Stats.StatType.Attack);
                    config.GetField("text").SetValue(attack, "ATK");
                    config.GetField("isMultiplier").SetValue(attack, true);
                    var configs = System.Array.CreateInstance(config, 1);
                    configs.SetValue(attack, 0);
                    Registry.SetField(buff, "_statConfigs", configs);
                    var debris = new GameObject(side + "Debris").AddComponent<RigidBodyVFX>();
                    debris.RBList = new[] { Child(debris.gameObject, "Piece", typeof(Rigidbody)).GetComponent<Rigidbody>() };
                    preset.destroyFX = FX(side + "Destroy", debris.gameObject);
                    var explosion = new GameObject(side + "Explosion", typeof(ParticleSystem), typeof(ParticleVFX));
                    var boom = new GameObject(side + "ExplosionSound", typeof(AudioSource)).AddComponent<AudioSourceSFX>();
                    Registry.SetField(boom.gameObject.AddComponent<AudioClipSelector>(), "_entries", new[] { new AudioClipSelector.Entry { audioClip = new AudioClip { name = "Explosion" } } });
                    preset.destroyExplosionFX = FX(side + "DestroyExplosion", explosion);
                    preset.destroyExplosionFX.sfxs = new[] { new FXAsset.SFXEntry { prefab = boom.gameObject } };
                    return preset;
                });
            // The reticles over the robots that a skill targets, the allies' and the enemies'.
            foreach (var team in new[] { "ally", "enemy" })
                Registry.AddResource("Battle/" + team + "ReticleFX", () => FX(team + "ReticleFX", new GameObject(team + "Reticle", typeof(Animator), typeof(TargetReticleVFX))));
            // The battle's debug menu, which the Battle scene's controller puts on its UI root in a debug build:
            // switches for the effects, the environment, pause and a 30 fps cap, the time scale, and to win or
            // lose the wave at once.
            Registry.AddResource("BattleDebugMenu", () =>
            {
                var menu = new GameObject("BattleDebugMenu", typeof(RectTransform));
                Registry.SetField(Toggle(menu, "FXToggle", menu.AddComponent<FXDebugToggle>(), "Toggle"), "m_IsOn", true);
                var environment = menu.AddComponent<GameObjectDebugToggle>();
                Registry.SetField(environment, "_targets", new[] { "Plains_env" });
                Registry.SetField(Toggle(menu, "EnvironmentToggle", environment, "Toggle"), "m_IsOn", true);
                Toggle(menu, "PauseToggle", menu.AddComponent<PauseDebugToggle>(), "Toggle");
                Toggle(menu, "TargetFPSToggle", menu.AddComponent<TargetFPSDebugToggle>(), "Toggle");
                var timeScale = Child(menu, "TimeScaleSlider", typeof(RectTransform), typeof(Slider)).GetComponent<Slider>();
                timeScale.maxValue = 2;
                timeScale.value = 1;
                Registry.Wire(timeScale.onValueChanged, menu.AddComponent<TimeScaleDebugSlider>(), "SliderChange");
                var winLose = menu.AddComponent<WinLoseDebugButton>();
                Button(menu, "WinButton", winLose, "Win");
                Button(menu, "LoseButton", winLose, "Lose");
                return menu;
            });
        }

        /// <summary>The Battle scene's effects: what its controller's inspector holds for them.</summary>
        internal static void BattleFX(BridaFen.Robocon.App.SceneController.BattleSceneController battle)
        {
            foreach (var field in new[] { "_playerRobotFXPreset", "_opponentRobotFXPreset", "_allyReticleFX", "_enemyReticleFX" })
                Registry.SetField(battle, field, Resources.Load("Battle/" + field.Substring(1)));
            // The skills' hex icons on the board, and the factories' pools (a PrefabPool a kind).
            var icons = Child(battle.gameObject, "SkillHexIcons").AddComponent<SkillHexIconFactory>();
            Registry.SetField(battle, "_skillHexIconFactory", icons);
            Pools(icons, "_skillHexIconPool");
            Pools(battle.GetComponentInChildren<ProjectileFactory>(), "_projectilePool");
            Pools(battle.GetComponentInChildren<FXFactory>(), "_3DVFXPool", "_2DVFXPool", "_sfxPool", "_cameraFXPool");
        }

        static void Pools(Component owner, params string[] fields)
        {
            foreach (var field in fields)
                Registry.SetField(owner, field, Child(owner.gameObject, field.Substring(1), typeof(PrefabPool)).GetComponent<PrefabPool>());
        }

        /// <summary>An effect of one prefab's visual effect, as the factory plays it.</summary>
        static FXAsset FX(string name, GameObject prefab)
        {
            var fx = ScriptableObject.CreateInstance<FXAsset>();
            fx.name = name;
            fx.vfxs = new[] { new FXAsset.VFXEntry { prefab = prefab } };
            return fx;
        }

        /// <summary>
        /// A floating text: the text effect writes its Text (the number or word of what happened), and as an
        /// AnimationVFX its animator plays the selector's one entry ("default", which every text's animation
        /// name falls back to) until its done event or the entry's timeout.
        /// </summary>
        static FXAsset TextFX<T>(string name) where T : AnimationTextVFX
        {
            var text = new GameObject(name, typeof(RectTransform), typeof(Canvas), typeof(Text), typeof(Animator), typeof(AnimEventHelper), typeof(AnimationSelector), typeof(T));
            Registry.SetField(text.GetComponent<AnimationSelector>(), "_entries", new[] { new AnimationSelector.Entry() });
            return FX(name, text);
        }
    }
}
