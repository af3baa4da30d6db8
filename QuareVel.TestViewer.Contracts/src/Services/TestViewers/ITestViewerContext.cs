/*
 * Declares the shared, settable state a test viewer reads: its mode, patient details, the
 * audiology tests involved and an optional primary test id.
 */
using System;
using System.Collections.Generic;

using QuareVel.AudiologyTestManagement.Model;
using QuareVel.TestViewer.Contracts.Model;

namespace QuareVel.TestViewer.Contracts.Services.TestViewers;

public interface ITestViewerContext
{
    TestViewerMode TestViewerMode { get; set; }
    string PatientInformation { get; set; }
    DateTime? PatientDoB { get; set; }
    Guid? PrimaryAudiologyTestId { get; set; }

    IEnumerable<AudiologyTestInformation> AudiologyTests { get; set; }
}
