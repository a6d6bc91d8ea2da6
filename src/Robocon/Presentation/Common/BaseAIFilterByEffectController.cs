using System;
using ThriftMasterData;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// A filter of the AI chip list by a chip's effect; the subclass gives the effect's filter
    /// function, the same one it adds and removes.
    /// </summary>
    public abstract class BaseAIFilterByEffectController : BaseAIFilterController
    {
        public abstract Func<AIChip, bool> GetFilterFunction();
    }
}
