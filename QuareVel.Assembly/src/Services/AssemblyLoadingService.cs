/*
 * Loads an assembly from its name string and logs known load failures before passing the exception
 * on. The logger is created once in the constructor and reused by every Load call.
 */
using System;
using System.IO;
using QuareVel.Assembly.Contracts.Services;
using QuareVel.Assembly.Model;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.Assembly.Services;

internal class AssemblyLoadingService : IProvideAssemblyLoadingService
{
  private readonly ILogger _logger;

  public AssemblyLoadingService(ILogFactoryService logFactoryService)
  {
    if (logFactoryService == null)
    {
      throw new ArgumentNullException(nameof(logFactoryService));
    }

    _logger = logFactoryService.Create(AssemblyConstants.LoggerName);
  }

  public System.Reflection.Assembly Load(string assemblyString)
  {
    if (string.IsNullOrWhiteSpace(assemblyString))
    {
      throw new ArgumentNullException(nameof(assemblyString));
    }

    // Only these three failure types are logged. Each is rethrown with its original stack trace,
    // and any other exception passes through unlogged.
    try
    {
      return System.Reflection.Assembly.Load(assemblyString);
    }
    catch (FileLoadException exception)
    {
      _logger.Error(exception, $"File load exception while loading assembly {assemblyString}");
      throw;
    }
    catch (BadImageFormatException exception)
    {
      _logger.Error(exception, $"Assembly {assemblyString} can't be loaded because of an bad image format.");
      throw;
    }
    catch (FileNotFoundException exception)
    {
      _logger.Error(exception, $"Assembly {assemblyString} can't be located.");
      throw;
    }
  }
}
