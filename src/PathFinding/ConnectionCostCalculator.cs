/*
 * Provides cost functions between two positioned nodes in the Delegate shape. This shape is used
 * to price connections and, through NodeCostHeuristic, to estimate remaining cost. These three
 * functions ignore labels and data.
 */
namespace BridaFen.PathFinding {
	using System;

	public static class ConnectionCostCalculator<T, L> {
		public delegate float Delegate(L fromLabel, float fromX, float fromY, float fromZ, T fromData, L toLabel, float toX, float toY, float toZ, T toData);

		public static System.Single Null(L fromLabel, float fromX, float fromY, float fromZ, T fromData, L toLabel, float toX, float toY, float toZ, T toData) {
			return 0;
		}

		/// <summary>
		/// Sums the per-axis distances: from (0,0,0) to (3,4,0) gives 3 + 4 + 0 = 7.
		/// </summary>
		public static System.Single Manhattan(L fromLabel, System.Single fromX, System.Single fromY, System.Single fromZ, T fromData, L toLabel, System.Single toX, System.Single toY, System.Single toZ, T toData) {
			var x = Math.Abs(toX - fromX);
			var y = Math.Abs(toY - fromY);
			var z = Math.Abs(toZ - fromZ);
			return x + y + z;
		}

		/// <summary>
		/// Straight-line distance: the same points give sqrt(9 + 16) = 5.
		/// </summary>
		public static System.Single Euclidean(L fromLabel, System.Single fromX, System.Single fromY, System.Single fromZ, T fromData, L toLabel, System.Single toX, System.Single toY, System.Single toZ, T toData) {
			var x = toX - fromX;
			var y = toY - fromY;
			var z = toZ - fromZ;
			return (float)Math.Sqrt(x * x + y * y + z * z);
		}
	}
}
