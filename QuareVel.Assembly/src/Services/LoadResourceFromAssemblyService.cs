/*
 * Opens a named manifest resource embedded in an assembly as a stream, after validating both
 * arguments.
 */
using System;
using System.IO;
using QuareVel.Assembly.Contracts.Services;

namespace QuareVel.Assembly.Services;

internal class LoadResourceFromAssemblyService : ILoadResourceFromAssemblyService
{
  public Stream Load(System.Reflection.Assembly assembly, string resourceName)
  {
    if (assembly == null)
    {
      throw new ArgumentNullException(nameof(assembly));
    }

    if (string.IsNullOrWhiteSpace(resourceName))
    {
      throw new ArgumentOutOfRangeException(nameof(resourceName));
    }

    // The name must match the full manifest resource name exactly. If it does not, null is
    // returned, and any stream returned must be disposed by the caller.
    var manifestResourceStream = assembly.GetManifestResourceStream(resourceName);
    return manifestResourceStream;
  }
}
