/*
 * Holds the editable settings of a patient statistic (a period choice, start and end dates and the
 * StatisticDoBRule) in StateDataType wrappers that track changes and carry validation text for WPF
 * binding. Each wrapper setter moves the PropertyChanged subscription to the new wrapper, so every
 * value change flows into OnPropertyChanged. There, a new period choice recomputes and commits the
 * start and end dates through the date service, and each change re-raises the matching
 * notifications, including IsChanged. The string indexer writes error text into the wrappers'
 * ValidationError, which Error joins, and the _isValidating flag stops those writes from
 * re-entering OnPropertyChanged.
 */
using DevExpress.Mvvm;
using QuareVel.ANNA.Modules.Statistic.Resources;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.ANNA.UserInterface.ViewModels.Contracts;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.Statistics;
using System;
using System.ComponentModel;
using System.Text;

namespace QuareVel.ANNA.Modules.Statistic.Models.PatientStatistic
{
    public class PatientStatisticConfigurationViewItemModel : BindableBase, IListViewItemModel, IDataErrorInfo
    {
        #region Properties

        public StateDataType<StatisticPeriodType?> StatisticPeriod
        {
            get => GetProperty(() => StatisticPeriod);
            // The old wrapper is unsubscribed before the new one is stored, so a replaced wrapper
            // no longer drives this item and the handler is never attached twice; the three date
            // and rule setters below follow the same steps. IsChanged is raised because it reads
            // the wrapper that was just swapped.
            set
            {
                if (this.StatisticPeriod != null)
                {
                    this.StatisticPeriod.PropertyChanged -= OnPropertyChanged;
                }

                this.SetProperty(() => StatisticPeriod, value);

                if (StatisticPeriod != null)
                {
                    this.StatisticPeriod.PropertyChanged += OnPropertyChanged;
                }

                this.RaisePropertyChanged(nameof(IsChanged));
            }
        }

        public StateDataType<DateTime?> StartDate
        {
            get => GetProperty(() => StartDate);
            set
            {
                if (this.StartDate != null)
                {
                    this.StartDate.PropertyChanged -= OnPropertyChanged;
                }

                this.SetProperty(() => StartDate, value);

                if (this.StartDate != null)
                {
                    this.StartDate.PropertyChanged += OnPropertyChanged;
                }

                this.RaisePropertyChanged(nameof(IsChanged));
            }
        }

        public StateDataType<DateTime?> EndDate
        {
            get => GetProperty(() => EndDate);
            set
            {
                if (this.EndDate != null)
                {
                    this.EndDate.PropertyChanged -= OnPropertyChanged;
                }

                this.SetProperty(() => EndDate, value);

                if (this.EndDate != null)
                {
                    this.EndDate.PropertyChanged += OnPropertyChanged;
                }

                this.RaisePropertyChanged(nameof(IsChanged));
            }
        }

        public StateDataType<MissingDoBRuleType> StatisticDoBRule
        {
            get => GetProperty(() => StatisticDoBRule);
            set
            {
                if (this.StatisticDoBRule != null)
                {
                    this.StatisticDoBRule.PropertyChanged -= OnPropertyChanged;
                }

                this.SetProperty(() => StatisticDoBRule, value);

                if (this.StatisticDoBRule != null)
                {
                    this.StatisticDoBRule.PropertyChanged += OnPropertyChanged;
                }

                this.RaisePropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary>
        /// TotalDays and Created are plain bindable values, not wrappers, so they take no part in
        /// IsChanged, Commit or Revert.
        /// </summary>
        public String? TotalDays
        {
            get => this.GetProperty(() => TotalDays);
            set => this.SetProperty(() => this.TotalDays, value);
        }

        public DateTime? Created
        {
            get => this.GetProperty(() => Created);
            set => this.SetProperty(() => this.Created, value);
        }

        /// <summary>
        /// Derived from StatisticPeriod and has no change event of its own; OnPropertyChanged
        /// raises it by name when the period changes.
        /// </summary>
        public Boolean IsCustomStatisticPeriodActive => this.StatisticPeriod?.Value == StatisticPeriodType.Custom;

        #endregion Properties

        #region Fields

        private readonly IProvideDateTimeInformation _dateTimeInformationService;
        /// <summary>
        /// Set only while the indexer runs; any PropertyChanged the wrappers raise in that time is
        /// dropped by OnPropertyChanged instead of recomputing dates and notifying.
        /// </summary>
        private Boolean _isValidating;

        #endregion Fields

        #region Ctor

        public PatientStatisticConfigurationViewItemModel(IProvideDateTimeInformation dateTimeInformationService, StatisticPeriodType statisticPeriodType, DateTime? startDate, DateTime? endDate, MissingDoBRuleType statisticDoBRule)
        {
            this._dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));

            //Reference data
            this.StartDate = new StateDataType<DateTime?>(null);
            this.EndDate = new StateDataType<DateTime?>(null);

            //State date
            this.StatisticPeriod = new StateDataType<StatisticPeriodType?>(null) { Value = statisticPeriodType };
            // Both date wrappers already exist here, which matters because OnPropertyChanged reads
            // and writes StartDate and EndDate whenever StatisticPeriod raises PropertyChanged.
            this.StatisticPeriod.Commit();

            // The given dates are used only for Custom; for any other period they are ignored
            // here.
            if (statisticPeriodType == StatisticPeriodType.Custom)
            {
                this.StartDate.Value = startDate;
                this.StartDate.Commit();

                this.EndDate.Value = endDate;
                this.EndDate.Commit();
            }

            // The rule type is not nullable, so its wrapper starts with the given value instead of
            // null.
            this.StatisticDoBRule = new StateDataType<MissingDoBRuleType>(statisticDoBRule);
            this.StatisticDoBRule.Commit();
        }
        #endregion Ctor

