/*
 * Each instance is one result entry for the user statistic: a test result name with its number of
 * tests and a color string, set once in the constructor through private bindable setters.
 */
using DevExpress.Mvvm;
using QuareVel.Dto;
using System;
using System.Windows;

namespace QuareVel.ANNA.Modules.Statistic.Models.UserStatistic
{
    public class UserStatisticTestResultViewItemModel : BindableBase
    {
        public String TestResultName
        {
            get => GetProperty(() => TestResultName);
            private set => SetProperty(() => TestResultName, value);
        }

        public Int64 NumberOfTests
        {
            get => GetProperty(() => NumberOfTests);
            private set => SetProperty(() => NumberOfTests, value);
        }

        public String TestResultColor
        {
            get => GetProperty(() => TestResultColor);
            private set => SetProperty(() => TestResultColor, value);
        }

        /// <summary>
        /// The values are stored as given, with no null or range check.
        /// </summary>
        public UserStatisticTestResultViewItemModel(String testResultName, Int64 numberOfTests, String testResultColor) : base()
        {
            TestResultName = testResultName;
            NumberOfTests = numberOfTests;
            TestResultColor = testResultColor;
        }
    }
}
