// Stand-in for the game server: the asset bundles it serves, with their index and manifest.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BridaFen.ABLib;
using BridaFen.ABLib.Internal;
using ICSharpCode.SharpZipLib.GZip;
using BridaFen.Robocon.Domain.Battle.ATB;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Battle;
using Newtonsoft.Json;
using ThriftMasterData;
using UnityEngine;

namespace GameServer
{
    /// <summary>
    /// The asset bundles of the master data set, named as the game's AssetBundleNameHelper names
    /// them: robots, portraits, pilots, skills, items, AI chips, logos, maps, projectiles, battlefields (their
    /// grid, as JSON text), environments (a scene), effect presets (blank). Images are blank
    /// sprites; a model or a scene object (a prefab) is the Resources path under which the start
    /// registers it, "Bundles/{bundle}/{asset}" ("Bundles/robot" for every robot): the start
    /// registers those it wants built, and one it doesn't loads as null. Files: AssetBundle.index (ABLib's asset entry repository),
    /// Android/Manifest.bytes (ABLib's manifest: each bundle's CRC-32 and size), both gzipped, and
    /// Android/{bundle}, the stand-in engine's bundle file.
    /// </summary>
    public class AssetBundleFactory
    {
        public const string Platform = "Android";
        public const string ResourcePrefix = "Bundles/";
        public const string RobotModel = ResourcePrefix + "robot";

        readonly Dictionary<string, AssetBundleFile> _bundles = new Dictionary<string, AssetBundleFile>(StringComparer.OrdinalIgnoreCase);
        readonly AssetEntryRepository _index = new AssetEntryRepository();

        public Dictionary<string, byte[]> Files { get; private set; }

        public AssetBundleFactory(MasterData md)
        {
            foreach (var robot in md.Robot.Values)
            {
                string bundle = "robot~" + robot.FamilyId;
                // Every robot is the one blank robot model.
                Prefab(bundle, robot.Prefab, RobotModel);
                Prefab(bundle, "g" + robot.Grade, RobotModel);
                Prefab("projectiles~" + robot.RangedProjectilePrefab, robot.RangedProjectilePrefab);
                Sprite("robotportraits~" + robot.FamilyId, "icon_g" + robot.Grade);
                // Its attack's effect presets, blank as those of the skills below.
                Preset<SkillFXPreset>(robot.AttackFXPreset);
                Preset<SkillEffectFXPreset>(robot.AttackImpactFXPreset, true);
                Preset<ProjectileFXPreset>(robot.MeleeProjectileFXPreset);
                Preset<ProjectileFXPreset>(robot.RangedProjectileFXPreset);
            }
            foreach (var module in md.RobotModule.Values)
                Sprite("robotportraits~" + module.FamilyId, string.Format("icon_{0}_module", module.FamilyId));
            foreach (var module in md.PilotModule.Values)
                Sprite("pilot~" + module.FamilyId, string.Format("icon_{0}_module", module.FamilyId));
            foreach (var pilot in md.Pilot.Values)
            {
                Sprite("pilot~" + pilot.FamilyId, "icon_g" + pilot.Grade);
                Sprite("pilot~" + pilot.FamilyId, "cutout");
            }
            Sprite("assetbundle~pilot", "shadowpilot");
            Sprite("assetbundle~pilot", "shadowpilot_cutout");
            foreach (var race in md.Race.Values)
                Sprite("assetbundle~race", race.Icon);
            foreach (var skill in md.Skill.Values)
                Sprite("skills~" + skill.IconName, skill.IconName);
            foreach (var item in md.Item.Values)
            {
                Sprite("assetbundle~items", item.SmallIconString);
                Sprite("assetbundle~items", item.LargeIconString);
            }
            foreach (var manufacturer in md.Manufacturer.Values)
                Sprite("manufacture~" + manufacturer.Id, "logo_ab");
            foreach (var organization in md.Organization.Values)
            {
                Sprite("organization~faction", organization.Icon);
                Sprite("organization~background", organization.Id.ToString());
            }
            foreach (var module in md.CoreModule.Values)
                Sprite("coremodule~" + module.Icon, module.Icon);
            foreach (var chip in md.AIChip.Values)
                Sprite("aichip~" + chip.Icon, chip.Icon);
            foreach (var world in md.World.Values)
                Prefab("worlds~" + world.Id, "Map");
            foreach (var stage in md.Stage.Values)
                Sprite("worlds~" + stage.WorldId, stage.MapIcon);
            foreach (var battlefield in md.Battlefield.Values)
                Text("battlefield~" + battlefield.BattlefieldName, battlefield.BattlefieldName, JsonConvert.SerializeObject(Grid()));
            foreach (var environment in md.Environment.Values)
            {
                Prefab("cell~" + environment.CellPrefab, environment.CellPrefab);
                Scene("environment~" + environment.EnvironmentName.ToLowerInvariant(), environment.EnvironmentName + "_env");
            }
            // The effect presets that robots (above), skills and their effects name: blank presets
            // (no effects to play) of the class that each kind is read as.
            foreach (var skill in md.Skill.Values)
            {
                Preset<SkillFXPreset>(skill.FxPreset);
                Preset<ProjectileFXPreset>(skill.ProjectileFxPreset);
            }
            foreach (var effect in md.SkillEffect.Values)
                Preset<SkillEffectFXPreset>(effect.FxPreset);
            foreach (var banner in md.Banner)
                Sprite("home~" + banner.Filepath.ToLowerInvariant(), "Banner");
            foreach (var banner in md.StoreBanner.Values)
                Sprite("store~" + banner.Id, "banner_ab");
            foreach (var arenaEvent in md.Event.Values)
                Sprite("event~" + arenaEvent.TopImage, "banner");
            foreach (var league in md.ArenaLeague.Values)
                Sprite("assetbundle~arenaleague", league.Icon);
            foreach (var mode in md.DailyMode.Values)
                Sprite("banner~dailymode", mode.ImagePath);
            foreach (var pattern in md.CostPattern.Select(p => p.PatternId).Distinct())
                Sprite("costpattern~" + pattern, "icon_ab");

            Files = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
            var entries = new List<AssetBundleManifestEntry>();
            foreach (var bundle in _bundles.Values)
            {
                var bytes = bundle.ToBytes();
                Files[Platform + "/" + bundle.name] = bytes;
                entries.Add(new AssetBundleManifestEntry(bundle.name, Crc32(bytes), (uint)bytes.Length, null));
            }
            Files["AssetBundle.index"] = Gzip(writer => _index.Serialize(writer));
            var manifest = new BridaFen.ABLib.AssetBundleManifest(entries);
            Files[Platform + "/Manifest.bytes"] = Gzip(writer => manifest.Serialize(writer));
        }

