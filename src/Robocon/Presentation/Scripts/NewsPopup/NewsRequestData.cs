/*
 * Holds an array of News entries in a single public field.
 */
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using ThriftMasterData;

namespace BridaFen.Robocon.Presentation.Scripts.NewsPopup
{
    public class NewsRequestData
    {
        public News[] News;
    }
}
