using UnityEngine;

public static class Debugger
{

    /// <summary>
    /// Logs the numbers on one line.
    /// </summary>
    public static void Array(int[] numbers)
    {
        Debug.Log(string.Join(" ", numbers));
    }
}
