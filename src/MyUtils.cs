using System.Collections.Generic;

/// <summary>
/// Small helpers of the game.
/// </summary>
public class MyUtils
{
    /// <summary>
    /// count distinct random ints from min up to max (exclusive), in random order.
    /// </summary>
    public static int[] SRandomNumbers(int min, int max, int count)
    {
        List<int> pool = new List<int>();
        for (int i = min; i < max; i++)
            pool.Add(i);

        int[] result = new int[count];
        for (int i = 0; i < count; i++)
        {
            int pick = UnityEngine.Random.Range(0, pool.Count);
            result[i] = pool[pick];
            pool.RemoveAt(pick);
        }
        return result;
    }
}
