// Part of the engine stand-in: the Profiler's memory figures, taken from this process (GC and OS counters).
using System;
using System.Diagnostics;

namespace UnityEngine
{
    public sealed class Profiler
    {
        Profiler() { }

        /// <summary>Managed memory in use.</summary>
        public static uint GetMonoUsedSize() { return Clamp(GC.GetTotalMemory(false)); }

        /// <summary>The managed heap's size: in use or committed, whichever is larger.</summary>
        public static uint GetMonoHeapSize()
        {
            var info = GC.GetGCMemoryInfo();
            return Clamp(Math.Max(GC.GetTotalMemory(false), Math.Max(info.HeapSizeBytes, info.TotalCommittedBytes)));
        }

        /// <summary>The process's private bytes.</summary>
        public static uint GetTotalAllocatedMemory()
        {
            using (var p = Process.GetCurrentProcess()) return Clamp(p.PrivateMemorySize64);
        }

        /// <summary>The process's private bytes or working set, whichever is larger.</summary>
        public static uint GetTotalReservedMemory()
        {
            using (var p = Process.GetCurrentProcess()) return Clamp(Math.Max(p.PrivateMemorySize64, p.WorkingSet64));
        }

        static uint Clamp(long bytes) { return bytes <= 0 ? 0u : bytes >= uint.MaxValue ? uint.MaxValue : (uint)bytes; }
    }
}
