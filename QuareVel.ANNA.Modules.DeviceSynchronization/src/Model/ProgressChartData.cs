/*
 * One chart entry with its element kind, value and color string; only Progress raises change
 * notifications, the other two properties are plain auto-properties.
 */
using System;
using DevExpress.Mvvm;

namespace QuareVel.ANNA.Modules.DeviceSynchronization.Model
{
    public class ProgressChartData : BindableBase
    {
        public OverallSynchronizationProgressElement ProgressElement { get; set; }

        public Int32 Progress
        {
            get => GetProperty(() => Progress);
            set => SetProperty(() => Progress, value);
        }

        public String ProgressColor { get; set; }
    }
}
