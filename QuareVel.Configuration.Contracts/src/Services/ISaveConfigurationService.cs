/*
 * Contravariant contract whose Save takes a configuration object; T has no constraint.
 */
namespace QuareVel.Configuration.Contracts.Services;

public interface ISaveConfigurationService<in T>
{
    void Save(T configuration);
}
