/*
 * Builds a new TestViewerContext on each call, with TestViewerMode set to Default and every other
 * property left null.
 */
using QuareVel.TestViewer.Contracts.Model;
using QuareVel.TestViewer.Contracts.Services.TestViewers;

namespace QuareVel.TestViewer.Services.TestViewers;

internal class CreateTestViewerContextService : ICreateTestViewerContextService
{
    public ITestViewerContext Create()
    {
        return new TestViewerContext()
        {
            TestViewerMode = TestViewerMode.Default
        };
    }
}
