/*
 * Bindable row model for the statistics of one user account: its id, display name, total test
 * count, pass, refer and incomplete shares, and a collection of per-test result rows. Values live
 * in the BindableBase property store, so each setter notifies bound views.
 */
using DevExpress.Mvvm;
using System;
using System.Collections.ObjectModel;

namespace QuareVel.ANNA.Modules.Statistic.Models.UserStatistic {
    internal class SingleUserStatisticViewItemModel : BindableBase {

        #region Properties

        public Guid UserAccountId {
            get => GetProperty(() => UserAccountId);
            set => SetProperty(() => UserAccountId, value);
        }

        public string UserName {
            get => GetProperty(() => UserName);
            set => SetProperty(() => UserName, value);
        }

        /// <summary>
        /// The percentages are nullable, so a share can stay empty instead of showing zero.
        /// </summary>
        public int? PercentageRefer {
            get => GetProperty(() => PercentageRefer);
            set => SetProperty(() => PercentageRefer, value);
        }

        public int? PercentageIncomplete {
            get => GetProperty(() => PercentageIncomplete);
            set => SetProperty(() => PercentageIncomplete, value);
        }

        public int? PercentagePass {
            get => GetProperty(() => PercentagePass);
            set => SetProperty(() => PercentagePass, value);
        }

        public Int64 TotalTests {
            get => GetProperty(() => TotalTests);
            set => SetProperty(() => TotalTests, value);
        }

        /// <summary>
        /// Only replacing the whole collection raises a change notification; adding or removing
        /// items in the existing Collection does not, because Collection&lt;T&gt; is not
        /// observable.
        /// </summary>
        public Collection<UserStatisticTestResultViewItemModel> OverallTestStatistic {
            get => GetProperty(() => OverallTestStatistic);
            set => SetProperty(() => OverallTestStatistic, value);
        }

        #endregion

    }
}
