/*
 * Holds the editable period settings for user statistics: a period type plus a start and an end
 * date, each wrapped in a StateDataType that carries a pending value, a committed value and a
 * validation message. Changing the period recomputes and commits both dates from the date-time
 * service, while the Custom period keeps the dates already set. The wrappers are watched through
 * the property setters, which move the PropertyChanged subscription to OnPropertyChanged whenever
 * a wrapper is replaced. Validation runs through the IDataErrorInfo indexer, which writes messages
 * onto the wrappers instead of returning them, and Error joins those messages.
 */
using DevExpress.Mvvm;
using QuareVel.ANNA.Modules.Statistic.Resources;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.ANNA.UserInterface.ViewModels.Contracts;
using System;
using System.ComponentModel;
using System.Text;
using QuareVel.Statistics;
using QuareVel.Calendar.Contracts.Services;

namespace QuareVel.ANNA.Modules.Statistic.Models.UserStatistic {
    internal class UserStatisticConfigurationInformationViewItemModel : BindableBase, IListViewItemModel, IDataErrorInfo {

        #region Fields

        /// <summary>
        /// Supplies the current time, the end of today and the month arithmetic used for preset
        /// periods and for the future-date check.
        /// </summary>
        private readonly IProvideDateTimeInformation _dateTimeInformationService;
        /// <summary>
        /// True while the indexer validates; OnPropertyChanged ignores every notification during
        /// that time, so writing validation messages onto the wrappers cannot trigger date
        /// recalculation.
        /// </summary>
        private bool _isValidating;

        #endregion

        #region Constructors

        public UserStatisticConfigurationInformationViewItemModel(
            IProvideDateTimeInformation dateTimeInformationService,
            StatisticPeriodType statisticPeriodType,
            DateTime? startDate,
            DateTime? endDate) {
            if(dateTimeInformationService == null) {
                throw new ArgumentNullException(nameof(dateTimeInformationService));
            }

            _dateTimeInformationService = dateTimeInformationService;

            // The date wrappers are created before the period wrapper because OnPropertyChanged,
            // once subscribed through the StatisticPeriod setter, dereferences StartDate and
            // EndDate.
            StartDate = new StateDataType<DateTime?>(null);
            EndDate = new StateDataType<DateTime?>(null);
            StatisticPeriod = new StateDataType<StatisticPeriodType?>(null) { Value = statisticPeriodType };
            // Committing right after each assignment makes the constructor arguments the committed
            // state rather than pending changes.
            StatisticPeriod.Commit();
            // The startDate and endDate arguments are only used for the Custom period.
            if(statisticPeriodType == StatisticPeriodType.Custom) {
                StartDate.Value = startDate;
                StartDate.Commit();
                EndDate.Value = endDate;
                EndDate.Commit();
            }
        }

        #endregion

        #region Properties

