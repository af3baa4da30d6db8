/*
 * Warms up dependency-injection registrations during the splash screen by resolving a list of
 * (type, key) pairs that each derived class supplies. Every pair is first checked with
 * IsResolvable. Resolvable pairs are then resolved and the instance is discarded, so only the
 * resolution itself matters. The sequential list is fully processed before the parallel list
 * starts. The step finishes synchronously and hands back an already completed task.
 */
using QuareVel.IoC.Contracts.Services;
using QuareVel.UserInterface.Contracts.Gui.Services.SplashScreens;

namespace QuareVel.ANNA.Application.SplashscreenExecution;

internal abstract class BasePreloadExecutionStepService : ISplashScreenExecutionStepService
{
    private readonly Lazy<ITypeResolverService> _typeResolverService;
    private readonly Lazy<string> _lazyStepStatus;

    protected abstract IEnumerable<(Type Type, object? Key)> TypesToPreloadSequentially { get; }
    protected abstract IEnumerable<(Type Type, object? Key)> TypesToPreloadInParallel { get; }


    protected BasePreloadExecutionStepService(
        Lazy<ITypeResolverService> typeResolverService,
        Lazy<string> stepStatus)
    {
        _typeResolverService = typeResolverService;
        _lazyStepStatus = stepStatus;
    }


    public string CurrentStepStatus => StepStatus;

    private string StepStatus => _lazyStepStatus.Value;


    /// <summary>
    /// The resolver is reached through Lazy, so it is created on first use inside this call rather
    /// than when the step is constructed.
    /// </summary>
    public Task<bool?> ExecuteStep()
    {
        try
        {
            // Entries are resolved one at a time, in list order, on the calling thread. All of
            // them finish before any parallel entry begins.
            foreach (var (type, key) in TypesToPreloadSequentially)
            {
                if (_typeResolverService.Value.IsResolvable(type, key))
                {
                    _typeResolverService.Value.Resolve(type, key);
                }
            }

            // Parallel.ForEach blocks until every entry has been handled. The resolver must
            // therefore tolerate concurrent IsResolvable and Resolve calls.
            Parallel.ForEach(TypesToPreloadInParallel, tuple =>
            {
                var (type, key) = tuple;

                if (_typeResolverService.Value.IsResolvable(type, key) == false)
                    return;

                _typeResolverService.Value.Resolve(type, key);
            });
        }
        catch (Exception e)
        {
            var errorMessage = e.ToString();
        }

        // Task.FromResult returns a task that is already finished, so awaiting callers continue
        // without yielding.
        return Task.FromResult<bool?>(true);
    }
}
