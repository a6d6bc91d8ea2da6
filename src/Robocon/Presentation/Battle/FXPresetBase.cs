/*
 * Extends a preset with extra name-to-asset pairs set in the inspector, adding them to the
 * inherited mapping when the asset is enabled and clearing the mapping when it is disabled.
 * Subclasses add their fixed entries before calling this base.
 */
using System;
using UnityEngine;
using BridaFen.Robocon.App.Battle;

namespace BridaFen.Robocon.Presentation.Battle
{
    public abstract class FXPresetBase : FXPreset
    {
        [Serializable]
        private class Extra
        {
            public string name;
            public FXAsset fx;
        }

        [SerializeField] private Extra[] _extras;

        protected virtual void OnEnable()
        {
            if (_extras == null || _extras.Length == 0)
                return;

            foreach (var extra in _extras)
            {
                _mapping.Add(extra.name, extra.fx);
            }
        }

        protected virtual void OnDisable()
        {
            _mapping.Clear();
        }
    }
}
