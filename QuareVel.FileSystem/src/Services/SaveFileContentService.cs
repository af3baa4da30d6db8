/*
 * Writes a byte array to a file, creating the file or replacing its content, after rejecting a
 * blank name and null or empty content; write failures are logged and rethrown.
 */
using QuareVel.Infrastructure.FileSystem.Contracts;
using QuareVel.Infrastructure.Logging.Contracts.Services;
using QuareVel.Infrastructure.Logging.Model;
using QuareVel.Infrastructure.Logging.Services;
using System;
using System.IO;

namespace QuareVel.FileSystem.Services
{
    public class SaveFileContentService : ISaveFileContentService
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.Core);

        public void Save(string fileName, byte[] content)
        {
            if (string.IsNullOrWhiteSpace(fileName))
                throw new ArgumentNullException(nameof(fileName));

            if (content == null)
                throw new ArgumentNullException(nameof(content));

            // An empty array is refused, so this service never writes a zero-length file.
            if (content.Length == 0)
                throw new ArgumentOutOfRangeException(nameof(content));

            try
            {
                File.WriteAllBytes(fileName, content);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, $"Failure while writing content of \"{fileName}\".");
                // The failure is logged, then rethrown unchanged, so the caller decides how to
                // handle it.
                throw;
            }
        }
    }
}
