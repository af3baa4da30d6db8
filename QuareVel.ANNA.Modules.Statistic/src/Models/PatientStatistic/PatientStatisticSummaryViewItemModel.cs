/*
 * A bindable summary of patient statistic counts: a total and one count for each screening
 * outcome, plus ChartData, a collection of PatientStatisticChartViewItemModel entries. All setters
 * are public and go through BindableBase, so a caller fills the properties after construction and
 * each assignment notifies bindings. Nothing here ties the counts together, and TotalPatients is
 * not computed from the others.
 */
using DevExpress.Mvvm;
using System;
using System.Collections.ObjectModel;

namespace QuareVel.ANNA.Modules.Statistic.Models.PatientStatistic
{
    public class PatientStatisticSummaryViewItemModel : BindableBase
    {
        public Int64 TotalPatients
        {
            get => GetProperty(() => TotalPatients);
            set => SetProperty(() => TotalPatients, value);
        }
        public Int64 PatientScreeningPass
        {
            get => GetProperty(() => PatientScreeningPass);
            set => SetProperty(() => PatientScreeningPass, value);
        }

        public Int64 PatientScreeningOneEarPass
        {
            get => GetProperty(() => PatientScreeningOneEarPass);
            set => SetProperty(() => PatientScreeningOneEarPass, value);
        }

        public Int64 PatientScreeningRefer
        {
            get => GetProperty(() => PatientScreeningRefer);
            set => SetProperty(() => PatientScreeningRefer, value);
        }

        public Int64 PatientScreeningIncomplete
        {
            get => GetProperty(() => PatientScreeningIncomplete);
            set => SetProperty(() => PatientScreeningIncomplete, value);
        }
        public Int64 PatientScreeningUntested
        {
            get => GetProperty(() => PatientScreeningUntested);
            set => SetProperty(() => PatientScreeningUntested, value);
        }

        /// <summary>
        /// Bindings are told when the collection is replaced; adding items to the current
        /// Collection&lt;T&gt; raises no change event.
        /// </summary>
        public Collection<PatientStatisticChartViewItemModel> ChartData
        {
            get => GetProperty(() => ChartData);
            set => SetProperty(() => ChartData, value);
        }
    }
}
