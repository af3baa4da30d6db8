/*
 * Declares a parameterless factory for the context shared by test viewers.
 */
namespace QuareVel.TestViewer.Contracts.Services.TestViewers;

public interface ICreateTestViewerContextService
{
    ITestViewerContext Create();
}
