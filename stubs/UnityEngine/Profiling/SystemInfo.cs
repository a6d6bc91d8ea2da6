// Part of the engine stand-in: SystemInfo, with the memory figure read from this machine.
using System;

namespace UnityEngine
{
    public sealed class SystemInfo
    {
        SystemInfo() { }

        /// <summary>Physical memory in megabytes (the limit the runtime sees, container limits included).</summary>
        public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
    }
}
