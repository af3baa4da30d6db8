/*
 * Returns the assembly containing the method that called Get, as reported by GetCallingAssembly.
 */
using QuareVel.Assembly.Contracts.Services;

namespace QuareVel.Assembly.Services;

internal class ExecutingAssemblyProviderService : IProvideExecutingAssemblyService
{
  public System.Reflection.Assembly Get()
  {
    return System.Reflection.Assembly.GetCallingAssembly();
  }
}
