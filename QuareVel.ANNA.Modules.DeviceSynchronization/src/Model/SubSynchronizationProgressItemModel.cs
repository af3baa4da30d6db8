using System;
using DevExpress.Mvvm;

namespace QuareVel.ANNA.Modules.DeviceSynchronization.Model
{
    /// <summary>
    /// Represent a model of detailed synchronization progress with progress bar.
    /// </summary>
    public class SubSynchronizationProgressItemModel : BindableBase
    {
        /// <summary>
        /// Gets or sets a completed progress of detailed synchronization progress.
        /// </summary>
        public Int32? ProgressCompleted
        {
            // Nullable so the bar can show no value before progress is known.
            get => GetProperty(() => ProgressCompleted);
            set => SetProperty(() => ProgressCompleted, value);
        }

        /// <summary>
        /// Gets or sets a completing progress of detailed synchronization progress.
        /// </summary>
        public Int32? ProgressIncomplete
        {
            // Paired with ProgressCompleted as the remaining share of the same bar, such as 30
            // completed and 70 incomplete.
            get => GetProperty(() => ProgressIncomplete);
            set => SetProperty(() => ProgressIncomplete, value);
        }

        /// <summary>
        /// Gets or sets a description of the synchronization progress
        /// </summary>
        public String ProgressDescription
        {
            get => GetProperty(() => ProgressDescription);
            set => SetProperty(() => ProgressDescription, value);
        }

        /// <summary>
        /// Gets or sets a connection string of the synced device
        /// </summary>
        public String ConnectionString
        {
            // Identifies which connected device this progress row belongs to.
            get => GetProperty(() => ConnectionString);
            set => SetProperty(() => ConnectionString, value);
        }
    }
}
