using System;
using System.Linq;

namespace QuareVel.JALROVEX.Model.Extensions.Extensions;

/// <summary>
/// Provides helper methods for arrays.
/// </summary>
public static class ArrayExtensions
{
    /// <summary>
    /// Populate a one dimensional array with as often as the target value until the end of the array is reached.
    /// </summary>
    /// <typeparam name="T">The data type of the input array.</typeparam>
    /// <param name="targetArray">The input array to populate.</param>
    /// <param name="targetValue">The value to populate the array with.</param>
    /// <returns>Returns a reference of the <paramref name="targetArray"/>.</returns>
    public static T[] Populate<T>(this T[] targetArray, T targetValue)
    {
        if (targetArray is null)
        {
            // A null input gives back a fresh empty array rather than null, so callers can chain
            // without a null check.
            return Array.Empty<T>();
        }

        for (var i = 0; i < targetArray.Length; i++)
        {
            targetArray[i] = targetValue;
        }

        return targetArray;
    }

    /// <summary>
    /// Converts the jagged <paramref name="input"/> array to a one dimensional array.
    /// The new array has the row x columns radix. If the required array length is not fullfilled by the <paramref name="input"/> the difference will be filled with <paramref name="filler"/>.
    /// </summary>
    /// <typeparam name="T">The type of the input array.</typeparam>
    /// <param name="input">The jagged input array.</param>
    /// <param name="numberOfRows">The number of rows in the target array.</param>
    /// <param name="numberOfColumns">The number of columns in the target array.</param>
    /// <param name="filler">The value to use for filling the target array if the required array length is not fullfilled by the <paramref name="input"/>.</param>
    /// <returns>A one diemensonal array representing the input matrix.</returns>
    public static T[] Make1DArray<T>(T[][] input, int numberOfRows, int numberOfColumns, T filler)
    {
        // The result always has rows x columns slots, pre-filled with the filler, so short or
        // missing rows leave filler behind. Example: 2 rows x 3 columns gives 6 slots.
        var result = new T[numberOfRows * numberOfColumns].Populate(filler);

        if (input is not null)
        {
            // Extra input rows beyond numberOfRows are ignored rather than overflowing the result.
            var max = Math.Min(input.Length, numberOfRows);
            for (var i = 0; i < max; i++)
            {
                var row = input[i];
                if (row is not null && result is not null)
                {
                    // Each row is truncated to numberOfColumns and written at offset i *
                    // numberOfColumns, so a long row never spills into the next row. Example: row
                    // 1 with 3 columns starts at index 3.
                    Array.Copy(row, 0, result, i * numberOfColumns, Math.Min(row.Length, numberOfColumns));
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Converts the input one dimensional array to a jagged array.
    /// The new array has <paramref name="numberOfRows"/> rows with <paramref name="numberOfColumns"/> elements.
    /// </summary>
    /// <typeparam name="T">The type of input the input array.</typeparam>
    /// <param name="inputArray">The input array.</param>
    /// <param name="numberOfRows">The number of rows in the target array.</param>
    /// <param name="numberOfColumns">The number of columns in the target array.</param>
    /// <returns>A jagged array representing the input matrix. The sizes of both dimensions are respected. If the input is null the return value is null.</returns>
    public static T[][] MakeJaggedArray<T>(T[] inputArray, int numberOfRows, int numberOfColumns)
    {
        if (inputArray is null)
        {
            return null;
        }

        var result = new T[numberOfRows][];

        // When the input is shorter than rows x columns, the rows stay null instead of being
        // partly filled, so callers get a non-null outer array of null rows.
        if ((numberOfRows * numberOfColumns) <= inputArray.Length)
        {
            for (var row = 0; row < numberOfRows; row++)
            {
                result[row] = new T[numberOfColumns];
                for (var col = 0; col < numberOfColumns; col++)
                {
                    result[row][col] = inputArray[row * numberOfColumns + col];
                }
            }
        }

        return result;
    }
}
