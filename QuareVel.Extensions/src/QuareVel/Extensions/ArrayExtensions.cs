namespace QuareVel.Extensions
{
    /// <summary>
    /// Helper methods for arrays.
    /// </summary>
    public static class ArrayExtensions
    {
        /// <summary>
        /// Sets every element of <paramref name="targetArray"/> to <paramref name="targetValue"/> and returns the same
        /// array; a null array gives an empty one.
        /// </summary>
        public static T[] Populate<T>(this T[] targetArray, T targetValue)
        {
            if (targetArray == null)
            {
                return Array.Empty<T>();
            }

            for (var i = 0; i < targetArray.Length; i++)
            {
                targetArray[i] = targetValue;
            }

            return targetArray;
        }
    }
}
