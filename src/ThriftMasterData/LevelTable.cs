using System;
using System.Collections.Generic;

namespace ThriftMasterData
{
  /// <summary>
  /// Lookups shared by the level tables (PlayerLevel, RobotLevel): rows are ordered by level, and
  /// each row's Xp is the total XP at which its level starts.
  /// </summary>
  internal static class LevelTable
  {
    /// <summary>
    /// The rows ordered by level (empty for a missing table).
    /// </summary>
    public static T[] Sorted<T>(List<T> rows, Func<T, int> levelOf) {
      if (rows == null)
        return new T[0];
      var sorted = rows.ToArray();
      Array.Sort(sorted, (a, b) => levelOf(a).CompareTo(levelOf(b)));
      return sorted;
    }

    /// <summary>
    /// Index of the highest row whose Xp is at most xp; 0 when xp is below them all; -1 for an
    /// empty table.
    /// </summary>
    public static int IndexForXp<T>(T[] sorted, Func<T, long> xpOf, long xp) {
      if (sorted.Length == 0)
        return -1;
      int index = 0;
      for (int i = 1; i < sorted.Length; i++) {
        if (xpOf(sorted[i]) > xp)
          break;
        index = i;
      }
      return index;
    }

    /// <summary>
    /// Index of the highest row whose level is at most level; 0 when level is below them all; -1
    /// for an empty table.
    /// </summary>
    public static int IndexForLevel<T>(T[] sorted, Func<T, int> levelOf, int level) {
      if (sorted.Length == 0)
        return -1;
      int index = 0;
      for (int i = 1; i < sorted.Length; i++) {
        if (levelOf(sorted[i]) > level)
          break;
        index = i;
      }
      return index;
    }
  }
}
