/*
 * Contract for reading typed entities out of a flash data container, filtered by one or more
 * record identifiers.
 */
using System.Collections.Generic;
using QuareVel.Infrastructure.Annotations;
using QuareVel.JALROVEX.FlashData.Internal.Contracts.Model;
using QuareVel.FlashDataManagement.Model;

namespace QuareVel.JALROVEX.FlashData.Internal.Contracts.Services
{
    internal interface IFlashDataReaderService
    {
        /// <summary>
        /// T must be a class with a parameterless constructor, so the reader can create each result
        /// instance itself.
        /// </summary>
        [NotNull]
        IEnumerable<T> Get<T>([NotNull] IFlashData flashData, params FlashDataRecordIdentifiers[] flashRecordIdentifiers) 
            where T : class, new();
    }
}
