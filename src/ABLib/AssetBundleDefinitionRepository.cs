using System;
using System.Collections.Generic;
using System.Linq;

namespace BridaFen.ABLib
{
    /// <summary>
    /// Bundle definitions of one platform, made from a manifest. A name the manifest lacks is asked of
    /// the next repository of the chain; dependencies are looked up from the head of the chain, so an
    /// override placed before this repository applies to them too.
    /// </summary>
    public class AssetBundleDefinitionRepository : IAssetBundleDefinitionRepository
    {
        readonly IAssetBundleManifest _manifest;
        readonly string _platform;
        readonly Dictionary<string, string> _names;
        readonly Dictionary<string, AssetBundleDefinition> _definitions;
        IAssetBundleDefinitionRepository _head;
        IAssetBundleDefinitionRepository _next;

        public AssetBundleDefinitionRepository(IAssetBundleManifest manifest, string platform)
        {
            if (manifest == null)
                throw new ArgumentNullException("manifest");

            _manifest = manifest;
            _platform = platform;
            _names = manifest.GetAllAssetBundles().ToDictionary(n => n, n => n, StringComparer.OrdinalIgnoreCase);
            _definitions = new Dictionary<string, AssetBundleDefinition>(StringComparer.OrdinalIgnoreCase);
        }

        public void Setup(IAssetBundleDefinitionRepository head, IAssetBundleDefinitionRepository next)
        {
            _head = head;
            _next = next;
        }

        public IEnumerable<string> GetAllNames()
        {
            var names = _names.Values;
            return _next == null ? names : names.Union(_next.GetAllNames(), StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Null when no repository of the chain knows the name. Definitions are made once and kept.
        /// </summary>
        public AssetBundleDefinition GetDefinition(string name)
        {
            string manifestName;
            if (name == null || !_names.TryGetValue(name, out manifestName))
            {
                return _next == null ? null : _next.GetDefinition(name);
            }

            AssetBundleDefinition definition;
            if (!_definitions.TryGetValue(manifestName, out definition))
            {
                var lookup = _head ?? this;
                var dependencies = _manifest.GetDirectDependencies(manifestName).Select(d => lookup.GetDefinition(d)).Where(d => d != null).ToArray();
                definition = new AssetBundleDefinition(manifestName, _platform, _manifest.GetAssetBundleSize(manifestName), _manifest.GetAssetBundleChecksum(manifestName), dependencies);
                _definitions[manifestName] = definition;
            }
            return definition;
        }
    }
}