        #region IListViewItemModel

        /// <summary>
        /// True if any of the four wrappers reports a change; a null wrapper counts as unchanged.
        /// </summary>
        public Boolean IsChanged => this.StatisticPeriod?.IsChanged == true || this.StartDate?.IsChanged == true || this.EndDate?.IsChanged == true || this.StatisticDoBRule?.IsChanged == true;

        public Boolean IsNew { get; set; }

        /// <summary>
        /// All four wrappers must be non-null here, as they are once the constructor has run.
        /// </summary>
        public void Commit()
        {
            this.StatisticPeriod.Commit();
            this.StartDate.Commit();
            this.EndDate.Commit();
            this.StatisticDoBRule.Commit();
            this.IsNew = false;
        }

        /// <summary>
        /// Reverts the four wrappers but leaves IsNew as it is.
        /// </summary>
        public void Revert()
        {
            this.StatisticPeriod.Revert();
            this.StartDate.Revert();
            this.EndDate.Revert();
            this.StatisticDoBRule.Revert();
        }

        #endregion IListViewItemModel

        #region IDataErrorInfo

        /// <summary>
        /// Joins the non-empty ValidationError texts of StatisticPeriod, StartDate and EndDate, one
        /// per line and in that order. StatisticDoBRule is not checked, and with no errors the
        /// result is an empty string.
        /// </summary>
        public string Error
        {
            get
            {
                StringBuilder stringBuilder = new StringBuilder();

                if (this.StatisticPeriod?.ValidationError?.Length > 0)
                {
                    stringBuilder.AppendLine(this.StatisticPeriod?.ValidationError);
                }

                if (this.StartDate?.ValidationError?.Length > 0)
                {
                    stringBuilder.AppendLine(this.StartDate?.ValidationError);
                }

                if (this.EndDate?.ValidationError?.Length > 0)
                {
                    stringBuilder.AppendLine(this.EndDate?.ValidationError);
                }

                return stringBuilder.ToString();
            }
        }


        /// <summary>
        /// Always returns null: each check stores its message in the wrapper's ValidationError and
        /// Error reads it back. StatisticPeriod, StartDate and EndDate are dereferenced directly,
        /// so they must be non-null, and an unknown column name changes nothing.
        /// </summary>
        public String this[string columnName]
        {
            get
            {
                try
                {
                    // Set before any ValidationError write and cleared in finally, so
                    // OnPropertyChanged stays muted even if a check throws.
                    _isValidating = true;

                    if (columnName == nameof(StatisticPeriod))
                    {
                        this.StatisticPeriod.ValidationError = null;

                        if (!this.StatisticPeriod.Value.HasValue)
                        {
                            this.StatisticPeriod.ValidationError = StringResources.StatisicPeriod_Error_NoStatisticPeriodSelected;
                        }
                    }

                    if (columnName == nameof(StartDate))
                    {
                        // Both date errors are cleared because the order check involves both
                        // dates; afterwards only the error of the column being validated is set.
                        this.StartDate.ValidationError = null;
                        this.EndDate.ValidationError = null;

                        if (this.StatisticPeriod?.Value == StatisticPeriodType.Custom)
                        {
                            // A start date is rejected when its date part is on or after the day
                            // of BeginningOfNextDay(Now); the order check runs only when this one
                            // passes.
                            if (this.StartDate?.Value.HasValue == true && this.StartDate.Value.Value.Date >= this._dateTimeInformationService.BeginningOfNextDay(this._dateTimeInformationService.Now).Date)
                            {
                                this.StartDate.ValidationError = StringResources.StatisticPeriod_Error_DataInFuture;
                            }
                            else
                            {
                                // Only date parts are compared, so the same day with different
                                // times passes, and both dates must be set for the check to run.
                                if (this.StartDate?.Value.HasValue == true && this.EndDate?.Value.HasValue == true && this.StartDate?.Value?.Date > this.EndDate?.Value?.Date)
                                {
                                    this.StartDate.ValidationError = StringResources.StatisticPeriod_Error_StatisticStartDateIsAfterStatisticEndDate;
                                }
                            }
                        }
                    }

                    // Mirrors the StartDate branch, but the future and order errors are reported
                    // on EndDate, with an end-date message for the order error.
                    if (columnName == nameof(EndDate))
                    {
                        this.StartDate.ValidationError = null;
                        this.EndDate.ValidationError = null;

                        if (this.StatisticPeriod?.Value == StatisticPeriodType.Custom)
                        {
                            if (this.EndDate?.Value.HasValue == true && this.EndDate.Value.Value.Date >= this._dateTimeInformationService.BeginningOfNextDay(this._dateTimeInformationService.Now).Date)
                            {
                                this.EndDate.ValidationError = StringResources.StatisticPeriod_Error_DataInFuture;
                            }
                            else
                            {
                                if (this.StartDate?.Value.HasValue == true && this.EndDate?.Value.HasValue == true && this.StartDate?.Value?.Date > this.EndDate?.Value?.Date)
                                {
                                    this.EndDate.ValidationError = StringResources.StatisticPeriod_Error_StatisticEndDateIsBeforeStatisticStartDate;
                                }
                            }
                        }
                    }


                }
                finally
                {
                    _isValidating = false;
                }

                return null;
            }
        }