        public StateDataType<StatisticPeriodType?> StatisticPeriod {
            get => GetProperty(() => StatisticPeriod);
            set {
                // The handler moves from the old wrapper to the new one, so a replaced wrapper no
                // longer drives this model; StartDate and EndDate follow the same pattern.
                if(StatisticPeriod != null) {
                    StatisticPeriod.PropertyChanged -= OnPropertyChanged;
                }
                SetProperty(() => StatisticPeriod, value);
                if(StatisticPeriod != null) {
                    StatisticPeriod.PropertyChanged += OnPropertyChanged;
                }
                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        public StateDataType<DateTime?> StartDate {
            get => GetProperty(() => StartDate);
            set {
                if(StartDate != null) {
                    StartDate.PropertyChanged -= OnPropertyChanged;
                }
                SetProperty(() => StartDate, value);
                if(StartDate != null) {
                    StartDate.PropertyChanged += OnPropertyChanged;
                }
                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        public StateDataType<DateTime?> EndDate {
            get => GetProperty(() => EndDate);
            set {
                if(EndDate != null) {
                    EndDate.PropertyChanged -= OnPropertyChanged;
                }
                SetProperty(() => EndDate, value);
                if(EndDate != null) {
                    EndDate.PropertyChanged += OnPropertyChanged;
                }
                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        public string? TotalDays {
            get => GetProperty(() => TotalDays);
            set => SetProperty(() => TotalDays, value);
        }

        public DateTime? Created {
            get => GetProperty(() => Created);
            set => SetProperty(() => Created, value);
        }

        /// <summary>
        /// False when no period wrapper is set.
        /// </summary>
        public bool IsCustomStatisticPeriodActive => StatisticPeriod == null ? false : StatisticPeriod.Value == StatisticPeriodType.Custom;

        #endregion

        #region IListViewItemModel Implementation

        /// <summary>
        /// True if any of the three wrappers holds an uncommitted value.
        /// </summary>
        public bool IsChanged {
            get {
                return StatisticPeriod?.IsChanged == true ||
                    StartDate?.IsChanged == true ||
                    EndDate?.IsChanged == true;
            }
        }

        public bool IsNew {
            get;
            set;
        }

        /// <summary>
        /// Commits all three wrappers and clears IsNew; Revert discards pending values but leaves
        /// IsNew untouched.
        /// </summary>
        public void Commit() {
            StatisticPeriod!.Commit();
            StartDate!.Commit();
            EndDate!.Commit();
            IsNew = false;
        }

        public void Revert() {
            StatisticPeriod!.Revert();
            StartDate!.Revert();
            EndDate!.Revert();
        }

        #endregion

        #region IDataErrorInfo Implementation

        /// <summary>
        /// Joins the non-empty messages of the three wrappers, one per line, and returns an empty
        /// string when none is set.
        /// </summary>
        public string Error {
            get {
                var error = new StringBuilder();
                if(StatisticPeriod?.ValidationError?.Length > 0) {
                    error.AppendLine(StatisticPeriod?.ValidationError);
                }
                if(StartDate?.ValidationError?.Length > 0) {
                    error.AppendLine(StartDate?.ValidationError);
                }
                if(EndDate?.ValidationError?.Length > 0) {
                    error.AppendLine(EndDate?.ValidationError);
                }
                return error.ToString();
            }
        }

        /// <summary>
        /// Always returns null: messages are stored on each wrapper's ValidationError and read back
        /// through Error. Checking either date clears both date messages first, so correcting one
        /// date also removes a stale order message from the other.
        /// </summary>
        public string this[string columnName] {
            get {
                try {
                    _isValidating = true;

                    if(columnName == nameof(StatisticPeriod)) {
                        StatisticPeriod.ValidationError = null;
                        if(StatisticPeriod.Value == null) {
                            StatisticPeriod.ValidationError = StringResources.StatisicPeriod_Error_NoStatisticPeriodSelected;
                        }
                    }

                    if(columnName == nameof(StartDate)) {
                        StartDate.ValidationError = null;
                        EndDate.ValidationError = null;
                        // Date checks only apply to the Custom period.
                        if(StatisticPeriod == StatisticPeriodType.Custom) {
                            if(StartDate != null && StartDate.Value != null) {
                                var startDate = StartDate.Value!.Value;
                                // A date on or after the day of BeginningOfNextDay(Now) is
                                // rejected; if that is 11 March, a start of 11 March fails and 10
                                // March passes. The early return skips the order check, and the
                                // finally block still resets _isValidating.
                                if(startDate.Date >= _dateTimeInformationService.BeginningOfNextDay(_dateTimeInformationService.Now).Date) {
                                    StartDate.ValidationError = StringResources.StatisticPeriod_Error_DataInFuture;
                                    return null;
                                }
                            }

                            if(StartDate?.Value != null && EndDate?.Value != null) {
                                // Only calendar dates are compared, so a start and an end on the
                                // same day with different times are valid; a start of 12 March
                                // with an end of 11 March sets the message on StartDate.
                                var startDate = StartDate.Value == null ? default(DateTime?) : StartDate.Value.Value.Date;
                                var endDate = EndDate.Value == null ? default(DateTime?) : EndDate.Value.Value.Date;
                                if(startDate > endDate) {
                                    StartDate.ValidationError = StringResources.StatisticPeriod_Error_StatisticStartDateIsAfterStatisticEndDate;
                                }
                            }
                        }
                    }

                    if(columnName == nameof(EndDate)) {
                        StartDate.ValidationError = null;
                        EndDate.ValidationError = null;
                        if(StatisticPeriod == StatisticPeriodType.Custom) {
                            if(EndDate != null && EndDate.Value != null) {
                                var endDate = EndDate.Value!.Value;
                                if(endDate.Date >= _dateTimeInformationService.BeginningOfNextDay(_dateTimeInformationService.Now).Date) {
                                    EndDate.ValidationError = StringResources.StatisticPeriod_Error_DataInFuture;
                                    return null;
                                }
                            }

                            if(StartDate != null && StartDate.Value != null && EndDate != null && EndDate.Value != null) {
                                var startDate = StartDate.Value == null ? default(DateTime?) : StartDate.Value.Value.Date;
                                var endDate = EndDate.Value == null ? default(DateTime?) : EndDate.Value.Value.Date;
                                // The mirrored order check puts the message on EndDate when
                                // EndDate is the column being validated.
                                if(startDate > endDate) {
                                    EndDate.ValidationError = StringResources.StatisticPeriod_Error_StatisticEndDateIsBeforeStatisticStartDate;
                                }
                            }
                        }
                    }
                } finally {
                    _isValidating = false;
                }
                return null;
            }
        }

        #endregion

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e) {
            if(_isValidating) {
                return;
            }
            if(sender == StatisticPeriod) {
                DateTime? startDate = null;
                DateTime? endDate = null;

                // Preset periods end with today and count today as one of their days.
                var baseDateForPeriod = _dateTimeInformationService.EndOfToday;

                switch(StatisticPeriod!.Value) {
                    case StatisticPeriodType.Last7Days:
                        // Example: with EndOfToday on 10 March, subtracting 6 days and truncating
                        // gives 4 March 00:00, so 4 to 10 March spans seven days; Last30Days
                        // subtracts 29 for the same reason.
                        startDate = GetBeginOfDay(baseDateForPeriod.Subtract(new TimeSpan(6, 0, 0, 0)));
                        endDate = GetEndOfDay(baseDateForPeriod);
                        break;
                    case StatisticPeriodType.Last30Days:
                        startDate = GetBeginOfDay(baseDateForPeriod.Subtract(new TimeSpan(29, 0, 0, 0)));
                        endDate = GetEndOfDay(baseDateForPeriod);
                        break;
                    case StatisticPeriodType.ThisYear:
                        var now = _dateTimeInformationService.EndOfToday;
                        // Goes back by the month number minus one to reach January, so October
                        // goes back 9 months, and GetFirstOfMonth then gives 1 January as the
                        // start.
                        baseDateForPeriod = _dateTimeInformationService.AddMonths(now, (now.Month - 1) * -1).Date;
                        startDate = _dateTimeInformationService.GetFirstOfMonth(baseDateForPeriod);
                        endDate = now;
                        break;
                    case StatisticPeriodType.Custom:
                        // Custom keeps the dates the wrappers currently hold.
                        startDate = StartDate;
                        endDate = EndDate;
                        break;
                    // Any other period, including no selection, clears both dates.
                    default:
                        break;
                }

                // Apply the calculated values to the date fields...
                StartDate!.Value = startDate;
                // Committing the computed dates keeps them from counting as pending edits of their
                // own.
                StartDate.Commit();
                EndDate!.Value = endDate;
                EndDate.Commit();

                // These are re-announced so bound views pick up the recomputed dates and the
                // custom flag.
                RaisePropertyChanged(nameof(StatisticPeriod));
                RaisePropertyChanged(nameof(IsCustomStatisticPeriodActive));
                RaisePropertyChanged(nameof(StartDate));
                RaisePropertyChanged(nameof(EndDate));
            }
            if(sender == StartDate) {
                RaisePropertyChanged(nameof(StartDate));
            }
            if(sender == EndDate) {
                RaisePropertyChanged(nameof(EndDate));
            }
            // IsChanged is re-raised for every notification from a subscribed wrapper outside
            // validation.
            RaisePropertyChanged(nameof(IsChanged));
        }

        private DateTime GetBeginOfDay(DateTime date) {
            return date.Date;
        }

        private DateTime GetEndOfDay(DateTime date) {
            // Yields the last millisecond of the day, 23:59:59.999.
            return date.Date.Add(new TimeSpan(0, 23, 59, 59, 999));
        }

    }
}
