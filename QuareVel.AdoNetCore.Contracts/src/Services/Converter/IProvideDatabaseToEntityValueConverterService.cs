namespace QuareVel.AdoNetCore.Contracts.Services.Converter;

public interface IProvideDatabaseToEntityValueConverterService
{
    /// <summary>
    /// Turns a value read from the database into the entity property's type; DBNull gives the
    /// type's default.
    /// </summary>
    object? Convert(object? databaseValue, Type targetType);
}
