/*
 * Generic seed provider returning a T built from an ApplicationInitializationConfiguration; T is
 * covariant and restricted to reference types.
 */
using QuareVel.ApplicationManagement.Model;

namespace QuareVel.PatientManagement.Contracts.Services.Seeding;

public interface IProvideComponentSeedService<out T> where T : class
{
    T Get(ApplicationInitializationConfiguration applicationInitializationConfiguration);
}
