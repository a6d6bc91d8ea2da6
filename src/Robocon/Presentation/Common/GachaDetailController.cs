/*
 * Opens the gacha scene for the bound gacha when the detail button is clicked, passing the
 * ServerGacha through a scene request; nothing happens if no model or gacha is bound.
 */
using BridaFen.Common.Singleton;
using BridaFen.MVP.Common;
using BridaFen.MVP.Scenes;
using BridaFen.MVP.Scenes.Messages;
using BridaFen.Robocon.Domain;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Robocon.Presentation.Scripts.Common;
using BridaFen.Robocon.Services;
using BridaFen.Robocon.Domain.Model;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common
{
    public class GachaDetailController : MonoEventController<ServerGachaModel>
    {
        public void OnDetailClicked()
        {
            if (_model == null)
            {
                return;
            }
            if (_model.Gacha == null)
            {
                return;
            }
            
            // Pushes a request that names GachaScene and carries the bound ServerGacha as its
            // data.
            SceneSystemController.instance.Push(new SceneRequestModel<ServerGacha>("GachaScene", _model.Gacha));
        }
    };
}
