/*
 * Declares running a database update, blocking or as a cancellable task, with a bool result.
 */
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.Infrastructure.DatabaseUpdate;

public interface IProvideRunDatabaseUpdateService
{
    bool RunDatabaseUpdate();
    Task<bool> RunDatabaseUpdateAsync(CancellationToken cancellationToken);
}
