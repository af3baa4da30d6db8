/*
 * Reads a whole file into a byte array after asking the injected operations service whether the
 * file exists, and logs any read failure before passing it on.
 */
using QuareVel.Infrastructure.Annotations;
using QuareVel.Infrastructure.FileSystem.Contracts;
using QuareVel.Infrastructure.Logging.Contracts.Services;
using QuareVel.Infrastructure.Logging.Model;
using QuareVel.Infrastructure.Logging.Services;
using System;
using System.IO;

namespace QuareVel.FileSystem.Services
{
    public class LoadFileContentService : ILoadFileContentService
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.Core);

        private readonly IProvideFileSystemOperationsService _fileSystemOperationsService;

        public LoadFileContentService([NotNull] IProvideFileSystemOperationsService fileSystemOperationsService)
        {
            if (fileSystemOperationsService == null)
                throw new ArgumentNullException(nameof(fileSystemOperationsService));

            _fileSystemOperationsService = fileSystemOperationsService;
        }


        public byte[] Load(string fileName)
        {
            // Blank names, and paths that the operations service reports as absent, yield this
            // empty array rather than an exception.
            var content = new byte[0];
            if (string.IsNullOrWhiteSpace(fileName) || !_fileSystemOperationsService.DoesFileExist(fileName))
                return content;

            try
            {
                content = File.ReadAllBytes(fileName);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, $"Failure while reading content of \"{fileName}\".");
                // Rethrows the original exception with its stack trace after logging, so callers
                // still see the failure.
                throw;
            }

            return content;
        }
    }
}
