#pragma warning disable S1694, IDE0079, CA1816, IDE0058

namespace QuareVel.Extensions.Contracts.Model;

/// <summary>
/// Comparer class for comparing of two custom object.
/// </summary>
/// <typeparam name="T">The type of objects to compare.</typeparam>
/// <remarks>
/// <para>
/// See https://stackoverflow.com/posts/3195147/revisions.
/// </para>
/// </remarks>
public class CustomObjectEqualityComparer<T> : IEqualityComparer<T>
{
    private readonly Func<T, T, bool> _predicate;

    /// <summary>
    /// Initializes a new instance of the <see cref="CustomObjectEqualityComparer{T}"/>
    /// class.
    /// </summary>
    /// <param name="predicate">The delegate with predicate defition to use to compare
    /// elements.
    /// </param>
    public CustomObjectEqualityComparer(Func<T, T, bool> predicate)
    {
        // A null predicate is stored as is and throws NullReferenceException on the first Equals
        // call.
        _predicate = predicate;
    }

    /// <summary>
    /// Determines whether the specified objects are equal.
    /// </summary>
    /// <param name="x">The first object of type <typeparamref name="T" /> to compare.
    /// </param>
    /// <param name="y">The second object of type <typeparamref name="T" /> to compare.
    /// </param>
    /// <returns>
    /// <c>true</c> if the specified objects are equal; otherwise, <c>false</c>.
    /// </returns>
    public bool Equals(T x, T y)
    {
        // Null arguments are passed to the predicate unchanged, so the predicate must handle them.
        return _predicate.Invoke(x, y);   
    }

    /// <summary>
    /// Returns a hash code for this instance.
    /// </summary>
    /// <param name="obj">The  for which a hash code is to be returned.</param>
    /// <returns>A hash code for this instance, suitable for use in hashing algorithms and
    /// data structures like a hash table.</returns>
    public int GetHashCode(T obj)
    {
        // Every object gets the same hash code, the hash of the predicate delegate, so hash-based
        // collections put all items in one bucket and decide equality through the predicate alone.
        return _predicate.GetHashCode();
    }
}
