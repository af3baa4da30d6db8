/*
 * Contract that loads an Assembly from a non-null string and may return null instead.
 */
namespace QuareVel.Infrastructure.Assembly.Contacts.Services {
    using QuareVel.Infrastructure.Annotations;


    public interface IProvideAssemblyLoadingService {
        [CanBeNull]
        System.Reflection.Assembly Load([NotNull] string assemblyString);
    }
}
