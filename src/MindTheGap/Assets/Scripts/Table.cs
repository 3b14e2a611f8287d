using UnityEngine;

/// <summary>
/// A simple utility data structure used for tile mapping ect..
/// </summary>
public class Table<T>
{
    private T[,] table;

    public Table(T[,] map)
    {
        this.table = map;
    }

    /// <summary>
    /// A safe method for fetching values from the table with invalid entries resulting in null
    /// </summary>
    public T GetValue(int row, int column)
    {
        // Rows are dimension 0 and columns dimension 1. Out-of-range requests and a null map
        // return default(T), which is null only for reference types.
        if (table == null || row < 0 || row >= table.GetLength(0) || column < 0 || column >= table.GetLength(1))
        {
            Debug.LogWarning("Table Check failed (Either the request was Out Of Bounds or the map wasn't initialized yet.)");
            return default(T);
        }
        return table[row, column];
    }
}
