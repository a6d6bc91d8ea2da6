/*
 * Reports the current process's working set, in bytes, as read through the .NET Process API.
 */
using UnityEngine;
using System.Diagnostics;

namespace BridaFen.NativeMemoryStat
{
    public static class NativeMemoryStat
    {
        public static long GetMemoryUsage()
        {
            long memorySize = 0;
            Process currentProcess = System.Diagnostics.Process.GetCurrentProcess();
            memorySize = currentProcess.WorkingSet64;

            return memorySize;
        }
    }
}
