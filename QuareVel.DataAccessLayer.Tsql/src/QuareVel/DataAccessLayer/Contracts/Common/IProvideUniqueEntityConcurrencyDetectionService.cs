using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.Common
{
    /// <summary>
    /// Detects whether the stored row of a <typeparamref name="T"/> was changed since the caller loaded it.
    /// </summary>
    public interface IProvideUniqueEntityConcurrencyDetectionService<T>
    {
        /// <summary>
        /// Returns <see langword="true"/> when the row identified by the primary key values of <paramref name="primaryKeyValueObject"/>
        /// in the data store <paramref name="dataStoreId"/> was changed at another time than <paramref name="lastModified"/>.
        /// </summary>
        bool HasConcurrencyIssue(T primaryKeyValueObject, DateTime lastModified, Guid dataStoreId);

        /// <summary>
        /// Asynchronous form of <see cref="HasConcurrencyIssue"/>.
        /// </summary>
        Task<bool> HasConcurrencyIssueAsync(T primaryKeyValueObject, DateTime lastModified, Guid dataStoreId, CancellationToken cancellationToken);
    }
}
