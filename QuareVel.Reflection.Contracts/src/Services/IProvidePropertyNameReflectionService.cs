using System.Reflection;

namespace QuareVel.Reflection.Contracts.Services;

public interface IProvidePropertyNameReflectionService
{
    /// <summary>
    /// Maps each public property of T by its name.
    /// </summary>
    Dictionary<string, PropertyInfo> Get<T>();
}
