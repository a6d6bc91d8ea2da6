/*
 * Finds a wave's enemies by scanning every WaveEnemy entry in the shared master data and keeping
 * those whose WaveId equals the wave's Id, returning an empty array when none match.
 */
using System.Collections.Generic;
using System.Linq;
using BridaFen.Common;
using ThriftMasterData;

namespace BridaFen.Robocon.Domain.Model
{
	public static class Wave_Extensions
	{
        public static WaveEnemy[] GetEnemies(this Wave wave)
        {
            var enemies = new List<WaveEnemy>();
            var master = global::BridaFen.Common.SuperNovaModelManager.Instance.Get<ThriftMasterData.MasterData>();
            foreach (var enemy in master.WaveEnemy.Values) {
                if (enemy.WaveId == wave.Id)
                    enemies.Add(enemy);
            }
            return enemies.ToArray();
        }
	}
}
