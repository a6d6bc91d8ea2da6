/*
 * Lists battle participants ranked by damage dealt. Initialize asks the loader for the participant
 * prefab. Once it is ready, the list is sorted in place with the highest damage first, and the top
 * entry's damage becomes the maximum passed to every participant view that is instantiated.
 */
using System;
using System.Collections.Generic;
using BridaFen.MVP.Common;
using BridaFen.MVP.Popups.Base;
using BridaFen.MVP.ResourceLoader;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Presentation.Common;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.App.PopupControllers
{
    public class DamageDealtPopupController : BasePopupController<List<IBattleParticipant>>
    {
        [SerializeField]
        PrefabAutomaticInstantiator _loader;

        public override void Initialize()
        {
            _loader.Load(OnPrefabReady);
        }

        void OnPrefabReady(UnityEngine.Object obj)
        {
            _modelData.Sort(SortByDamage);

            // This stays 1 when the first entry is null, which after sorting means every entry is
            // null.
            int max = 1;
            if (_modelData[0] != null)
            {
                max = _modelData[0].DamageDealt;
            }
            else
            {
                Debug.LogErrorFormat("Null Battle Participant");
            }

            for (int i = 0; i < _modelData.Count; i++)
            {
                InstantiateParticipant(_modelData[i], max);
            }
        }

        /// <summary>
        /// Nulls sort after all participants, and the rest sort in descending order. For example,
        /// damages of 30 for a and 70 for b give 70 - 30 = 40 &gt; 0, which places b first.
        /// </summary>
        int SortByDamage(IBattleParticipant a, IBattleParticipant b)
        {
            if (a == null && b == null)
                return 0;
            if (a == null)
                return 1;
            if (b == null)
                return -1;
            return b.DamageDealt - a.DamageDealt;
        }

        void InstantiateParticipant(IBattleParticipant participant, int max)
        {
            BattleParticipantModel particpantModel = _loader.InstantiateResource<BattleParticipantModel>();
            if (particpantModel == null)
                return;

            particpantModel.SetMax(max);
            particpantModel.SetModel(participant);
        }

    }
}
