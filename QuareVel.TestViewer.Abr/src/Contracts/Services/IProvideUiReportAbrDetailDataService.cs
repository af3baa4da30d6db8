/*
 * Contract that builds the report detail data for one ABR test from its information and its UI
 * traces keyed by integer; the result is marked never null.
 */
using System.Collections.Generic;
using QuareVel.AudiologyTestManagement.Model.Abr;
using QuareVel.TestViewer.Abr.Model;
using QuareVel.TestViewer.Abr.Viewer.UiData;
using QuareVel.Infrastructure.Annotations;

namespace QuareVel.TestViewer.Abr.Contracts.Services
{
    public interface IProvideUiReportAbrDetailDataService
    {
        [NotNull]
        UiReportAbrDetailData Get([NotNull] AbrQuickTestInformation abrTestInformation, Dictionary<int, UiAbrTrace> uiAbrTraces);
    }
}
