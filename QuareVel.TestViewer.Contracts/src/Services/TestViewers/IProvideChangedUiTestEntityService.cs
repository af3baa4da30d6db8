/*
 * Lets callers check whether a test entity changed, get it, and mark it saved.
 */
using QuareVel.AudiologyTestManagement.Contracts.Model;

namespace QuareVel.TestViewer.Contracts.Services.TestViewers;

public interface IProvideChangedUiTestEntityService
{
    bool IsDataChanged { get; }

    void SetSaved();

    ITestInformation GetChangedTestEntity();
}
