/*
 * Declares how a test viewer is obtained for a test type identified by a GUID signature, either
 * directly or as a cancellable task.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using QuareVel.TestViewer.Contracts.Viewers;

namespace QuareVel.TestViewer.Contracts.Services.TestViewers;

/// <summary>
/// Service for creating test viewers.
/// </summary>
public interface IProvideTestViewerCreationService
{
    ITestViewer Create(Guid testTypeSignature);

    Task<ITestViewer> CreateAsync(Guid testTypeSignature, CancellationToken cancellationToken);
}
