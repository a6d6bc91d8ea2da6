/*
 * A HUD scene controller that adds nothing to its base class.
 */
using BridaFen.Robocon.App.Common;

namespace BridaFen.Robocon.App.SceneController
{

    public class GuildSceneController : SceneWithHudController
    {
    }
}
