using QuareVel.JALROVEX.Model.Extensions.Extensions;

using System;

namespace QuareVel.JALROVEX.Model.Extensions.AudiologyTestInformation.Abr
{
   /// <summary>
   /// A helper class to convert a jagged arrays to single dimension arrays and back, related to the model representation.
   /// </summary>
   internal static class AbrArrayHelper
   {
      /// <summary>
      /// Converts to a jagged arrays to a single dimension array of the type specified.
      /// </summary>
      /// <remarks>
      /// Please note that this function allocates a new simple array with the specified size and fills it then with the filler which is provided.
      ///
      ///
      /// This allows situations when a the input array does not fit into the new boundaries. Missing values will be set to the filler.
      /// </remarks>
      /// <typeparam name="T">The type of the single arrays</typeparam>
      /// <param name="input">The input jagged arrays</param>
      /// <param name="numberOfRows">Number of rows for the new array.</param>
      /// <param name="numberOfColumns">Number o columns for the new array.</param>
      /// <param name="filler">The value that is used as default for the new array.</param>
      /// <returns>The new single dimension array with the provided size.</returns>
      public static T[] Make1DArray<T>(T[][] input, int numberOfRows, int numberOfColumns, T filler)
      {
         // Every cell starts as the filler, so rows or columns missing from the input keep it.
         var result = new T[numberOfRows * numberOfColumns].Populate(filler);

         if (input != null)
         {
            // Input rows beyond numberOfRows are dropped, and so are items longer than
            // numberOfColumns, so the copy never goes outside the result.
            var iMax = Math.Min(input.Length, numberOfRows);
            for (var i = 0; i < iMax; ++i)
            {
               var item = input[i];
               if (result != null && item != null)
               {
                  // Row i goes to the flat range starting at i × columns. For example, with 4
                  // columns row 2 starts at index 8.
                  Array.Copy(item, 0, result, i * numberOfColumns, Math.Min(item.Length, numberOfColumns));
               }
            }
         }

         return result;
      }

      /// <summary>
      /// Converts a single dimension array to a jagged array which used by the model representation.
      /// </summary>
      /// <typeparam name="T">The type of the single arrays</typeparam>
      /// <param name="inputArray">The input array.</param>
      /// <param name="numberOfRows">The number of rows of the new jagged array.</param>
      /// <param name="numberOfColumns">The number of columns each row of the new jagged array.</param>
      /// <returns>The new jagged array.</returns>
      public static T[][] MakeJaggedArray<T>(T[] inputArray, int numberOfRows, int numberOfColumns)
      {
         if (inputArray == null)
         {
            return null;
         }

         var result = new T[numberOfRows][];
         // An input shorter than rows × columns leaves every row null instead of returning a
         // partly filled array.
         if (numberOfRows * numberOfColumns <= inputArray.Length)
         {
            for (var i = 0; i < numberOfRows; ++i)
            {
               result[i] = new T[numberOfColumns];
               for (var k = 0; k < numberOfColumns; ++k)
               {
                  // This is the reverse of Make1DArray: flat index i × columns + k becomes row i,
                  // column k.
                  result[i][k] = inputArray[(i * numberOfColumns) + k];
               }
            }
         }

         return result;
      }
   }
}
