/*
 * Stores presets by name and, as each is added, registers all of its effect assets with the linked
 * FXFactory, so their pools exist before any preset is used. Get resolves a name and falls back to
 * a second name when the first is empty or unknown.
 */
using System;
using System.Collections.Generic;
using BridaFen.Robocon.Domain.Battle.FX;
using UnityEngine;

namespace BridaFen.Robocon.App.Battle
{
    public class FXPresetRepository : MonoBehaviour, IFXPresetRepository
    {
        #region public methods

        void Awake()
        {
            foreach (var preset in _defaults)
            {
                // Each default preset gives its asset prefabs an initial pool capacity of 5.
                this.Add(preset, 5);
            }
        }

        /// <summary>プレセットを追加します。</summary>
        /// <param name="preset">追加するプレセット</param>
        /// <param name="capacity">プレセットがもつFXアセットに紐付くPrefabのオブジェクトプール容量の初期値</param>
        public void Add(FXPreset preset, int capacity = 1)
        {
            foreach (var fxAsset in preset.FXs)
            {
                this._fxFactory.Add(fxAsset, capacity);
            }

            // The key is the ScriptableObject's asset name; a duplicate, in any case, throws here
            // after the preset's effects were already registered with the factory.
            this._repo.Add(preset.name, preset);
        }

        public IFXPreset Get(string name, string fallback = null)
        {
            if (string.IsNullOrEmpty(name) && string.IsNullOrEmpty(fallback)) { return null; }

            IFXPreset preset;
            if (string.IsNullOrEmpty(name))
            {
                name = fallback;
                if (!this._repo.TryGetValue(name, out preset))
                {
                    preset = null;
                }
            }
            else
            {
                // A name that misses falls back only when a fallback is given; e.g. Get("Laser",
                // "Default") returns "Default" if "Laser" is absent, while Get("Laser") returns
                // null.
                if (!this._repo.TryGetValue(name, out preset) && !string.IsNullOrEmpty(fallback))
                {
                    name = fallback;
                    if (!this._repo.TryGetValue(name, out preset))
                    {
                        preset = null;
                    }
                }
            }

            return preset;
        }

        #endregion public methods

        #region private fields

        readonly Dictionary<string, IFXPreset> _repo = new Dictionary<string, IFXPreset>(StringComparer.InvariantCultureIgnoreCase);

        [SerializeField]
        FXPreset[] _defaults;

        [SerializeField]
        FXFactory _fxFactory;

        #endregion private fields
    }
}
