/*
 * Keeps the test handed to a viewer at start-up and reports when it changes. Initialize takes an
 * untyped parameter and stores it in TestEntity only when it is an ITestInformation. The setter
 * raises a change notification only when the new value differs from the old one.
 */
#region Using Directives

using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.Infrastructure.Mvvm.Model;
using QuareVel.TestViewer.Contracts.Services.TestViewers;
using QuareVel.TestViewer.Contracts.Viewers;

#endregion

namespace QuareVel.TestViewer.Common.WindowsForms.Common
{
    public class SimpleTestViewerViewModel : ObservableEntity,
                                             ITestViewerViewModel
    {
        #region Fields.

        private ITestInformation _testEntity;

        #endregion

        #region Properties.

        public ITestViewerContext TestViewerContext { get; set; }

        public AudiologyTestInformation AudiologyTestInformation { get; set; }
                
        public ITestInformation TestEntity
        {
            get => _testEntity;
            protected set
            {
                // Equals(object, object) counts two nulls as equal, so setting null over null, or
                // an equal test, raises no notification.
                if(Equals(value, _testEntity))
                {
                    return;
                }

                _testEntity = value;
                OnPropertyChanged(nameof(TestEntity));
            }
        }

        #endregion
        
        #region Methods.
                
        public virtual void Initialize(object parameter) {
            // Any other parameter, null included, leaves the current TestEntity as it is.
            if(parameter is ITestInformation testEntity)
            {
                TestEntity = testEntity;
            }
        }

        #endregion
    }
}