        #endregion IDataErrorInfo

        #region StateDataType

        /// <summary>
        /// Shared handler for the PropertyChanged of all four wrappers; it ignores e, so any
        /// property change on a wrapper is treated the same.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (this._isValidating == true)
            {
                return;
            }

            if (sender == this.StatisticPeriod)
            {
                // For example, if today is 10 March, Last7Days gives 4 March at 00:00 to 10
                // March at 23:59:59.999.
                var today = this._dateTimeInformationService.EndOfToday;

                DateTime? newStartDate = null;
                DateTime? newEndDate = null;

                switch (this.StatisticPeriod.Value)
                {
                    case StatisticPeriodType.Last7Days:
                        newStartDate = this.GetBeginOfDay(today.Subtract(new TimeSpan(6, 0, 0, 0)));
                        newEndDate = this.GetEndOfDay(today);
                        break;
                    case StatisticPeriodType.Last30Days:
                        // Last30Days goes back 29 days, so the range covers 30 calendar days.
                        newStartDate = this.GetBeginOfDay(today.Subtract(new TimeSpan(29, 0, 0, 0)));
                        newEndDate = this.GetEndOfDay(today);
                        break;
                    // Moves EndOfToday back by Month - 1 months through AddMonths (by -2 in March)
                    // and takes the first of that month as the start. The end is EndOfToday
                    // itself, not GetEndOfDay.
                    case StatisticPeriodType.ThisYear:
                        var monthStart = this._dateTimeInformationService.EndOfToday;
                        today = this._dateTimeInformationService.AddMonths(monthStart, (monthStart.Month - 1) * -1).Date;
                        newStartDate = this._dateTimeInformationService.GetFirstOfMonth(today);
                        newEndDate = monthStart;
                        break;
                    // Writes the current dates back so they are committed below like the computed
                    // ones.
                    case StatisticPeriodType.Custom:
                        newStartDate = this.StartDate.Value;
                        newEndDate = this.EndDate.Value;
                        break;
                }
                // Committing right after assigning puts the derived dates into the baseline, so a
                // period change alone does not mark StartDate or EndDate as changed. A period
                // value with no case, such as null, sets both dates to null.
                this.StartDate.Value = newStartDate;
                this.StartDate.Commit();
                this.EndDate.Value = newEndDate;
                this.EndDate.Commit();

                // Both dates and IsCustomStatisticPeriodActive depend on the period, so bindings
                // must read them again after it changes.
                this.RaisePropertyChanged(nameof(StatisticPeriod));
                this.RaisePropertyChanged(nameof(IsCustomStatisticPeriodActive));

                this.RaisePropertyChanged(nameof(StartDate));
                this.RaisePropertyChanged(nameof(EndDate));
            }

            if (sender == this.StartDate)
            {
                this.RaisePropertyChanged(nameof(StartDate));
            }

            if (sender == this.EndDate)
            {
                this.RaisePropertyChanged(nameof(EndDate));
            }

            if (sender == this.StatisticDoBRule)
            {
                this.RaisePropertyChanged(nameof(StatisticDoBRule));
            }

            // Raised for every change that gets past the validation guard, since any wrapper may
            // have altered IsChanged.
            this.RaisePropertyChanged(nameof(IsChanged));
        }

        private DateTime GetBeginOfDay(DateTime date)
        {
            return date.Date;
        }

        private DateTime GetEndOfDay(DateTime date)
        {
            // For example, 10 March at 14:00 becomes 10 March at 23:59:59.999, while GetBeginOfDay
            // gives 10 March at 00:00.
            return date.Date.Add(new TimeSpan(0, 23, 59, 59, 999));
        }
        #endregion StateDataType
    }
}
