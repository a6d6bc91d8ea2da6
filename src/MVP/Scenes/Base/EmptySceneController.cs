/*
 * Scene controller with no behavior of its own; closing and back-button handling come from the
 * base class.
 */
using UnityEngine;
using BridaFen.MVP.Scenes.Messages;

namespace BridaFen.MVP.Scenes.Base
{
    public class EmptySceneController : BaseSceneController
    {
        public override void Initialize()
        {
        }
        public override void Deinitialize()
        {
        }
        public override void Reload()
        {

        }
    }
}
