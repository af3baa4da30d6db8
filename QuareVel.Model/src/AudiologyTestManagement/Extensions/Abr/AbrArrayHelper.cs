/*
 * Flattens a jagged grid into a row-major array and rebuilds one, with row i, column j at index i
 * * numberOfColumns + j in both directions.
 */
using System;
using System.Linq;
using QuareVel.Extensions;

namespace QuareVel.AudiologyTestManagement.Extensions.Abr
{
    static class AbrArrayHelper
    {
        public static T[] Make1DArray<T>(T[][] input, int numberOfRows, int numberOfColumns, T filler)
        {
            // Cells that no input reaches keep the filler, as with null input, null rows or short
            // rows; rows past numberOfRows are ignored.
            var result = new T[numberOfRows * numberOfColumns].Populate(filler);

            if (input != null)
            {
                for (var i = 0; i < Math.Min(input.Length, numberOfRows); i++)
                {
                    var current = input[i];
                    if (current != null)
                    {
                        // Longer rows are cut at numberOfColumns; e.g. with 7 columns, row 2
                        // starts at index 14.
                        Array.Copy(current, 0, result, i * numberOfColumns, Math.Min(current.Length, numberOfColumns));
                    }
                }
            }

            return result;
        }

        public static T[][] MakeJaggedArray<T>(T[] inputArray, int numberOfRows, int numberOfColumns)
        {
            if (inputArray == null)
            {
                return null;
            }

            var result = new T[numberOfRows][];
            // Too short an input yields an outer array whose rows are all null, not a null result;
            // e.g. 4 rows by 7 columns needs 28 elements.
            if ((numberOfRows * numberOfColumns) <= inputArray.Length)
            {
                for (var i = 0; i < numberOfRows; i++)
                {
                    result[i] = new T[numberOfColumns];
                    for (var j = 0; j < numberOfColumns; j++)
                    {
                        result[i][j] = inputArray[(i * numberOfColumns) + j];
                    }
                }
            }

            return result;
        }
    }
}
