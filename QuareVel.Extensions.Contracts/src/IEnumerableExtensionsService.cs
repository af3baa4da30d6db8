using QuareVel.Extensions.Contracts.Model;

namespace QuareVel.Extensions.Contracts.Services;

/// <summary>
/// Interface of a service for extension methods.
/// </summary>
public interface IEnumerableExtensionsService
{
    /// <summary>
    /// Returns an empty enumerable or the original if the source is not null.
    /// </summary>
    /// <typeparam name="T">The type of items of the enumerable.</typeparam>
    /// <param name="source">The source sequence.</param>
    /// <returns>The original sequence or an empty sequence if source is null.</returns>
    IEnumerable<T> EmptyIfNull<T>(IEnumerable<T> source);


    /// <summary>
    /// Converts an enumerable sequence of some type to a list of type <see
    /// cref="List{T}"/>.
    /// </summary>
    /// <typeparam name="T">The type of the elements of the source.</typeparam>
    /// <param name="source">The source enumerable to convert.</param>
    /// <returns>The list.</returns>
    List<T> ToNotNullList<T>(IEnumerable<T> source) where T : class;

    /// <summary>
    /// Converts an enumerable sequence of some type to an array of type <typeparamref
    /// name="T"/>.
    /// </summary>
    /// <typeparam name="T">The type of the elements of the source.</typeparam>
    /// <param name="source">The source enumerable to convert.</param>
    /// <returns>The array.</returns>
    T[] ToArray<T>(IEnumerable<T> source);

    /// <summary>
    /// Converts an enumerable sequence of some type to an array of type <typeparamref
    /// name="T"/>.
    /// </summary>
    /// <typeparam name="T">The type of the elements of the source.</typeparam>
    /// <param name="source">The source enumerable to convert.</param>
    /// <param name="start">The start of items to return.</param>
    /// <param name="length">The lenght of items to return.</param>
    /// <returns>The array.</returns>
    /// <remarks>
    /// <para>
    /// If parameter <paramref name="start"/> is 0, the method will return 
    /// the first <paramref name="length"/> items of the source. If the parameter 
    /// is greater than the lenght of the source sequence, the method will return 
    /// an array of default length.
    /// </para>
    /// <para>
    /// Should the start plus the length exceed the length of the source enumerable, the
    /// method will return only those elements steming from the start.
    /// </para>
    /// </remarks>
    T[] ToArray<T>(IEnumerable<T> source, int start, int length);

    /// <summary>
    /// Returns the element of a sequence that are not null, otherwise an empty
    /// enumeration.
    /// </summary>
    /// <typeparam name="T">The type of the elements of the enumeration.</typeparam>
    /// <param name="source">The enumeration.</param>
    /// <returns>The enumeration or an empty enumeration.</returns>
    IEnumerable<T> ToItemNotNull<T>(IEnumerable<T> source) where T : class;

    /// <summary>
    /// Creates an <see cref="CustomObjectEqualityComparer{T}"/> to compare elements.
    /// </summary>
    /// <typeparam name="T">Type of the elements to campare.</typeparam>
    /// <param name="enumerable">The enumerable whose element are to compare by the
    /// comparizing predicate.</param>
    /// <param name="predicate">The delegate with the predicate definition.</param>
    /// <returns>The object of <see cref="CustomObjectEqualityComparer{T}"/> type.
    /// </returns>
    CustomObjectEqualityComparer<T> CreateComparerForElements<T>(
        IEnumerable<T> enumerable,
        Func<T, T, bool> predicate);

    /// <summary>
    /// Converts an enumerable to a <see cref="HashSet{T}"/> with optional equality
    /// comparer.
    /// </summary>
    /// <typeparam name="T">The type of the elements of source.
    /// </typeparam>
    /// <param name="source">An <see cref="IEnumerable{T}" /> to create a
    /// <see cref="HashSet{T}"/> from.</param>
    /// <param name="comparer">An <see cref="IEqualityComparer{T}"/> to compare values.
    /// </param>
    /// <returns>A <see cref="HashSet{T}"/> with elements selected from source.
    /// </returns>
    HashSet<T> ToHashSet<T>(
        IEnumerable<T> source,
        IEqualityComparer<T> comparer = null);

    /// <summary>
    /// Slices an <see cref="IEnumerable{T}"/> into chunks Using Linq.
    /// </summary>
    /// <typeparam name="T">Type of the elements in the enumeration to be sliced.
    /// </typeparam>
    /// <param name="elements">The enumeration of elements.</param>
    /// <param name="size">The size of chunks to generate.</param>
    /// <returns>The chunks.</returns>
    IEnumerable<IEnumerable<T>> GetChunks<T>(IEnumerable<T> elements, int size);
}
