using UnityEngine;

/// <summary>
/// Random picks without repeats. SampleRemove returns every index of 0..n-1 once, the k chosen ones
/// first, so callers may read past k (NPCController hides the boats it did not pick); Shuffle mixes
/// an array in place.
/// </summary>
public class RandFuncs
{
	public static int[] SampleRemove(int n, int k)
	{
		int[] indices = new int[n];
		for (int i = 0; i < n; i++)
			indices[i] = i;
		// A partial Fisher-Yates shuffle: slot i takes one of the indices not yet picked.
		for (int i = 0; i < k; i++)
			Swap(indices, i, Random.Range(i, n));
		return indices;
	}

	public static void Shuffle(int[] array)
	{
		for (int i = 0; i < array.Length - 1; i++)
			Swap(array, i, Random.Range(i, array.Length));
	}

	static void Swap(int[] array, int a, int b)
	{
		int temp = array[a];
		array[a] = array[b];
		array[b] = temp;
	}
}
