using UnityEngine;

public static class WeightedRandom {
	// Calculates the lookups array for the given weights.
	// This is what you will want to feed PrecalculatedRandomW
	// if you intend to call it multiple times, rather than
	// calling RandomW over and over, which is wasteful.

	public static float[] CalcLookups(float[] weights) {
		float sum = 0f;
		for (var i = 0; i < weights.Length; ++i) {
			sum += weights[i];
		}
		float[] lookups = new float[weights.Length];
		for (var i = 0; i < weights.Length; ++i) {
			// Running total of the normalized weights. For example, {1,3} gives a sum of 4 and
			// lookups {0.25, 1.0}.
			lookups[i] = weights[i] / sum + (i == 0 ? 0f : lookups[i - 1]);
		}
		return lookups;
	}
	
	/// <summary>
	/// Picks the bucket whose cumulative range covers needle. For example, 0.6 in {0.25, 1.0}
	/// narrows to low=high=1, and 1.0 &gt;= 0.6 returns 1.
	/// </summary>
	static int binary_search(float needle, float[] lookups) {
		var high = lookups.Length - 1;
		var low = 0;
		var probe = 0;
		// A single entry always yields index 0. An empty array is rejected by the callers, which
		// return -1.
		if (lookups.Length < 2)
			return 0;
		
		while (low < high) {
			probe = (high + low) / 2;
			if (lookups[probe] < needle) {
				low = probe + 1;
				continue;
			} else if (lookups[probe] > needle) {
				high = probe - 1;
				continue;
			} else {
				return probe;
			}
		}
		if (low != high)
			return probe;
		else
			return lookups[low] >= needle ? low : low + 1;
	}

	// Returns a random index from the given array of weights in
	// about O(log n) regardless of the array size.  Because of
	// array length sensitivity, this should be used for arrays
	// that you don't intend to change often.

	// If you already have lookups, using PrecalculatedRandomW is
	// faster than needlessly recalculating them, so use this
	// function instead.

	public static int RandomW(float[] weights) {
		weights = CalcLookups(weights);
		if (weights.Length != 0)
			return binary_search(Random.value, weights);
		else
			return -1;
	}

	// Returns a random index from the given according to a previously
	// calculated lookups table about O(log n) regardless of the array
	// size. Because of array length sensitivity, this should be used
	// for arrays that you don't intend to change often.

	// See CalcLookups for calculating the lookups array for a set of
	// weights.

	// Prefer over RandomW unless you need to evaluate the weights and
	// store them in an array first.

	public static int PrecalculatedRandomW(float[] lookups) {
		if (lookups.Length != 0)
			return binary_search(Random.value, lookups);
		else
			return -1;
	}
}
