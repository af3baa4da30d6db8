using System.IO;
using QuareVel.ANNA.Modules.Contracts.Statistic.ViewModels;
using QuareVel.ANNA.Modules.Statistic.Models.PatientStatistic;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Configuration.Json.Services;
using QuareVel.Infrastructure.DatabaseUpdate;
using QuareVel.IoC.Contracts.Model;
using QuareVel.IoC.Contracts.Services;
using QuareVel.JALROVEX.Services;
using QuareVel.Statistics;
using QuareVel.UserInterface.Reports.DevExpress;
using QuareVel.Tests.Shared;

namespace QuareVel.Modules.Tests;

/// <summary>
/// The container as the application's bootstrap registers it for the main application (the parts
/// that build, in its order, with the business services, the JALROVEX services and
/// the modules whose view models run without WPF), on one fresh VistaDB file per
/// data store in a temp folder; the connection information is kept in the internal storage, as
/// the database login window keeps it.
/// </summary>
public sealed class ModulesFixture : IDisposable
{
    private ModulesFixture(string folder, ITypeResolverService resolver)
    {
        Folder = folder;
        Resolver = resolver;
    }

    public string Folder { get; }

    public ITypeResolverService Resolver { get; }

    public T Get<T>() => Resolver.Resolve<T>();

    /// <param name="initialize">Runs the database update on the new files, as the first start does.</param>
    public static ModulesFixture Create(bool initialize = true)
    {
        var folder = Path.Combine(Path.GetTempPath(), "QuareVel.Modules.Tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        TypeRegistrationParameter[] FileNameParameters() => ProgramContainer.FileNameParameters(folder);

        var typeManagementService = ProgramContainer.RegisterServices(folder, "QuareVel.Modules.Tests.log");
        DependencyRegistrationAsagServices.RegisterServices(typeManagementService);
        DependencyRegistrationAsagServices.RegisterAnnaServices(typeManagementService);
        DependencyRegistrationReportsDevExpress.RegisterReportsDependencies(typeManagementService);
        ProgramContainer.RegisterAnnaServices(typeManagementService);
        // The modules' registrations also name their views, which need WPF: their view-model lines are made here as they make them.
        RegisterViewModel<IPatientStatisticViewModel>(typeManagementService, typeof(PatientStatisticSummaryViewItemModel).Assembly, "QuareVel.ANNA.Modules.Statistic.ViewModels.PatientStatisticViewModel");
        typeManagementService.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<PatientStatisticConfiguration>,
            LoadFileConfigurationService<PatientStatisticConfiguration>>(FileNameParameters());

        var fixture = new ModulesFixture(folder, typeManagementService.RegistrationComplete());
        try
        {
            ProgramContainer.Connect(fixture.Resolver, folder);
            if (initialize && !fixture.Get<IProvideRunDatabaseUpdateService>().RunDatabaseUpdate())
            {
                throw new InvalidOperationException("The database update failed.");
            }
        }
        catch
        {
            fixture.Dispose();
            throw;
        }

        return fixture;
    }

    /// <summary>TryRegisterTypeAsLifetimeScope&lt;TContract, T&gt;() for the module's internal view model T.</summary>
    private static void RegisterViewModel<TContract>(ITypeRegistrationService typeRegistrationService, System.Reflection.Assembly module, string typeName) =>
        typeof(ITypeRegistrationService).GetMethod(nameof(ITypeRegistrationService.TryRegisterTypeAsLifetimeScope))!
            .MakeGenericMethod(typeof(TContract), module.GetType(typeName, true))
            .Invoke(typeRegistrationService, new object?[] { null, null });

    public void Dispose()
    {
        Resolver.Dispose();
        Directory.Delete(Folder, true);
    }
}
