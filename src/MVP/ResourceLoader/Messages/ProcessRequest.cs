/*
 * Holds one resource load request as a name, a type and an ID built from both; Set fills it and
 * Clear resets it, so one instance can be reused.
 */
using System;

namespace BridaFen.MVP.ResourceLoader.Messages
{
    public class ProcessRequest
    {
        private string      _requestId;
        private string      _resourceName;
        private ResourceType _resourceType;

        /// <summary>
        /// Going through Clear leaves the fields as empty strings and Unknown rather than null.
        /// </summary>
        public ProcessRequest() { Clear(); }
        public ProcessRequest(string name, ResourceType type) { Set(name, type); }

        public void         Set(string name, ResourceType type)
        {
            _resourceName   = name;
            _resourceType   = type;
            // Only the seconds field (0 to 59) of the local time is used, so Set("Hero",
            // ResourceType.Unknown) at 12:30:07 gives "[Hero-Unknown]:7". The same name and type
            // set at the same seconds value give equal IDs.
            _requestId      = string.Format("[{0}-{1}]:{2}", name, type, DateTime.Now.Second);
        }

        public void         Clear()
        {
            _requestId     = string.Empty;
            _resourceName  = string.Empty;
            _resourceType  = ResourceType.Unknown;
        }

        public string       RequestId           { get { return _requestId; } }
        public string       ResourceName        { get { return _resourceName; } }
        public ResourceType ResourceType        { get { return _resourceType; } }
    }
}
