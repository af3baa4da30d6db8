/*
 * Bindable row model for the overall statistics of one test type: its name, the total number of
 * tests, and how many screenings ended as pass, refer or incomplete. Each property keeps its value
 * in the BindableBase property store, so setting it notifies bound views.
 */
using DevExpress.Mvvm;
using System;

namespace QuareVel.ANNA.Modules.Statistic.Models.UserStatistic {
    internal class OverallTestTypeStatisticViewItemModel : BindableBase {

        public string TestTypeName {
            get => GetProperty(() => TestTypeName);
            set => SetProperty(() => TestTypeName, value);
        }

        /// <summary>
        /// Counts are 64-bit, so large totals do not overflow.
        /// </summary>
        public Int64 TotalTests {
            get => GetProperty(() => TotalTests);
            set => SetProperty(() => TotalTests, value);
        }

        public Int64 TotalScreeningsPass {
            get => GetProperty(() => TotalScreeningsPass);
            set => SetProperty(() => TotalScreeningsPass, value);
        }

        public Int64 TotalScreeningsRefer {
            get => GetProperty(() => TotalScreeningsRefer);
            set => SetProperty(() => TotalScreeningsRefer, value);
        }

        public Int64 TotalScreeningsIncomplete {
            get => GetProperty(() => TotalScreeningsIncomplete);
            set => SetProperty(() => TotalScreeningsIncomplete, value);
        }

    }
}
