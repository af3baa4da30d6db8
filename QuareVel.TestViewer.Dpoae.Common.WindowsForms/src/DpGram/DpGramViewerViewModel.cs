/*
 * Stores a single test record for a viewer, accepting it through Initialize and raising a
 * property-change notification whenever a different record is assigned.
 */
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.UserInterface.Contracts.Gui.Model;
using QuareVel.UserInterface.Model.Gui;

namespace QuareVel.TestViewer.Dpoae.Common.WindowsForms.DpGram
{
    public class DpGramViewerViewModel : ObservableEntity, IViewModel
    {
        private ITestInformation _testInformation;

        public ITestInformation TestInformation
        {
            get => _testInformation;
            set
            {
                // Reassigning an equal or same record returns early, so no change notification is
                // raised.
                if (Equals(value, _testInformation))
                {
                    return;
                }

                _testInformation = value;
                OnPropertyChanged();
            }
        }

        public void Initialize(object parameter)
        {
            // A null or non-ITestInformation parameter is ignored, leaving the current record
            // unchanged.
            if (parameter is ITestInformation testInformation)
            {
                TestInformation = testInformation;
            }
        }
    }
}
