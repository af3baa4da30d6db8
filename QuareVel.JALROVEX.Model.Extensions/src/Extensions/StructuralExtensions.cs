using System.Collections;

namespace QuareVel.JALROVEX.Model.Extensions.Extensions;

/// <summary>
/// Provides structural extensions for classes implementing the <see cref="IStructuralComparable"/> interface
/// and offering the functionality to perform a structural comparison.
/// </summary>
public static class StructuralExtensions
{
    /// <summary>
    /// Performs a structural comparison between the source type <typeparamref name="T"/> and the type <see cref="IStructuralComparable"/>.
    /// </summary>
    /// <typeparam name="T">The type of the input, a class implementing <see cref="IStructuralComparable"/>.</typeparam>
    /// <param name="a">The source model for making a comparison.</param>
    /// <param name="b">The target model to compare with.</param>
    /// <returns>
    /// A 32-bit signed integer that indicates the relative order of the objects being compared.
    /// The return value has these meanings: Value: Less than zero - <paramref name="a"/> is less than <paramref name="b"/>). Zero - <paramref name="a"/> and <paramref name="b"/> are equal.
    /// Greater than zero - <paramref name="a"/> is greather than <paramref name="b"/>.
    /// </returns>
    public static int StructuralCompare<T>(this T a, T b) where T : IStructuralComparable
    {
        if (a is not null)
        {
            // When a is not null, a null b is passed to CompareTo with the structural comparer,
            // which decides the outcome.
            return a.CompareTo(b, StructuralComparisons.StructuralComparer);
        }

        // A null a sorts before a non-null b here (returns -1), and two nulls are equal.
        return b is null ? 0 : -1;
    }

    /// <summary>
    /// True when both are null or hold equal elements in the same order.
    /// </summary>
    public static bool StructuralEquals<T>(this T a, T b) where T : IStructuralEquatable
    {
        if (a is null)
        {
            return b is null;
        }

        return a.Equals(b, StructuralComparisons.StructuralEqualityComparer);
    }
}
