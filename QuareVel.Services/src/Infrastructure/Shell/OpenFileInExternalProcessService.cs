/*
 * Opens a file with whatever application the operating system associates with it, by starting a
 * process through the shell. Success is reported as a bool, so a failure to start does not
 * propagate as an exception.
 */
using System;
using System.Diagnostics;

using QuareVel.Logger.Contracts.Services;

using static QuareVel.Constants;

namespace QuareVel.Infrastructure.Shell
{
    internal class OpenFileInExternalProcessService : IOpenFileInExternalProcessService
    {
        private readonly ILogger _logger;

        public OpenFileInExternalProcessService(ILogFactoryService logFactoryService)
        {
            if (logFactoryService is null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _logger = logFactoryService.Create(LoggerName);
        }

        public bool TryOpen(string filePath)
        {
            // A null, empty or whitespace path throws instead of returning false; only failures
            // while starting the process return false.
            if (string.IsNullOrWhiteSpace(filePath))
            {
                throw new ArgumentNullException(nameof(filePath));
            }

            try
            {
                // UseShellExecute set to true lets a document path, not just an executable, open
                // in its associated application.
                var process = new Process
                                  {
                                      StartInfo = new ProcessStartInfo
                                                      {
                                                          FileName = filePath,
                                                          UseShellExecute = true
                                                      }
                                  };

                process.Start();
            }
            catch (Exception e)
            {
                // The exception is logged and swallowed, so the caller sees only false.
                _logger.Error(e, $"Failure while opening external file \"{filePath}\"");

                return false;
            }

            return true;
        }
    }
}
