namespace QuareVel.Assembly.Contracts.Services;

/// <summary>
/// Defines a method to load an assembly from a string.
/// </summary>
public interface IProvideAssemblyLoadingService
{
    /// <summary>
    /// Loads an assembly from the specified string.
    /// </summary>
    /// <param name="assemblyString">The string representation of the assembly to load.</param>
    /// <returns>The loaded assembly.</returns>
    System.Reflection.Assembly Load(string assemblyString);
}
