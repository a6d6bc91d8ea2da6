/*
 * Abstract name-to-asset table for effects, looked up without regard to case; derived types fill
 * the protected mapping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BridaFen.Robocon.Domain.Battle.FX;
using UnityEngine;

namespace BridaFen.Robocon.App.Battle
{
    public abstract class FXPreset : ScriptableObject, IFXPreset
    {
        #region public properties

        /// <summary>
        /// Null values in the mapping are left out.
        /// </summary>
        public IEnumerable<FXAsset> FXs { get { return this._mapping.Values.Where(fx => fx != null); } }

        #endregion public properties

        #region public methods

        public IFXAsset GetFX(string name)
        {
            // Empty or unknown names yield null.
            if (string.IsNullOrEmpty(name)) { return null; }

            FXAsset value;
            if (!this._mapping.TryGetValue(name, out value)) { return null; }

            return value;
        }

        #endregion public methods

        #region private fields

        protected readonly Dictionary<string, FXAsset> _mapping = new Dictionary<string, FXAsset>(StringComparer.InvariantCultureIgnoreCase);

        #endregion private fields
    }
}
