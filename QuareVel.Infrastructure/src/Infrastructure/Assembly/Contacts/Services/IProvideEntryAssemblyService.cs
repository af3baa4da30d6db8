namespace QuareVel.Infrastructure.Assembly.Contacts.Services {
    using System.Reflection;


    /// <summary>
    /// Contract returning an Assembly; the name binds to System.Reflection.Assembly through the
    /// using inside the namespace.
    /// </summary>
    public interface IProvideEntryAssemblyService {
        Assembly Get();
    }
}
