/*
 * Holds a master-data deck limit in an event model and drives a label with the limit's
 * description. It also drives a marker that is shown when the gamer owns no robot passing the
 * limit's filter.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using BridaFen.Common;
using BridaFen.MVP.Common;
using BridaFen.Robocon.App.Common;
using BridaFen.Robocon.Domain.Model;

namespace BridaFen.Robocon.Presentation.Common
{
    public class DeckLimitModel : MonoEventModel<DeckLimitModel>
    {
        private ThriftMasterData.DeckLimit _model;

        public override bool IsEmpty{get { return _model == null; }}
 
        public void SetModel(ThriftMasterData.DeckLimit deckLimit)
        {
            _model = deckLimit;
            RaiseEvent(this);
        }

        public ThriftMasterData.DeckLimit DeckLimit { get { return _model; } }
    }

    public class DeckLimitNoRobotsView : SingleEventView<Text, DeckLimitModel>
    {
        [SerializeField] private GameObject _noRobots;
        [SerializeField] private string     _format    = "No eligible robots: {0}";

        protected override bool CheckModel(DeckLimitModel model)
        {
            // An empty model fails the check, since OnAllChecked reads the limit's Filter and
            // Desc.
            return base.CheckModel(model) && !model.IsEmpty;
        }

        protected override void OnAllChecked(DeckLimitModel model)
        {
            var limitModel = model.DeckLimit;

            // The limit's single filter is wrapped in a set because GetGamerRobots takes a set of
            // predicates.
            HashSet<Func<GamerRobot, bool>> filter = new HashSet<Func<GamerRobot, bool>>();
            filter.Add(limitModel.Filter);

            var gamer = SuperNovaModelManager.Instance.Get<Gamer>();
            List<GamerRobot> gamerRobots = gamer.GetGamerRobots(filter, null);

            var robotCount = gamerRobots.Count;
            // The marker appears only when no owned robot passes the filter; one or more matches
            // hide it.
            _noRobots.SetActive(robotCount == 0);
            _uiComponent.text = String.Format(_format, limitModel.Desc);
        }

        protected override void OnModelNotChecked(DeckLimitModel model)
        {
            _noRobots.SetActive(false);
        }

    }
}
