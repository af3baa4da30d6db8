/*
 * Returns the process entry assembly, which can be null when called from unmanaged code.
 */
using QuareVel.Assembly.Contracts.Services;

namespace QuareVel.Assembly.Services;

internal class EntryAssemblyProviderService : IProvideEntryAssemblyService
{
  public System.Reflection.Assembly Get()
  {
    return System.Reflection.Assembly.GetEntryAssembly();
  }
}
