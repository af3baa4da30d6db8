/*
 * Contract that reads metadata from a given Assembly: compilation date, execution path, title,
 * version string and release type. Every method marks the assembly argument NotNull.
 */
namespace QuareVel.Infrastructure.Assembly.Contacts.Services {
    using System;
    using System.Reflection;
    using Model;
    using Annotations;

    public interface IProvideAssemblyInformationService {
        DateTime GetAssemblyCompilationDate([NotNull] System.Reflection.Assembly assembly);
        string GetAssemblyExecutionPath([NotNull] System.Reflection.Assembly assembly);
        string GetAssemblyTitle([NotNull] System.Reflection.Assembly assembly);
        string GetAssemblyVersion([NotNull] System.Reflection.Assembly assembly);
        SoftwareReleaseType GetSoftwareReleaseType([NotNull] System.Reflection.Assembly assembly);
    }
}