        AssetBundleFile Bundle(string name)
        {
            name = AssetEntry.NormalizeAssetBundleName(name);
            AssetBundleFile bundle;
            if (!_bundles.TryGetValue(name, out bundle))
            {
                bundle = new AssetBundleFile(name);
                _bundles[name] = bundle;
            }
            return bundle;
        }

        static string AssetPath(string bundle, string asset, string extension)
        {
            return string.Format("Assets/Bundles/{0}/{1}{2}", bundle.Replace('~', '_'), asset, extension);
        }

        /// <summary>Adds an asset of the class to its bundle and the index, once; an empty name adds nothing.
        /// write puts it in the bundle file under its path.</summary>
        void Add(string bundleName, string asset, string extension, string type, Action<AssetBundleFile, string> write)
        {
            if (string.IsNullOrEmpty(asset))
                return;
            var bundle = Bundle(bundleName);
            var path = AssetPath(bundle.name, asset, extension);
            if (bundle.assets.Any(a => a.path == path))
                return;
            write(bundle, path);
            _index.Add(new AssetEntry(path, type, bundle.name, bundle.name));
        }

        void Sprite(string bundleName, string asset)
        {
            Add(bundleName, asset, ".png", typeof(UnityEngine.Sprite).FullName, (bundle, path) => bundle.Add(path, typeof(UnityEngine.Sprite).FullName));
        }

        void Prefab(string bundleName, string asset, string resourcePath = null)
        {
            Add(bundleName, asset, ".prefab", typeof(GameObject).FullName,
                (bundle, path) => bundle.AddRegistryAsset(path, typeof(GameObject), resourcePath ?? ResourcePrefix + bundle.name + "/" + asset));
        }

        /// <summary>
        /// The battlefields' grid: 7 columns of 5 rows, the player's deck slots on column 0 and the
        /// enemy's on column 6.
        /// </summary>
        static GridDefinition Grid()
        {
            var cells = new List<CellDefinition>();
            for (int column = 0; column < 7; column++)
                for (int row = 0; row < Const.DECK_SIZE; row++)
                    cells.Add(new CellDefinition(column, row, CellType.Ground, null,
                        column == 0 ? 0 : column == 6 ? 1 : -1, column == 0 || column == 6 ? row : -1));
            return new GridDefinition(cells);
        }

        void Text(string bundleName, string asset, string text)
        {
            Add(bundleName, asset, ".json", typeof(TextAsset).FullName, (bundle, path) => bundle.AddText(path, text));
        }

        void Scene(string bundleName, string scene)
        {
            Add(bundleName, scene, ".unity", AssetBundleFile.SceneType, (bundle, path) => bundle.AddScene(path));
        }

        /// <summary>A blank preset, the first time a name comes; a registered one (the robots' attack impact, whose
        /// hit has a camera effect) is the Resources path "Bundles/{bundle}/{name}" that the start registers.</summary>
        void Preset<T>(string name, bool registered = false) where T : ScriptableObject
        {
            Add("fxpresets~" + name, name, ".asset", typeof(T).FullName, (bundle, path) =>
            {
                if (registered) bundle.AddRegistryAsset(path, typeof(T), ResourcePrefix + bundle.name + "/" + name);
                else bundle.Add(path, typeof(T).FullName);
            });
        }

        static byte[] Gzip(Action<BinaryWriter> write)
        {
            using (var output = new MemoryStream())
            {
                using (var gzip = new GZipOutputStream(output))
                using (var writer = new BinaryWriter(gzip))
                {
                    write(writer);
                    writer.Flush();
                }
                return output.ToArray();
            }
        }

        static uint Crc32(byte[] data)
        {
            var crc = new ICSharpCode.SharpZipLib.Checksum.Crc32();
            crc.Update(data);
            return (uint)crc.Value;
        }

        /// <summary>The Resources paths the bundles' prefabs and registered presets name, for the start to register.</summary>
        public IEnumerable<string> RegistryPaths
        {
            get
            {
                return _bundles.Values.SelectMany(b => b.assets).Where(a => a.type == typeof(GameObject).FullName || a.path.EndsWith(".asset") && a.data.Length > 0)
                    .Select(a => System.Text.Encoding.UTF8.GetString(a.data)).Distinct().OrderBy(p => p);
            }
        }
    }
}
