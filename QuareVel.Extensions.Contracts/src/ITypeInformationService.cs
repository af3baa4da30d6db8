namespace QuareVel.Extensions.Contracts.Services;

/// <summary>
/// Interface of a service used to obtain information regarding types.
/// </summary>
public interface ITypeInformationService
{
    /// <summary>
    /// Tells wether the the referenced type is a nullable enum.
    /// </summary>
    /// <param name="type">The reference to audit.</param>
    /// <returns><see langword="true"/> if the type is a nullable enumeration.</returns>
    bool IsNullableEnum(Type type);

    /// <summary>
    /// Tells wether the the referenced type is a nullable primitive.
    /// </summary>
    /// <param name="nullableType">The reference to audit.</param>
    /// <returns><see langword="true"/> if the type is a nullable primitive.</returns>
    bool IsNullablePrimitive(Type nullableType);
}
