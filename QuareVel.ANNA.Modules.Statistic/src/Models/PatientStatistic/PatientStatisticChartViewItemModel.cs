/*
 * Each instance is one chart entry for the patient statistic: a screening result name, its number
 * of patients and a color string. The private setters mean the values are set only in the
 * constructor. They are stored through BindableBase's GetProperty and SetProperty, so bindings are
 * notified when each value is first set.
 */
using DevExpress.Mvvm;
using QuareVel.Dto;
using System;

namespace QuareVel.ANNA.Modules.Statistic.Models.PatientStatistic
{
    public class PatientStatisticChartViewItemModel : BindableBase
    {
        public String PatientScreeningResultName
        {
            get => GetProperty(() => PatientScreeningResultName);
            private set => SetProperty(() => PatientScreeningResultName, value);
        }

        public Int64 NumberOfPatients
        {
            get => GetProperty(() => NumberOfPatients);
            private set => SetProperty(() => NumberOfPatients, value);
        }

        public String ScreeningResultColor
        {
            get => GetProperty(() => ScreeningResultColor);
            private set => SetProperty(() => ScreeningResultColor, value);
        }

        /// <summary>
        /// All three values are taken as given, with no null or range check, so an empty name or a
        /// negative count passes through to the chart unchanged.
        /// </summary>
        public PatientStatisticChartViewItemModel(String patientScreeningResultName, Int64 numberOfPatients, String screeningResultColor) : base()
        {
            this.PatientScreeningResultName = patientScreeningResultName;
            this.NumberOfPatients = numberOfPatients;
            this.ScreeningResultColor = screeningResultColor;
        }
    }
}
