/*
 * Writes a tag's additional data bytes to a file, synchronously or asynchronously. Nothing is
 * written when the file name is null or empty, but null data is rejected before that check.
 */
using QuareVel.TagManagement.Contracts.Services;
using System;
using System.Threading.Tasks;
using System.Threading;
using System.IO;
using QuareVel.TagManagement.Model;

namespace QuareVel.TagManagement.Services
{
    internal class SaveAdditionalTagDataService : ISaveAdditionalTagDataService
    {
        public void Save(Guid tagId, Guid additionalTagDataType, byte[] additionalData, string fileName)
        {
            if (additionalData == null) throw new ArgumentNullException(nameof(additionalData));

            // File.WriteAllBytes creates or overwrites the file; an empty array leaves an empty
            // file.
            if(!String.IsNullOrEmpty(fileName))
                File.WriteAllBytes(fileName, additionalData);
        }

        public async Task SaveAsync(Guid tagId, Guid additionalTagDataType, byte[] additionalData, string fileName, CancellationToken cancellationToken)
        {
            if (additionalData == null) throw new ArgumentNullException(nameof(additionalData));

            // The token goes to File.WriteAllBytesAsync, so a cancellation surfaces from that
            // call.
            if (!String.IsNullOrEmpty(fileName))
                await File.WriteAllBytesAsync(fileName, additionalData, cancellationToken);
        }
    }
}
