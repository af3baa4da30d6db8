using System.Collections;

namespace QuareVel.Extensions
{
    /// <summary>
    /// Structural comparison of arrays and other <see cref="IStructuralEquatable"/> values.
    /// </summary>
    public static class StructuralExtensions
    {
        /// <summary>
        /// True when both are null or hold equal elements in the same order.
        /// </summary>
        public static bool StructuralEquals<T>(this T a, T b) where T : IStructuralEquatable
        {
            if (a == null)
            {
                return b == null;
            }

            return a.Equals(b, StructuralComparisons.StructuralEqualityComparer);
        }
    }
}
