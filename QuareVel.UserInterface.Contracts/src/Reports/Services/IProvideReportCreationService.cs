using System.Threading;
using System.Threading.Tasks;
using QuareVel.UserInterface.Model.Reports;

namespace QuareVel.UserInterface.Contracts.Reports.Services;

public interface IProvideReportCreationService
{
    /// <summary>
    /// Returns <see langword="null"/> when no report of type <typeparamref name="T"/> fits the parameters.
    /// </summary>
    T TryCreate<T>(ReportParameterSet reportParameterSet) where T : class;

    Task<T> TryCreateAsync<T>(ReportParameterSet reportParameterSet, CancellationToken cancellationToken) where T : class;
}
