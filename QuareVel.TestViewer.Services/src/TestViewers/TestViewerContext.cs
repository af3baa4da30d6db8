using System;
using System.Collections.Generic;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.TestViewer.Contracts.Model;
using QuareVel.TestViewer.Contracts.Services.TestViewers;

namespace QuareVel.TestViewer.Services.TestViewers;

/// <inheritdoc />
public class TestViewerContext : ITestViewerContext
{
    /// <inheritdoc />
    public TestViewerMode TestViewerMode { get; set; }
    
    /// <inheritdoc />
    public string? PatientInformation { get; set; }
    
    /// <inheritdoc />
    public DateTime? PatientDoB { get; set; }
    
    /// <inheritdoc />
    public Guid? PrimaryAudiologyTestId { get; set; }
    
    /// <inheritdoc />
    public IEnumerable<AudiologyTestInformation>? AudiologyTests { get; set; }
}
