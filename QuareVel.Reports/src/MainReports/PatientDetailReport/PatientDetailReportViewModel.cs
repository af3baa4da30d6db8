using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.UserInterface.Contracts.Gui.Model;
using QuareVel.UserInterface.Model.Gui;
using QuareVel.UserInterface.Model.Reports;
using System.Collections.Generic;
using QuareVel.AudiologyTestManagement.Model;

namespace QuareVel.Reports.MainReports.PatientDetailReport
{
    /// <summary>
    /// This class acts as the data context for the patient detail report. It reads the selected
    /// tests from the report parameter set and announces them through property change notification.
    /// </summary>
    public class PatientDetailReportViewModel : ObservableEntity, IViewModel
    {
        #region Implementation of IViewModel

        private Dictionary<AudiologyTestInformation, ITestInformation> _tests;

        /// <summary>
        /// Gets or sets the test dictionary. This object is a container that holds all of the data information needed to be
        /// printed in this report.
        /// </summary>
        public Dictionary<AudiologyTestInformation, ITestInformation> Tests
        {
            get => _tests;
            set
            {
                // Equals on dictionaries compares references, so assigning a different dictionary
                // with the same content still raises the notification.
                if (Equals(objA: value, objB: _tests))
                {
                    return;
                }

                _tests = value;
                this.OnPropertyChanged(propertyName: nameof(Tests));
            }
        }

        /// <inheritdoc />
        public void Initialize(object obj)
        {
            // Anything other than a ReportParameterSet, null included, is ignored, and Tests keeps
            // its previous value.
            if (!(obj is ReportParameterSet parameterSet))
            {
                return;
            }

            // The result of TryGetComplexValue is not checked, so if the selection cannot be read,
            // the out value is assigned to Tests. That value is typically null, which clears Tests
            // and raises a change.
            parameterSet.TryGetComplexValue(name: Signatures.ReportParameterSelectedAudiologyTestDictionary,
                                            value: out Dictionary<AudiologyTestInformation, ITestInformation> dictionary);

            this.Tests = dictionary;
        }

        #endregion
    }
}
