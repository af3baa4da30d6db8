using System.Collections.ObjectModel;
using DevExpress.Mvvm;

namespace QuareVel.ANNA.Modules.DeviceSynchronization.Model
{
    /// <summary>
    /// Represent a model of overall synchronization progress with progress chart.
    /// </summary>
    public class OverallSynchronizationProgressItemModel : BindableBase
    {
        /// <summary>
        /// Gets or sets a progress data to display a chart. 
        /// </summary>
        public Collection<ProgressChartData> ProgressData
        {
            // Replacing the whole collection notifies the view; changes inside the collection do
            // not.
            get => GetProperty(() => ProgressData);
            set => SetProperty(() => ProgressData, value);
        }
    }
}
