/*
 * Builds the subreport's data, a one-item sequence holding the rendered image of the test viewer.
 * The viewer is resolved once at construction by the test type signature. Initialize then renders
 * it with the report's test list at the size the report supplied.
 */
using System;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.AlgoAbr;
using QuareVel.UserInterface.Contracts.Gui.Model;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.TestViewer.Algo.Wpf.Report.Models;
using QuareVel.TestViewer.Contracts.Viewers;
using System.Collections.Generic;
using System.Windows.Controls;
using QuareVel.IoC.Contracts.Services;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.UserInterface.Contracts.Gui.Services;
using System.Windows;
using System.Windows.Threading;

namespace QuareVel.TestViewer.Algo.Wpf.Report.ViewModel;

public class AlgoTestViewerSubReportViewModel : IViewModel
{
    private readonly ITestViewer _algoProvideMonauralTestViewer;

    /// <summary>
    /// Both sizes stay 0 until the report sets them, and Initialize does nothing while either is 0.
    /// </summary>
    public int ReportResultImageWidth
    {
        get;
        set;
    }

    public int ReportResultImageHeight
    {
        get;
        set;
    }

    public IEnumerable<AlgoTestViewerSubReportViewItemModel> ReportData
    {
        get;
        set;
    }
    
    public AlgoTestViewerSubReportViewModel(ITypeResolverService typeResolverService)
    {
        if (typeResolverService is null)
        {
            throw new ArgumentNullException(nameof(typeResolverService));
        }
        _algoProvideMonauralTestViewer = typeResolverService.Resolve<ITestViewer>(AlgoAbrTestInformation.TestTypeSignature);
    }

    public void Initialize(object parameter)
    {
        if (ReportResultImageWidth == 0 || ReportResultImageHeight == 0)
        {
            return;
        }

        // The resolved viewer is rendered only if it is a UserControl, and any other result leaves
        // ReportData unchanged.
        if (_algoProvideMonauralTestViewer is not UserControl algoAbrViewer)
        {
            return;
        }

        if (parameter is not ReportParameterSet reportParameterSet)
        {
            return;
        }

        // A missing or null test list also returns early, keeping the previous ReportData.
        if (!reportParameterSet.TryGetComplexValue(Signatures.ReportParameterAudiologyTestInformationList, out IEnumerable<AudiologyTestInformation> audiologyTestInformationItemList) || audiologyTestInformationItemList is null)
        {
            return;
        }

        // The same viewer instance is restarted and re-rendered on every call, replacing the whole
        // sequence.
        ReportData = new AlgoTestViewerSubReportViewItemModel[]
        {
            new AlgoTestViewerSubReportViewItemModel(algoAbrViewer, audiologyTestInformationItemList, ReportResultImageWidth, ReportResultImageHeight)
        };
    }
}
