/*
 * Extends the document preview control so that save, print and direct print run bound commands
 * instead of the built-in actions, each after committing any open cell editor. Values typed into
 * report edit fields are written into the bound ReportParameterSet under the owning control's
 * name, through a handler that moves with the document source from one printing system to the
 * next. Setting HidePatientDemographics records that flag as a parameter and runs the bound
 * refresh command. The bindable properties have private getters, so they are fed from outside and
 * read only by the control itself.
 */
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Printing;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports;
using QuareVel.UserInterface.Contracts.Gui.Printing.View;
using QuareVel.UserInterface.Model.Reports;

namespace QuareVel.UserInterface.Wpf.WithDevExpress.Printing
{
    public class ViewerDocumentPreviewControl : DocumentPreviewControl, IViewerDocumentPreviewControl
    {
        /// <summary>
        /// The only property with a change callback; HidePatientDemographicsChanged reads the new
        /// value from the event arguments, so the property needs no getter.
        /// </summary>
        private static readonly DependencyProperty HidePatientDemographicsProperty = DependencyProperty.Register(
            nameof(HidePatientDemographics),
            typeof(bool),
            typeof(ViewerDocumentPreviewControl),
            new PropertyMetadata(HidePatientDemographicsChanged));

        private static readonly DependencyProperty ReportParameterSetProperty = DependencyProperty.Register(
            nameof(ReportParameterSet),
            typeof(ReportParameterSet),
            typeof(ViewerDocumentPreviewControl));

        private static readonly DependencyProperty CustomSaveCommandProperty = DependencyProperty.Register(
            nameof(CustomSaveCommand),
            typeof(ICommand),
            typeof(ViewerDocumentPreviewControl));

        private static readonly DependencyProperty CustomPrintCommandProperty = DependencyProperty.Register(
            nameof(CustomPrintCommand),
            typeof(ICommand),
            typeof(ViewerDocumentPreviewControl));

        private static readonly DependencyProperty CustomPrintDirectCommandProperty = DependencyProperty.Register(
            nameof(CustomPrintDirectCommand),
            typeof(ICommand),
            typeof(ViewerDocumentPreviewControl));

        private static readonly DependencyProperty RefreshReportCommandProperty = DependencyProperty.Register(
            nameof(RefreshReportCommand),
            typeof(ICommand),
            typeof(ViewerDocumentPreviewControl));

        public bool HidePatientDemographics
        {
            set => SetValue(HidePatientDemographicsProperty, value);
        }

        /// <summary>
        /// The private getter lets only the control read the set it was given; its entries are
        /// changed in place by the handlers below.
        /// </summary>
        public ReportParameterSet ReportParameterSet
        {
            private get => (ReportParameterSet)GetValue(ReportParameterSetProperty);
            set => SetValue(ReportParameterSetProperty, value);
        }

        public ICommand CustomSaveCommand
        {
            private get => (ICommand)GetValue(CustomSaveCommandProperty);
            set => SetValue(CustomSaveCommandProperty, value);
        }

        public ICommand CustomPrintCommand
        {
            private get => (ICommand)GetValue(CustomPrintCommandProperty);
            set => SetValue(CustomPrintCommandProperty, value);
        }

        public ICommand CustomPrintDirectCommand
        {
            private get => (ICommand)GetValue(CustomPrintDirectCommandProperty);
            set => SetValue(CustomPrintDirectCommandProperty, value);
        }

        public ICommand RefreshReportCommand
        {
            private get => (ICommand)GetValue(RefreshReportCommandProperty);
            set => SetValue(RefreshReportCommandProperty, value);
        }

        public override void Save()
        {
            CommitEditor();

            // Committing first lets a pending edit be applied before the command runs; when the
            // command cannot execute, the commit is all that happens.
            if (CustomSaveCommand.CanExecute(null))
            {
                CustomSaveCommand.Execute(null);
            }
        }

        public override void Print()
        {
            CommitEditor();

            if (CustomPrintCommand.CanExecute(null))
            {
                CustomPrintCommand.Execute(null);
            }
        }

        /// <summary>
        /// printerName is not passed on; the bound command runs without a parameter.
        /// </summary>
        public override void PrintDirect(string? printerName = null)
        {
            CommitEditor();

            if (CustomPrintDirectCommand.CanExecute(null))
            {
                CustomPrintDirectCommand.Execute(null);
            }
        }

        protected override void OnDocumentSourceChanged(object? oldValue, object? newValue)
        {
            base.OnDocumentSourceChanged(oldValue, newValue);

            // The handler is moved from the old report's printing system to the new one, so only
            // edits in the shown document are recorded; sources that are not IReport are ignored.
            PrintingSystemBase? oldPrintingSystem = (oldValue as IReport)?.PrintingSystemBase;
            if (oldPrintingSystem != null)
            {
                oldPrintingSystem.EditingFieldChanged -= PrintingSystemOnEditingFieldChanged;
            }

            PrintingSystemBase? newPrintingSystem = (newValue as IReport)?.PrintingSystemBase;
            if (newPrintingSystem != null)
            {
                newPrintingSystem.EditingFieldChanged += PrintingSystemOnEditingFieldChanged;
            }
        }

        public void CommitEditor()
        {
            // Does nothing when no editor is active.
            DocumentPresenter.ActiveEditorOwner?.CurrentCellEditor?.CommitEditor(true);
        }

        private static void HidePatientDemographicsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is not ViewerDocumentPreviewControl viewer)
            {
                return;
            }

            // The parameter is stored under its own name as key, with the new bool as value; when
            // the refresh command cannot run, it is skipped but the parameter stays in the set.
            viewer.CommitEditor();

            viewer.ReportParameterSet.Add(Signatures.ReportParameterHidePatientDemographics, new ReportParameter
                                                                                             {
                                                                                                 Name = Signatures.ReportParameterHidePatientDemographics,
                                                                                                 Description = Signatures.ReportParameterHidePatientDemographics,
                                                                                                 Value = e.NewValue
                                                                                             });

            if (viewer.RefreshReportCommand.CanExecute(null))
            {
                viewer.RefreshReportCommand.Execute(null);
            }
        }

        private void PrintingSystemOnEditingFieldChanged(object? sender, EditingFieldEventArgs e)
        {
            // The edited brick's owner is read by reflection for a string Name; an owner named
            // CommentField with edit value "abc" adds a parameter named CommentField with value
            // "abc", and an empty or missing name adds nothing.
            PropertyInfo? reportNameProperty = e.EditingField?.Brick?.BrickOwner?.GetType().GetProperty("Name");

            string? reportName = reportNameProperty?.GetValue(e.EditingField!.Brick.BrickOwner) as string;
            if (!string.IsNullOrEmpty(reportName))
            {
                ReportParameterSet.Add(reportName,
                                       new ReportParameter
                                       {
                                           Name = reportName,
                                           Description = reportName,
                                           Value = e.EditingField!.EditValue
                                       });
            }
        }
    }
}
