/*
 * Holds editable patient-management settings for a list view, each wrapped in a StateDataType that
 * keeps a current and an original value. Every wrapper's PropertyChanged reaches
 * OnPropertyChanged, which re-raises the setting's name and the change flags. For the ID rule, the
 * custom format and the barcode format, it also rebuilds the record-number templates and
 * re-derives the barcode digit count. The IDataErrorInfo indexer validates one column per call by
 * writing messages onto the wrappers, and Error joins them. The constructor builds the fixed
 * templates first; Commit and Revert then move all wrappers and the patient-field list to a new
 * baseline or back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Text.RegularExpressions;
using DevExpress.Mvvm;
using Fare;
using QuareVel.AudiologyTestManagement.Model.Aeps;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.InstrumentManagement.Model;
using QuareVel.IoC.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.MedicalRecordNumbers;
using QuareVel.PatientManagement.Model;
using QuareVel.PatientManagement.Model.FieldConfigurations;
using QuareVel.ANNA.Modules.PatientManagement.Resources;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.ANNA.UserInterface.ViewModels.Contracts;
using QuareVel.Statistics;
using Enums = QuareVel.AudiologyTestManagement.Model.Enums;
using Model = QuareVel.PatientManagement.Model;

namespace QuareVel.ANNA.Modules.PatientManagement.Models.Config;

public class PatientSettingsViewItemModel : BindableBase, IListViewItemModel, IDataErrorInfo
{
    /// <summary>
    /// Maps a record type to its template, a string with one 'X' per encoded position and
    /// separators removed. The constructor fills the fixed types once, and
    /// UpdateMedicalRecordNumberTemplates rewrites the two customizable types whenever the rule,
    /// the format text or the barcode format changes. Only the template's length matters
    /// downstream: the Interleaved 2 of 5 checks and the digit auto-fill compare it with the digit
    /// bounds and the chosen count. A missing key means no template is known for that type.
    /// </summary>
    private readonly Dictionary<MedicalRecordTypes, string> _medicalRecordNumberTemplates;
    /// <summary>
    /// Supplies Now and BeginningOfNextDay for the future-date checks on both screening dates in
    /// the indexer. The constructor rejects null, so the indexer uses it without a check.
    /// </summary>
    private readonly IProvideDateTimeInformation _dateTimeInformationService;
    /// <summary>
    /// The inclusive lower bound, with the next field as the upper bound, for an auto-filled
    /// barcode digit count and for the length at which a count mismatch is reported. The same pair
    /// bounds the number of '0' positions in a SolronorBavaria mask.
    /// </summary>
    private readonly int _minBarCodeNumberOfDigits;
    private readonly int _maxBarCodeNumberOfDigits;
    /// <summary>
    /// Display names per record type, read only to put the type's name into the Interleaved 2 of 5
    /// messages. A type without an entry gets the unnamed "format not specified" message, or only
    /// the first line of the odd-length message.
    /// </summary>
    private readonly Dictionary<MedicalRecordTypes, string> _medicalRecordTypeNameDict;
    /// <summary>
    /// True only between the start and the end of the indexer getter. OnPropertyChanged returns at
    /// once while it is set, so values written by validation raise no change handling.
    /// </summary>
    private bool _isValidating;
    /// <summary>
    /// The last committed region code, with the next two fields holding the custom format and the
    /// digit count. OnPropertyChanged passes them as the original when it replaces a wrapper with a
    /// null-valued one because the chosen rule or barcode format no longer uses it. Commit updates
    /// them, and Revert leaves them as they are.
    /// </summary>
    private string? _regionCode;
    private string? _mrnFormat;
    private int? _numberOfDigits;

    /// <summary>
    /// Every wrapped setting follows the same pattern: unhook the old wrapper, store the new one,
    /// and hook it, so that only the current instance drives change notifications.
    /// </summary>
    public StateDataType<OverallScreeningTestResultAggregation>? SingleOverallScreeningResultEvaluationMethod
    {
        get => GetProperty(() => SingleOverallScreeningResultEvaluationMethod);
        set
        {
            if (SingleOverallScreeningResultEvaluationMethod != null)
            {
                SingleOverallScreeningResultEvaluationMethod.PropertyChanged -= OnPropertyChanged;
            }
            // SetProperty from BindableBase stores the wrapper and raises PropertyChanged for this
            // property only when the new value differs from the stored one. Its bool result is not
            // needed, because the flags below are raised in either case.
            _ = SetProperty(() => SingleOverallScreeningResultEvaluationMethod, value);
            if (SingleOverallScreeningResultEvaluationMethod != null)
            {
                SingleOverallScreeningResultEvaluationMethod.PropertyChanged += OnPropertyChanged;
            }
            // The flags are raised even when the same wrapper was assigned again, so bindings on
            // IsChanged re-read it after any assignment.
            RaisePropertyChanged(nameof(IsChanged));
            // Only the evaluation method and the Best and Last option setters raise this flag
            // themselves. For the other wrappers it is raised by OnPropertyChanged, which raises
            // it for every sender.
            RaisePropertyChanged(nameof(IsScreeningTestResultAggregationChanged));
        }
    }

    /// <summary>
    /// Counts toward IsScreeningTestResultAggregationChanged only while the evaluation method's
    /// value is BestTestResultWins, but it always counts toward IsChanged.
    /// </summary>
    public StateDataType<BestAudiologyTestResultAggregationOption>? BestAudiologyTestResultAggregationOption
    {
        get => GetProperty(() => BestAudiologyTestResultAggregationOption);
        set
        {
            if (BestAudiologyTestResultAggregationOption != null)
            {
                BestAudiologyTestResultAggregationOption.PropertyChanged -= OnPropertyChanged;
            }
            _ = SetProperty(() => BestAudiologyTestResultAggregationOption, value);
            if (BestAudiologyTestResultAggregationOption != null)
            {
                BestAudiologyTestResultAggregationOption.PropertyChanged += OnPropertyChanged;
            }
            RaisePropertyChanged(nameof(IsChanged));
            RaisePropertyChanged(nameof(IsScreeningTestResultAggregationChanged));
        }
    }

    /// <summary>
    /// Counts toward IsScreeningTestResultAggregationChanged only while the evaluation method's
    /// value is LastTestResultWins, but it always counts toward IsChanged.
    /// </summary>
    public StateDataType<LastAudiologyTestResultAggregationOption>? LastAudiologyTestResultAggregationOption
    {
        get => GetProperty(() => LastAudiologyTestResultAggregationOption);
        set
        {
            if (LastAudiologyTestResultAggregationOption != null)
            {
                LastAudiologyTestResultAggregationOption.PropertyChanged -= OnPropertyChanged;
            }
            _ = SetProperty(() => LastAudiologyTestResultAggregationOption, value);
            if (LastAudiologyTestResultAggregationOption != null)
            {
                LastAudiologyTestResultAggregationOption.PropertyChanged += OnPropertyChanged;
            }
            RaisePropertyChanged(nameof(IsChanged));
            RaisePropertyChanged(nameof(IsScreeningTestResultAggregationChanged));
        }
    }

    /// <summary>
    /// The option for Best or Last counts as a change only while the evaluation method currently
    /// selects that option. An edit to the inactive option is ignored here, although IsChanged
    /// still counts it.
    /// </summary>
    public bool IsScreeningTestResultAggregationChanged
    {
        get
        {
            // For example, if the method is unchanged at BestTestResultWins and only the Last
            // option was edited, this returns false while IsChanged is true. If the method's value
            // becomes LastTestResultWins, both become true. A null method wrapper makes both
            // lifted comparisons false, so then only the null-guarded first term could decide, and
            // it is false.
            return (SingleOverallScreeningResultEvaluationMethod?.IsChanged ?? false)
                || ((SingleOverallScreeningResultEvaluationMethod?.Value == OverallScreeningTestResultAggregation.BestTestResultWins)
                    && (BestAudiologyTestResultAggregationOption?.IsChanged ?? false))
                || ((SingleOverallScreeningResultEvaluationMethod?.Value == OverallScreeningTestResultAggregation.LastTestResultWins)
                    && (LastAudiologyTestResultAggregationOption?.IsChanged ?? false));
        }
    }

    /// <summary>
    /// When the indexer validates this column and finds false, it writes null into both screening
    /// dates and clears their errors. Nothing else in this model depends on the flag.
    /// </summary>
    public StateDataType<bool>? ChangeOverallScreeningResults
    {
        get => GetProperty(() => ChangeOverallScreeningResults);
        set
        {
            if (ChangeOverallScreeningResults != null)
            {
                ChangeOverallScreeningResults.PropertyChanged -= OnPropertyChanged;
            }
            _ = SetProperty(() => ChangeOverallScreeningResults, value);
            if (ChangeOverallScreeningResults != null)
            {
                ChangeOverallScreeningResults.PropertyChanged += OnPropertyChanged;
            }
            RaisePropertyChanged(nameof(IsChanged));
        }
    }

    /// <summary>
    /// Validated against the next day and against the end date. It is set to null by validation
    /// while ChangeOverallScreeningResults is false, and it starts as null from the constructor.
    /// </summary>
    public StateDataType<DateTime?>? ChangeScreeningEvaluationRecordsStartDate
    {
        get => GetProperty(() => ChangeScreeningEvaluationRecordsStartDate);
        set
        {
            if (ChangeScreeningEvaluationRecordsStartDate != null)
            {
                ChangeScreeningEvaluationRecordsStartDate.PropertyChanged -= OnPropertyChanged;
            }
            _ = SetProperty(() => ChangeScreeningEvaluationRecordsStartDate, value);
            if (ChangeScreeningEvaluationRecordsStartDate != null)
            {
                ChangeScreeningEvaluationRecordsStartDate.PropertyChanged += OnPropertyChanged;
            }
            RaisePropertyChanged(nameof(IsChanged));
        }
    }

    /// <summary>
    /// The counterpart of the start date. Its checks mirror the start date's, with the
    /// start-after-end case reported on this wrapper under its own message.
    /// </summary>
    public StateDataType<DateTime?>? ChangeScreeningEvaluationRecordsEndDate
    {
        get => GetProperty(() => ChangeScreeningEvaluationRecordsEndDate);
        set
        {
            if (ChangeScreeningEvaluationRecordsEndDate != null)
            {
                ChangeScreeningEvaluationRecordsEndDate.PropertyChanged -= OnPropertyChanged;
            }
            _ = SetProperty(() => ChangeScreeningEvaluationRecordsEndDate, value);
            if (ChangeScreeningEvaluationRecordsEndDate != null)
            {
                ChangeScreeningEvaluationRecordsEndDate.PropertyChanged += OnPropertyChanged;
            }
            RaisePropertyChanged(nameof(IsChanged));
        }
    }

    /// <summary>
    /// The constructor's default combines two MissingDoBRuleType values with a bitwise OR.
    /// Validation only clears its error, and Error still reads it.
    /// </summary>
    public StateDataType<MissingDoBRuleType>? ChangeScreeningEvaluationRecordsMissingDoBRule
    {
        get => GetProperty(() => ChangeScreeningEvaluationRecordsMissingDoBRule);
        set
        {
            if (ChangeScreeningEvaluationRecordsMissingDoBRule != null)
            {
                ChangeScreeningEvaluationRecordsMissingDoBRule.PropertyChanged -= OnPropertyChanged;
            }
            _ = SetProperty(() => ChangeScreeningEvaluationRecordsMissingDoBRule, value);
            if (ChangeScreeningEvaluationRecordsMissingDoBRule != null)
            {
                ChangeScreeningEvaluationRecordsMissingDoBRule.PropertyChanged += OnPropertyChanged;
            }
            RaisePropertyChanged(nameof(IsChanged));
        }
    }

    /// <summary>
    /// This flag and the next four enable flags have no validation rule of their own: the indexer
    /// only resets their errors. They count toward IsChanged and are committed and reverted with
    /// the rest.
    /// </summary>
    public StateDataType<bool>? EnableOverallScreeningResultSetupAbr
    {
        get => GetProperty(() => EnableOverallScreeningResultSetupAbr);
        set
        {
            if (EnableOverallScreeningResultSetupAbr != null)
            {
                EnableOverallScreeningResultSetupAbr.PropertyChanged -= OnPropertyChanged;
            }
            _ = SetProperty(() => EnableOverallScreeningResultSetupAbr, value);
            if (EnableOverallScreeningResultSetupAbr != null)
            {
                EnableOverallScreeningResultSetupAbr.PropertyChanged += OnPropertyChanged;
            }
            RaisePropertyChanged(nameof(IsChanged));
        }
    }

    public StateDataType<bool>? EnableOverallScreeningResultSetupTeoae
    {
        get => GetProperty(() => EnableOverallScreeningResultSetupTeoae);
        set
        {
            if (EnableOverallScreeningResultSetupTeoae != null)
            {
                EnableOverallScreeningResultSetupTeoae.PropertyChanged -= OnPropertyChanged;
            }
            _ = SetProperty(() => EnableOverallScreeningResultSetupTeoae, value);
            if (EnableOverallScreeningResultSetupTeoae != null)
            {
                EnableOverallScreeningResultSetupTeoae.PropertyChanged += OnPropertyChanged;
            }
            RaisePropertyChanged(nameof(IsChanged));
        }
    }

    public StateDataType<bool>? EnableOverallScreeningResultSetupDpoae
    {
        get => GetProperty(() => EnableOverallScreeningResultSetupDpoae);
        set
        {
            if (EnableOverallScreeningResultSetupDpoae != null)
            {
                EnableOverallScreeningResultSetupDpoae.PropertyChanged -= OnPropertyChanged;
            }
            _ = SetProperty(() => EnableOverallScreeningResultSetupDpoae, value);
            if (EnableOverallScreeningResultSetupDpoae != null)
            {
                EnableOverallScreeningResultSetupDpoae.PropertyChanged += OnPropertyChanged;
            }
            RaisePropertyChanged(nameof(IsChanged));
        }
    }

    public StateDataType<bool>? EnableOverallScreeningResultSetupAssr
    {
        get => GetProperty(() => EnableOverallScreeningResultSetupAssr);
        set
        {
            if (EnableOverallScreeningResultSetupAssr != null)
            {
                EnableOverallScreeningResultSetupAssr.PropertyChanged -= OnPropertyChanged;
            }
            _ = SetProperty(() => EnableOverallScreeningResultSetupAssr, value);
            if (EnableOverallScreeningResultSetupAssr != null)
            {
                EnableOverallScreeningResultSetupAssr.PropertyChanged += OnPropertyChanged;
            }
            RaisePropertyChanged(nameof(IsChanged));
        }
    }

    public StateDataType<bool>? EnableOverallScreeningResultSetupAeps
    {
        get => GetProperty(() => EnableOverallScreeningResultSetupAeps);
        set
        {
            if (EnableOverallScreeningResultSetupAeps != null)
            {
                EnableOverallScreeningResultSetupAeps.PropertyChanged -= OnPropertyChanged;
            }
            _ = SetProperty(() => EnableOverallScreeningResultSetupAeps, value);
            if (EnableOverallScreeningResultSetupAeps != null)
            {
                EnableOverallScreeningResultSetupAeps.PropertyChanged += OnPropertyChanged;
            }
            RaisePropertyChanged(nameof(IsChanged));
        }
    }

    /// <summary>
    /// A value change raised by this wrapper rebuilds the templates, re-derives the digit count and
    /// may replace the region code and format wrappers. Assigning a whole new wrapper through this
    /// setter does none of that, because that logic runs only when OnPropertyChanged receives this
    /// wrapper as its sender.
    /// </summary>
    public StateDataType<MedicalRecordTypes>? PatientIdRule
    {
        get => GetProperty(() => PatientIdRule);
        set
        {
            if (PatientIdRule != null)
            {
                PatientIdRule.PropertyChanged -= OnPropertyChanged;
            }
            _ = SetProperty(() => PatientIdRule, value);
            if (PatientIdRule != null)
            {
                PatientIdRule.PropertyChanged += OnPropertyChanged;
            }
            RaisePropertyChanged(nameof(IsChanged));
        }
    }

    /// <summary>
    /// Checked only while the rule is QuareVel, where exactly two characters are needed: "AB"
    /// passes, while null, "A" or "ABC" fail. Under any other rule the indexer resets its error and
    /// checks nothing.
    /// </summary>
    public StateDataType<string>? PatientIdRegionCode
    {
        get => GetProperty(() => PatientIdRegionCode);
        set
        {
            if (PatientIdRegionCode != null)
            {
                PatientIdRegionCode.PropertyChanged -= OnPropertyChanged;
            }
            _ = SetProperty(() => PatientIdRegionCode, value);
            if (PatientIdRegionCode != null)
            {
                PatientIdRegionCode.PropertyChanged += OnPropertyChanged;
            }
            RaisePropertyChanged(nameof(IsChanged));
        }
    }

    /// <summary>
    /// A single mask shared by both customizable record types. A '0' marks a digit position, '/',
    /// '.', '-' and space are separators, and any other character stays in the template. Each
    /// change raised by this wrapper rebuilds both templates and re-derives the digit count.
    /// </summary>
    public StateDataType<string>? PatientIdCustomizableFormat
    {
        get => GetProperty(() => PatientIdCustomizableFormat);
        set
        {
            if (PatientIdCustomizableFormat != null)
            {
                PatientIdCustomizableFormat.PropertyChanged -= OnPropertyChanged;
            }
            _ = SetProperty(() => PatientIdCustomizableFormat, value);
            if (PatientIdCustomizableFormat != null)
            {
                PatientIdCustomizableFormat.PropertyChanged += OnPropertyChanged;
            }
            RaisePropertyChanged(nameof(IsChanged));
        }
    }

    public StateDataType<AepsTestResultEvaluationOption>? AepsSingleTestResultAggregationRule
    {
        get => GetProperty(() => AepsSingleTestResultAggregationRule);
        set
        {
            if (AepsSingleTestResultAggregationRule != null)
            {
                AepsSingleTestResultAggregationRule.PropertyChanged -= OnPropertyChanged;
            }
            _ = SetProperty(() => AepsSingleTestResultAggregationRule, value);
            if (AepsSingleTestResultAggregationRule != null)
            {
                AepsSingleTestResultAggregationRule.PropertyChanged += OnPropertyChanged;
            }
            RaisePropertyChanged(nameof(IsChanged));
        }
    }

    public StateDataType<TodoListAutoremovalRule>? TodoAutoremovalRule
    {
        get => GetProperty(() => TodoAutoremovalRule);
        set
        {
            if (TodoAutoremovalRule != null)
            {
                TodoAutoremovalRule.PropertyChanged -= OnPropertyChanged;
            }
            _ = SetProperty(() => TodoAutoremovalRule, value);
            if (TodoAutoremovalRule != null)
            {
                TodoAutoremovalRule.PropertyChanged += OnPropertyChanged;
            }
            RaisePropertyChanged(nameof(IsChanged));
        }
    }

    /// <summary>
    /// The six sorting selections each hold a name and patient-field-number pair, or null for no
    /// selection. Validation fails a selection whose patient field is not active in
    /// MandatoryGroupLevels, and a null selection always passes.
    /// </summary>
    public StateDataType<BindableNameValueObject<string, PatientFieldNumber>?>? Sorting1Field1
    {
        get => GetProperty(() => Sorting1Field1);
        set
        {
            if (Sorting1Field1 != null)
            {
                Sorting1Field1.PropertyChanged -= OnPropertyChanged;
            }
            _ = SetProperty(() => Sorting1Field1, value);
            if (Sorting1Field1 != null)
            {
                Sorting1Field1.PropertyChanged += OnPropertyChanged;
            }
            RaisePropertyChanged(nameof(IsChanged));
        }
    }

    public StateDataType<BindableNameValueObject<string, PatientFieldNumber>?>? Sorting1Field2
    {
        get => GetProperty(() => Sorting1Field2);
        set
        {
            if (Sorting1Field2 != null)
            {
                Sorting1Field2.PropertyChanged -= OnPropertyChanged;
            }
            _ = SetProperty(() => Sorting1Field2, value);
            if (Sorting1Field2 != null)
            {
                Sorting1Field2.PropertyChanged += OnPropertyChanged;
            }
            RaisePropertyChanged(nameof(IsChanged));
        }
    }

    public StateDataType<BindableNameValueObject<string, PatientFieldNumber>?>? Sorting2Field1
    {
        get => GetProperty(() => Sorting2Field1);
        set
        {
            if (Sorting2Field1 != null)
            {
                Sorting2Field1.PropertyChanged -= OnPropertyChanged;
            }
            _ = SetProperty(() => Sorting2Field1, value);
            if (Sorting2Field1 != null)
            {
                Sorting2Field1.PropertyChanged += OnPropertyChanged;
            }
            RaisePropertyChanged(nameof(IsChanged));
        }
    }

    public StateDataType<BindableNameValueObject<string, PatientFieldNumber>?>? Sorting2Field2
    {
        get => GetProperty(() => Sorting2Field2);
        set
        {
            if (Sorting2Field2 != null)
            {
                Sorting2Field2.PropertyChanged -= OnPropertyChanged;
            }
            _ = SetProperty(() => Sorting2Field2, value);
            if (Sorting2Field2 != null)
            {
                Sorting2Field2.PropertyChanged += OnPropertyChanged;
            }
            RaisePropertyChanged(nameof(IsChanged));
        }
    }

    public StateDataType<BindableNameValueObject<string, PatientFieldNumber>?>? Sorting3Field1
    {
        get => GetProperty(() => Sorting3Field1);
        set
        {
            if (Sorting3Field1 != null)
            {
                Sorting3Field1.PropertyChanged -= OnPropertyChanged;
            }
            _ = SetProperty(() => Sorting3Field1, value);
            if (Sorting3Field1 != null)
            {
                Sorting3Field1.PropertyChanged += OnPropertyChanged;
            }
            RaisePropertyChanged(nameof(IsChanged));
        }
    }

    public StateDataType<BindableNameValueObject<string, PatientFieldNumber>?>? Sorting3Field2
    {
        get => GetProperty(() => Sorting3Field2);
        set
        {
            if (Sorting3Field2 != null)
            {
                Sorting3Field2.PropertyChanged -= OnPropertyChanged;
            }
            _ = SetProperty(() => Sorting3Field2, value);
            if (Sorting3Field2 != null)
            {
                Sorting3Field2.PropertyChanged += OnPropertyChanged;
            }
            RaisePropertyChanged(nameof(IsChanged));
        }
    }

    /// <summary>
    /// Changes raised by this wrapper are handled twice in OnPropertyChanged. The first time, the
    /// templates are rebuilt and the digit count is re-derived. Later in the same call, the digit
    /// count wrapper is replaced with a null-valued one unless the format is Interleaved 2 of 5.
    /// </summary>
    public StateDataType<BarCodeFormat>? BarCodeFormat
    {
        get => GetProperty(() => BarCodeFormat);
        set
        {
            if (BarCodeFormat != null)
            {
                BarCodeFormat.PropertyChanged -= OnPropertyChanged;
            }
            _ = SetProperty(() => BarCodeFormat, value);
            if (BarCodeFormat != null)
            {
                BarCodeFormat.PropertyChanged += OnPropertyChanged;
            }
            RaisePropertyChanged(nameof(IsChanged));
        }
    }

    /// <summary>
    /// Null means no count is chosen. Validation requires a value only under Interleaved 2 of 5,
    /// and SelectBarCodeNumberOfDigitsToMedicalRecordNumberTemplates writes Value directly instead
    /// of replacing the wrapper.
    /// </summary>
    public StateDataType<int?>? BarCodeNumberOfDigits
    {
        get => GetProperty(() => BarCodeNumberOfDigits);
        set
        {
            if (BarCodeNumberOfDigits != null)
            {
                BarCodeNumberOfDigits.PropertyChanged -= OnPropertyChanged;
            }
            _ = SetProperty(() => BarCodeNumberOfDigits, value);
            if (BarCodeNumberOfDigits != null)
            {
                BarCodeNumberOfDigits.PropertyChanged += OnPropertyChanged;
            }
            RaisePropertyChanged(nameof(IsChanged));
        }
    }

    public StateDataType<QrCodeFormatStringSeparator>? QrCodeFormatStringSeparator
    {
        get => GetProperty(() => QrCodeFormatStringSeparator);
        set
        {
            if (QrCodeFormatStringSeparator != null)
            {
                QrCodeFormatStringSeparator.PropertyChanged -= OnPropertyChanged;
            }
            _ = SetProperty(() => QrCodeFormatStringSeparator, value);
            if (QrCodeFormatStringSeparator != null)
            {
                QrCodeFormatStringSeparator.PropertyChanged += OnPropertyChanged;
            }
            RaisePropertyChanged(nameof(IsChanged));
        }
    }

    public StateDataType<List<PatientSettingsViewField>>? MandatoryGroupLevels
    {
        get => GetProperty(() => MandatoryGroupLevels);
        set
        {
            if (MandatoryGroupLevels != null)
            {
                MandatoryGroupLevels.PropertyChanged -= OnPropertyChanged;
                // A null list becomes an empty collection expression, so the loop does nothing and
                // removes no handler.
                foreach (var @field in MandatoryGroupLevels?.Value ?? [])
                {
                    @field.PropertyChanged -= OnFieldListChanged;
                }
            }
            // The incoming list is kept as the original, while the current value is a list of new
            // wrappers built from it. This means edits to the current fields do not touch the
            // original items, and IsAnyPatientFieldChanged can compare the two. Handlers are
            // detached from the old fields first, so a replaced list stops raising IsChanged.
            StateDataType<List<PatientSettingsViewField>>? data = value;
            // A wrapper with no list, or a null wrapper, is stored as it is, with no field
            // wrappers built and none subscribed.
            if (value?.Value != null)
            {
                // One new PatientSettingsViewField is built per incoming item, in the same order,
                // so the two lists can be paired by Value in IsAnyPatientFieldChanged.
                var mandatoryGroupLevels = value.Value.Select(p => new PatientSettingsViewField(p)).ToList();
                data = new StateDataType<List<PatientSettingsViewField>>(value.Value, mandatoryGroupLevels);
            }
            _ = SetProperty(() => MandatoryGroupLevels, data);

            if (MandatoryGroupLevels != null)
            {
                MandatoryGroupLevels.PropertyChanged += OnPropertyChanged;
                foreach (var @field in MandatoryGroupLevels?.Value ?? [])
                {
                    // Only the fields of the list now stored are subscribed. OnFieldListChanged
                    // then filters by property name, so other field properties raise nothing on
                    // this model.
                    @field.PropertyChanged += OnFieldListChanged;
                }
            }
            RaisePropertyChanged(nameof(IsChanged));
        }
    }

    /// <summary>
    /// A field's active flag also affects whether the sorting selections are valid (see
    /// ValidationSortingField), so all six sorting properties are re-raised to trigger
    /// revalidation. The other tracked flags only affect IsChanged.
    /// </summary>
    private void OnFieldListChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(PatientSettingsViewField.IsActive))
        {
            RaisePropertyChanged(nameof(IsChanged));
            RaisePropertyChanged(nameof(Sorting1Field1));
            RaisePropertyChanged(nameof(Sorting1Field2));
            RaisePropertyChanged(nameof(Sorting2Field1));
            RaisePropertyChanged(nameof(Sorting2Field2));
            RaisePropertyChanged(nameof(Sorting3Field1));
            RaisePropertyChanged(nameof(Sorting3Field2));
        }
        // Changes to a group membership, the QR flag or the order number only touch IsChanged,
        // through the list comparison in IsAnyPatientFieldChanged. The sender is not needed,
        // because that comparison re-reads the whole list.
        if (e.PropertyName == nameof(PatientSettingsViewField.IsInMandatoryGroup1))
        {
            RaisePropertyChanged(nameof(IsChanged));
        }
        if (e.PropertyName == nameof(PatientSettingsViewField.IsInMandatoryGroup2))
        {
            RaisePropertyChanged(nameof(IsChanged));
        }
        if (e.PropertyName == nameof(PatientSettingsViewField.IsInMandatoryGroup3))
        {
            RaisePropertyChanged(nameof(IsChanged));
        }
        if (e.PropertyName == nameof(PatientSettingsViewField.IsInQrCode))
        {
            RaisePropertyChanged(nameof(IsChanged));
        }
        if (e.PropertyName == nameof(PatientSettingsViewField.OrderNumber))
        {
            RaisePropertyChanged(nameof(IsChanged));
        }
    }

    /// <summary>
    /// This pairs each current field with its original by Value and reports a difference in any
    /// tracked flag or the order number. Fields without a partner in the other list are dropped by
    /// the Join and are not counted. It requires MandatoryGroupLevels and both of its lists to be
    /// non-null, and it is only reached when every other IsChanged term is false.
    /// </summary>
    private bool IsAnyPatientFieldChanged
    {
        get
        {
            // Join pairs items by equal Value, so duplicate Values yield one pair per combination.
            // For example, two current fields sharing a Value with one original produce two
            // comparisons. Each flag is itself a wrapper, so its Value is compared, not the
            // wrapper object. The Join is lazy, so Any stops at the first differing pair.
            return MandatoryGroupLevels!.Value!.Join(
                    MandatoryGroupLevels.OriginalValue!,
                    pValue => pValue.Value,
                    pOriginalValue => pOriginalValue.Value,
                    (pValue, pOriginalValue) =>
                    {
                        return pValue.IsActive!.Value != pOriginalValue.IsActive!.Value
                            || pValue.IsInMandatoryGroup1!.Value != pOriginalValue.IsInMandatoryGroup1!.Value
                            || pValue.IsInMandatoryGroup2!.Value != pOriginalValue.IsInMandatoryGroup2!.Value
                            || pValue.IsInMandatoryGroup3!.Value != pOriginalValue.IsInMandatoryGroup3!.Value
                            || pValue.IsInQrCode!.Value != pOriginalValue.IsInQrCode!.Value
                            || pValue.OrderNumber!.Value != pOriginalValue.OrderNumber!.Value;
                    })
                .Any(
                    pValueDifThanpOriginalValue => pValueDifThanpOriginalValue);
        }
    }

    public bool IsChanged
    {
        get
        {
            // The terms are joined with short-circuit OR, so a true term ends the evaluation
            // without reading the patient-field list. Each wrapper term uses ?? false, so a
            // wrapper not yet assigned, as during construction, counts as unchanged. Unlike
            // IsScreeningTestResultAggregationChanged, both aggregation options count here
            // whatever the evaluation method.
            return (PatientIdRule?.IsChanged ?? false)
                || (PatientIdRegionCode?.IsChanged ?? false)
                || (PatientIdCustomizableFormat?.IsChanged ?? false)
                || (TodoAutoremovalRule?.IsChanged ?? false)
                || (AepsSingleTestResultAggregationRule?.IsChanged ?? false)
                || (SingleOverallScreeningResultEvaluationMethod?.IsChanged ?? false)
                || (BestAudiologyTestResultAggregationOption?.IsChanged ?? false)
                || (LastAudiologyTestResultAggregationOption?.IsChanged ?? false)
                || (ChangeOverallScreeningResults?.IsChanged ?? false)
                || (ChangeScreeningEvaluationRecordsStartDate?.IsChanged ?? false)
                || (ChangeScreeningEvaluationRecordsEndDate?.IsChanged ?? false)
                || (ChangeScreeningEvaluationRecordsMissingDoBRule?.IsChanged ?? false)
                || (EnableOverallScreeningResultSetupAbr?.IsChanged ?? false)
                || (EnableOverallScreeningResultSetupTeoae?.IsChanged ?? false)
                || (EnableOverallScreeningResultSetupDpoae?.IsChanged ?? false)
                || (EnableOverallScreeningResultSetupAssr?.IsChanged ?? false)
                || (EnableOverallScreeningResultSetupAeps?.IsChanged ?? false)
                || (Sorting1Field1?.IsChanged ?? false)
                || (Sorting1Field2?.IsChanged ?? false)
                || (Sorting2Field1?.IsChanged ?? false)
                || (Sorting2Field2?.IsChanged ?? false)
                || (Sorting3Field1?.IsChanged ?? false)
                || (Sorting3Field2?.IsChanged ?? false)
                || (BarCodeFormat?.IsChanged ?? false)
                || (BarCodeNumberOfDigits?.IsChanged ?? false)
                || (QrCodeFormatStringSeparator?.IsChanged ?? false)
                || IsAnyPatientFieldChanged;
        }
    }

    /// <summary>
    /// Within this class only Commit writes this flag, and it sets it to false. A true value can
    /// only come from outside, through the public setter.
    /// </summary>
    public bool IsNew { get; set; }

    /// <summary>
    /// The two record types whose template comes from PatientIdCustomizableFormat rather than a
    /// formatter service. The constructor skips them, UpdateMedicalRecordNumberTemplates fills
    /// them, and a missing template or odd length is reported only for them. Field initializers run
    /// before the constructor body, so this array is ready when the template query reads it.
    /// </summary>
    private readonly MedicalRecordTypes[] _dynamicMedicalRecordTypes =
    [
        MedicalRecordTypes.SolronorBavaria,
        MedicalRecordTypes.CustomizableFormat
    ];

    /// <summary>
    /// regionCode, mrnFormat and numberOfDigits seed both the wrappers and the committed snapshots.
    /// The two digit bounds feed the auto-fill and validation, and the name dictionary feeds the
    /// messages. Only the two services are checked for null.
    /// </summary>
    public PatientSettingsViewItemModel(
        ITypeResolverService typeResolverService,
        IProvideDateTimeInformation dateTimeInformationService,
        string? regionCode,
        string? mrnFormat,
        int? numberOfDigits,
        QrCodeFormatStringSeparator qrCodeFormatStringSeparator,
        int minBarCodeNumberOfDigits,
        int maxBarCodeNumberOfDigits,
        Dictionary<MedicalRecordTypes, string> medicalRecordTypeNameDict)
    {
        // The resolver is used only while the fixed templates are built below, and it is not
        // stored.
        if (typeResolverService == null)
        {
            throw new ArgumentNullException(nameof(typeResolverService));
        }

        if (dateTimeInformationService == null)
        {
            throw new ArgumentNullException(nameof(dateTimeInformationService));
        }

        _dateTimeInformationService = dateTimeInformationService;
        _minBarCodeNumberOfDigits = minBarCodeNumberOfDigits;
        _maxBarCodeNumberOfDigits = maxBarCodeNumberOfDigits;
        _medicalRecordTypeNameDict = medicalRecordTypeNameDict;

        // Templates for the fixed record types are computed once here, from each resolvable
        // formatter service. The two customizable types are excluded because their template
        // depends on the user-edited format; UpdateMedicalRecordNumberTemplates maintains those
        // entries. Types whose mask yields no template get no dictionary entry, and later lookups
        // treat a missing entry as "format not specified".
        _medicalRecordNumberTemplates = Enum.GetValues<MedicalRecordTypes>()
            .Where(mrt => mrt != MedicalRecordTypes.None
                          && !_dynamicMedicalRecordTypes.Contains(mrt)
                          && typeResolverService.IsResolvable<IMedicalRecordNumberFormatterService>(mrt))
            .Select(mrt =>
            {
                // Resolve is keyed by the same record type that IsResolvable checked just before,
                // so each fixed type gets its own formatter service with its own mask and mask
                // type.
                var medicalRecordNumberFormatterService = typeResolverService.Resolve<IMedicalRecordNumberFormatterService>(mrt);
                // A RegEx mask turns into a template through a random sample. Because it is
                // computed once per instance, whatever sample length came out here stays in effect
                // for that fixed type until a new model is built.
                var medicalRecordNumberTemplate =
                    GetMedicalRecordNumberTemplate(medicalRecordNumberFormatterService.MedicalRecordNumberMaskType,
                        medicalRecordNumberFormatterService.MedicalRecordNumberMask);
                // The anonymous pair keeps each type with its template, so types whose template is
                // null can be filtered out before ToDictionary. The null-forgiving operator there
                // relies on that filter.
                return new { MedicalRecordType = mrt, MedicalRecordNumberTemplate = medicalRecordNumberTemplate };
            })
            .Where(o => o.MedicalRecordNumberTemplate != null)
            .ToDictionary(o => o.MedicalRecordType, o => o.MedicalRecordNumberTemplate!);

        // Each assignment goes through a setter that hooks OnPropertyChanged, so the wrappers are
        // live from construction. These setters raise IsChanged while later wrappers are still
        // null, which the ?? false terms absorb. The rule starts at None, so the digit auto-fill
        // is skipped until a rule value is changed.
        PatientIdRule = new StateDataType<MedicalRecordTypes>(MedicalRecordTypes.None);
        // Seeded with the caller's values whatever the rule. These wrappers are replaced with
        // null-valued ones only when a rule change is raised.
        PatientIdRegionCode = new StateDataType<string>(regionCode);
        PatientIdCustomizableFormat = new StateDataType<string>(mrnFormat);

        AepsSingleTestResultAggregationRule = new StateDataType<AepsTestResultEvaluationOption>(AepsTestResultEvaluationOption.AbrWins);
        TodoAutoremovalRule = new StateDataType<TodoListAutoremovalRule>(TodoListAutoremovalRule.AutoRemoveNone);
        // The defaults select BestTestResultWins, with PassIncompleteRefer as its option, and
        // leave the Last option at None.
        SingleOverallScreeningResultEvaluationMethod = new StateDataType<OverallScreeningTestResultAggregation>(OverallScreeningTestResultAggregation.BestTestResultWins);
        BestAudiologyTestResultAggregationOption = new StateDataType<BestAudiologyTestResultAggregationOption>(Enums.BestAudiologyTestResultAggregationOption.PassIncompleteRefer);
        LastAudiologyTestResultAggregationOption = new StateDataType<LastAudiologyTestResultAggregationOption>(Enums.LastAudiologyTestResultAggregationOption.None);

        ChangeOverallScreeningResults = new StateDataType<bool>(false);
        ChangeScreeningEvaluationRecordsStartDate = new StateDataType<DateTime?>(null);
        ChangeScreeningEvaluationRecordsEndDate = new StateDataType<DateTime?>(null);
        ChangeScreeningEvaluationRecordsMissingDoBRule = new StateDataType<MissingDoBRuleType>(MissingDoBRuleType.UseFirstTestDate | MissingDoBRuleType.UseCreationTimeStamp);

        EnableOverallScreeningResultSetupAbr = new StateDataType<bool>(false);
        EnableOverallScreeningResultSetupTeoae = new StateDataType<bool>(false);
        EnableOverallScreeningResultSetupDpoae = new StateDataType<bool>(false);
        EnableOverallScreeningResultSetupAssr = new StateDataType<bool>(false);
        EnableOverallScreeningResultSetupAeps = new StateDataType<bool>(false);

        Sorting1Field1 = new StateDataType<BindableNameValueObject<string, PatientFieldNumber>?>(null);
        Sorting1Field2 = new StateDataType<BindableNameValueObject<string, PatientFieldNumber>?>(null);
        Sorting2Field1 = new StateDataType<BindableNameValueObject<string, PatientFieldNumber>?>(null);
        Sorting2Field2 = new StateDataType<BindableNameValueObject<string, PatientFieldNumber>?>(null);
        Sorting3Field1 = new StateDataType<BindableNameValueObject<string, PatientFieldNumber>?>(null);
        Sorting3Field2 = new StateDataType<BindableNameValueObject<string, PatientFieldNumber>?>(null);

        // Code128 is the default, so the Interleaved 2 of 5 rules and the digit auto-fill stay
        // inactive until a change to the format is raised.
        BarCodeFormat = new StateDataType<BarCodeFormat>(Model.BarCodeFormat.Code128);
        // The caller's count is kept even though the default format is not Interleaved 2 of 5. It
        // is replaced with null only when the BarCodeFormat wrapper raises a change.
        BarCodeNumberOfDigits = new StateDataType<int?>(numberOfDigits);
        QrCodeFormatStringSeparator = new StateDataType<QrCodeFormatStringSeparator>(qrCodeFormatStringSeparator);
        // Starts as a wrapper with a null list, which the setter stores unchanged with no fields
        // subscribed. A list must be assigned before the patient-field comparison in IsChanged or
        // the sorting validation runs.
        MandatoryGroupLevels = new StateDataType<List<PatientSettingsViewField>>(null);

        // These snapshots are the values restored as originals when a dependent field is reset
        // (see OnPropertyChanged). Commit refreshes them.
        _regionCode = regionCode;
        _mrnFormat = mrnFormat;
        _numberOfDigits = numberOfDigits;

        // This runs after PatientIdCustomizableFormat is set, because it reads that property's
        // value to build the templates for the customizable types.
        UpdateMedicalRecordNumberTemplates();
    }

    /// <summary>
    /// Each wrapper is committed with the null-forgiving operator, so a null wrapper throws at its
    /// call. The wrappers before it are then committed and the rest are not, and the list and
    /// snapshots are not updated.
    /// </summary>
    public void Commit()
    {
        PatientIdRule!.Commit();
        PatientIdRegionCode!.Commit();
        PatientIdCustomizableFormat!.Commit();

        AepsSingleTestResultAggregationRule!.Commit();
        TodoAutoremovalRule!.Commit();
        SingleOverallScreeningResultEvaluationMethod!.Commit();
        BestAudiologyTestResultAggregationOption!.Commit();
        LastAudiologyTestResultAggregationOption!.Commit();

        ChangeOverallScreeningResults!.Commit();
        ChangeScreeningEvaluationRecordsStartDate!.Commit();
        ChangeScreeningEvaluationRecordsEndDate!.Commit();
        ChangeScreeningEvaluationRecordsMissingDoBRule!.Commit();

        EnableOverallScreeningResultSetupAbr!.Commit();
        EnableOverallScreeningResultSetupTeoae!.Commit();
        EnableOverallScreeningResultSetupDpoae!.Commit();
        EnableOverallScreeningResultSetupAssr!.Commit();
        EnableOverallScreeningResultSetupAeps!.Commit();

        Sorting1Field1!.Commit();
        Sorting1Field2!.Commit();
        Sorting2Field1!.Commit();
        Sorting2Field2!.Commit();
        Sorting3Field1!.Commit();
        // This is the only sorting field committed with a null check, whereas the others assume a
        // non-null value.
        Sorting3Field2?.Commit();

        BarCodeFormat!.Commit();
        BarCodeNumberOfDigits!.Commit();
        QrCodeFormatStringSeparator!.Commit();

        // Re-assigning the current list through the setter makes it the new original and builds
        // fresh wrappers from it, so the comparison baseline moves to the committed state. The
        // loop that follows commits the wrappers that were just created.
        MandatoryGroupLevels = MandatoryGroupLevels?.Value;
        // These are the wrappers the setter has just built from the committed list. The six flags
        // committed here are the same six that IsAnyPatientFieldChanged compares.
        foreach (var field in MandatoryGroupLevels?.Value ?? [])
        {
            field.IsActive.Commit();
            field.IsInMandatoryGroup1.Commit();
            field.IsInMandatoryGroup2.Commit();
            field.IsInMandatoryGroup3.Commit();
            field.IsInQrCode.Commit();
            field.OrderNumber.Commit();
        }

        // The snapshots are updated so that later resets of dependent fields treat the committed
        // values as their originals.
        _regionCode = PatientIdRegionCode?.Value;
        _mrnFormat = PatientIdCustomizableFormat?.Value;
        _numberOfDigits = BarCodeNumberOfDigits?.Value;
        // Cleared last, after every wrapper, the field list and the snapshots have moved to the
        // committed state.
        IsNew = false;
    }

    /// <summary>
    /// Wrappers are reverted in the same order as in Commit, and the snapshots are left alone
    /// because they already hold the last committed values. If reverting the rule raises a change,
    /// OnPropertyChanged may first replace the region code and format wrappers. The next two Revert
    /// calls then act on those replacements, whose originals are the snapshots.
    /// </summary>
    public void Revert()
    {
        PatientIdRule!.Revert();
        PatientIdRegionCode!.Revert();
        PatientIdCustomizableFormat!.Revert();

        AepsSingleTestResultAggregationRule!.Revert();
        TodoAutoremovalRule!.Revert();
        SingleOverallScreeningResultEvaluationMethod!.Revert();
        BestAudiologyTestResultAggregationOption!.Revert();
        LastAudiologyTestResultAggregationOption!.Revert();

        ChangeOverallScreeningResults!.Revert();
        ChangeScreeningEvaluationRecordsStartDate!.Revert();
        ChangeScreeningEvaluationRecordsEndDate!.Revert();
        ChangeScreeningEvaluationRecordsMissingDoBRule!.Revert();

        EnableOverallScreeningResultSetupAbr!.Revert();
        EnableOverallScreeningResultSetupTeoae!.Revert();
        EnableOverallScreeningResultSetupDpoae!.Revert();
        EnableOverallScreeningResultSetupAssr!.Revert();
        EnableOverallScreeningResultSetupAeps!.Revert();

        Sorting1Field1!.Revert();
        Sorting1Field2!.Revert();
        Sorting2Field1!.Revert();
        Sorting2Field2!.Revert();
        Sorting3Field1!.Revert();
        Sorting3Field2?.Revert();

        BarCodeFormat!.Revert();
        BarCodeNumberOfDigits!.Revert();
        QrCodeFormatStringSeparator!.Revert();

        // The setter rebuilds fresh wrappers from the original list, which discards every
        // per-field edit.
        MandatoryGroupLevels = MandatoryGroupLevels?.OriginalValue;
    }

    /// <summary>
    /// This one handler receives change notifications from every wrapped setting. It re-raises the
    /// property name so bindings refresh, and then recomputes the change flags. While the indexer
    /// is validating, it returns early: validation writes values (for example, clearing dates) and
    /// would otherwise re-enter this handler.
    /// </summary>
    private void OnPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (_isValidating)
        {
            return;
        }

        // Changing the ID rule rebuilds the templates before re-deriving the barcode digit count,
        // because the count is read from the templates. The order matters.
        if (sender == PatientIdRule)
        {
            UpdateMedicalRecordNumberTemplates();
            SelectBarCodeNumberOfDigitsToMedicalRecordNumberTemplates();

            // Fields that the newly chosen rule does not use are replaced with a null value, while
            // their original is kept as the last committed value. They then count as changed until
            // committed or reverted.
            if (PatientIdRule?.Value != MedicalRecordTypes.QuareVel)
            {
                // QuareVel is the only rule that keeps the region code wrapper. For example,
                // switching from QuareVel to CustomizableFormat replaces the region code with null
                // and keeps the format. Switching back to QuareVel does not bring the region code
                // back: the null stays until the user edits it or the wrapper is reverted.
                PatientIdRegionCode = new StateDataType<string>(null, _regionCode);
            }
            // Both customizable types keep the format wrapper, so moving between SolronorBavaria
            // and CustomizableFormat carries the mask over. Every other rule, including None and
            // QuareVel, gets a null-valued format wrapper.
            if (PatientIdRule?.Value != MedicalRecordTypes.SolronorBavaria
                && PatientIdRule?.Value != MedicalRecordTypes.CustomizableFormat)
            {
                PatientIdCustomizableFormat = new StateDataType<string>(null, _mrnFormat);
            }

            // The replacement setters have already raised some of these names. Raising them again
            // here is harmless and refreshes bindings that depend on the new template, such as the
            // barcode fields.
            RaisePropertyChanged(nameof(PatientIdRule));
            RaisePropertyChanged(nameof(PatientIdRegionCode));
            RaisePropertyChanged(nameof(PatientIdCustomizableFormat));
            RaisePropertyChanged(nameof(BarCodeFormat));
            RaisePropertyChanged(nameof(BarCodeNumberOfDigits));
        }
        // The customizable templates come from a plain mask, so rebuilding them here yields the
        // same result. What matters is re-deriving the digit count, which acts only when the new
        // format is Interleaved 2 of 5.
        if (sender == BarCodeFormat)
        {
            UpdateMedicalRecordNumberTemplates();
            SelectBarCodeNumberOfDigitsToMedicalRecordNumberTemplates();

            RaisePropertyChanged(nameof(BarCodeFormat));
            RaisePropertyChanged(nameof(BarCodeNumberOfDigits));
        }
        // Every edit to the format text rebuilds the templates, so the count follows the mask as
        // it is typed. For example, with Interleaved 2 of 5, bounds 8–13 and rule
        // CustomizableFormat, "0000-000000" gives a 10-character template and sets 10. Adding one
        // more '0' gives 11, which is odd, so the count is set to null.
        if (sender == PatientIdCustomizableFormat)
        {
            UpdateMedicalRecordNumberTemplates();
            SelectBarCodeNumberOfDigitsToMedicalRecordNumberTemplates();

            RaisePropertyChanged(nameof(PatientIdCustomizableFormat));
            RaisePropertyChanged(nameof(BarCodeFormat));
            RaisePropertyChanged(nameof(BarCodeNumberOfDigits));
        }
        // The senders from here on only need their own name re-raised. Bindings on that property
        // then refresh, and any that validate through IDataErrorInfo query the indexer for it
        // again.
        if (sender == PatientIdRegionCode)
        {
            RaisePropertyChanged(nameof(PatientIdRegionCode));
        }
        if (sender == AepsSingleTestResultAggregationRule)
        {
            RaisePropertyChanged(nameof(AepsSingleTestResultAggregationRule));
        }
        if (sender == TodoAutoremovalRule)
        {
            RaisePropertyChanged(nameof(TodoAutoremovalRule));
        }
        if (sender == SingleOverallScreeningResultEvaluationMethod)
        {
            RaisePropertyChanged(nameof(SingleOverallScreeningResultEvaluationMethod));
        }
        if (sender == BestAudiologyTestResultAggregationOption)
        {
            RaisePropertyChanged(nameof(BestAudiologyTestResultAggregationOption));
        }
        if (sender == LastAudiologyTestResultAggregationOption)
        {
            RaisePropertyChanged(nameof(LastAudiologyTestResultAggregationOption));
        }
        if (sender == ChangeOverallScreeningResults)
        {
            RaisePropertyChanged(nameof(ChangeOverallScreeningResults));
        }
        if (sender == ChangeScreeningEvaluationRecordsStartDate)
        {
            RaisePropertyChanged(nameof(ChangeScreeningEvaluationRecordsStartDate));
        }
        if (sender == ChangeScreeningEvaluationRecordsEndDate)
        {
            RaisePropertyChanged(nameof(ChangeScreeningEvaluationRecordsEndDate));
        }
        if (sender == ChangeScreeningEvaluationRecordsMissingDoBRule)
        {
            RaisePropertyChanged(nameof(ChangeScreeningEvaluationRecordsMissingDoBRule));
        }
        if (sender == EnableOverallScreeningResultSetupAbr)
        {
            RaisePropertyChanged(nameof(EnableOverallScreeningResultSetupAbr));
        }
        if (sender == EnableOverallScreeningResultSetupTeoae)
        {
            RaisePropertyChanged(nameof(EnableOverallScreeningResultSetupTeoae));
        }
        if (sender == EnableOverallScreeningResultSetupDpoae)
        {
            RaisePropertyChanged(nameof(EnableOverallScreeningResultSetupDpoae));
        }
        if (sender == EnableOverallScreeningResultSetupAssr)
        {
            RaisePropertyChanged(nameof(EnableOverallScreeningResultSetupAssr));
        }
        if (sender == EnableOverallScreeningResultSetupAeps)
        {
            RaisePropertyChanged(nameof(EnableOverallScreeningResultSetupAeps));
        }
        if (sender == Sorting1Field1)
        {
            RaisePropertyChanged(nameof(Sorting1Field1));
        }
        if (sender == Sorting1Field2)
        {
            RaisePropertyChanged(nameof(Sorting1Field2));
        }
        if (sender == Sorting2Field1)
        {
            RaisePropertyChanged(nameof(Sorting2Field1));
        }
        if (sender == Sorting2Field2)
        {
            RaisePropertyChanged(nameof(Sorting2Field2));
        }
        if (sender == Sorting3Field1)
        {
            RaisePropertyChanged(nameof(Sorting3Field1));
        }
        if (sender == Sorting3Field2)
        {
            RaisePropertyChanged(nameof(Sorting3Field2));
        }
        // This block runs after the earlier BarCodeFormat block in this same handler. For any
        // format other than Interleaved 2 of 5, the digit count is reset to null, with the
        // committed count as its original. Replacing the property detaches the old wrapper's
        // handler through its setter.
        if (sender == BarCodeFormat)
        {
            if (BarCodeFormat.Value != Model.BarCodeFormat.Interleaved2of5)
            {
                BarCodeNumberOfDigits = new StateDataType<int?>(null, _numberOfDigits);
            }

            RaisePropertyChanged(nameof(BarCodeFormat));
            RaisePropertyChanged(nameof(BarCodeNumberOfDigits));
        }
        if (sender == BarCodeNumberOfDigits)
        {
            RaisePropertyChanged(nameof(BarCodeNumberOfDigits));
        }
        if (sender == QrCodeFormatStringSeparator)
        {
            RaisePropertyChanged(nameof(QrCodeFormatStringSeparator));
        }
        // These are events from the list wrapper itself. Changes to a field's flags reach
        // OnFieldListChanged instead and never come through this handler.
        if (sender == MandatoryGroupLevels)
        {
            RaisePropertyChanged(nameof(MandatoryGroupLevels));
        }

        // These are raised for every sender, so both change flags stay current whichever setting
        // moved.
        RaisePropertyChanged(nameof(IsChanged));
        RaisePropertyChanged(nameof(IsScreeningTestResultAggregationChanged));
    }

    /// <summary>
    /// All non-empty wrapper errors are joined one per line. The result is an empty string when
    /// there are none.
    /// </summary>
    public string? Error
    {
        get
        {
            var validation = new StringBuilder();
            // A null-conditional chain makes Length > 0 false for a null error, so both null and
            // empty errors are skipped.
            if (PatientIdRule?.ValidationError?.Length > 0)
            {
                validation.AppendLine(PatientIdRule?.ValidationError);
            }
            if (PatientIdRegionCode?.ValidationError?.Length > 0)
            {
                validation.AppendLine(PatientIdRegionCode?.ValidationError);
            }
            if (PatientIdCustomizableFormat?.ValidationError?.Length > 0)
            {
                validation.AppendLine(PatientIdCustomizableFormat?.ValidationError);
            }
            if (AepsSingleTestResultAggregationRule?.ValidationError?.Length > 0)
            {
                validation.AppendLine(AepsSingleTestResultAggregationRule?.ValidationError);
            }
            if (TodoAutoremovalRule?.ValidationError?.Length > 0)
            {
                validation.AppendLine(TodoAutoremovalRule?.ValidationError);
            }
            if (SingleOverallScreeningResultEvaluationMethod?.ValidationError?.Length > 0)
            {
                validation.AppendLine(SingleOverallScreeningResultEvaluationMethod?.ValidationError);
            }
            if (BestAudiologyTestResultAggregationOption?.ValidationError?.Length > 0)
            {
                validation.AppendLine(BestAudiologyTestResultAggregationOption?.ValidationError);
            }
            if (LastAudiologyTestResultAggregationOption?.ValidationError?.Length > 0)
            {
                validation.AppendLine(LastAudiologyTestResultAggregationOption?.ValidationError);
            }
            // ChangeOverallScreeningResults and MandatoryGroupLevels are not read here. The
            // indexer never sets an error on either of them.
            if (ChangeScreeningEvaluationRecordsStartDate?.ValidationError?.Length > 0)
            {
                validation.AppendLine(ChangeScreeningEvaluationRecordsStartDate?.ValidationError);
            }
            if (ChangeScreeningEvaluationRecordsEndDate?.ValidationError?.Length > 0)
            {
                validation.AppendLine(ChangeScreeningEvaluationRecordsEndDate?.ValidationError);
            }
            if (ChangeScreeningEvaluationRecordsMissingDoBRule?.ValidationError?.Length > 0)
            {
                validation.AppendLine(ChangeScreeningEvaluationRecordsMissingDoBRule?.ValidationError);
            }
            if (EnableOverallScreeningResultSetupAbr?.ValidationError?.Length > 0)
            {
                validation.AppendLine(EnableOverallScreeningResultSetupAbr?.ValidationError);
            }
            if (EnableOverallScreeningResultSetupTeoae?.ValidationError?.Length > 0)
            {
                validation.AppendLine(EnableOverallScreeningResultSetupTeoae?.ValidationError);
            }
            if (EnableOverallScreeningResultSetupDpoae?.ValidationError?.Length > 0)
            {
                validation.AppendLine(EnableOverallScreeningResultSetupDpoae?.ValidationError);
            }
            if (EnableOverallScreeningResultSetupAssr?.ValidationError?.Length > 0)
            {
                validation.AppendLine(EnableOverallScreeningResultSetupAssr?.ValidationError);
            }
            if (EnableOverallScreeningResultSetupAeps?.ValidationError?.Length > 0)
            {
                validation.AppendLine(EnableOverallScreeningResultSetupAeps?.ValidationError);
            }
            if (Sorting1Field1?.ValidationError?.Length > 0)
            {
                validation.AppendLine(Sorting1Field1?.ValidationError);
            }
            if (Sorting1Field2?.ValidationError?.Length > 0)
            {
                validation.AppendLine(Sorting1Field2?.ValidationError);
            }
            if (Sorting2Field1?.ValidationError?.Length > 0)
            {
                validation.AppendLine(Sorting2Field1?.ValidationError);
            }
            if (Sorting2Field2?.ValidationError?.Length > 0)
            {
                validation.AppendLine(Sorting2Field2?.ValidationError);
            }
            if (Sorting3Field1?.ValidationError?.Length > 0)
            {
                validation.AppendLine(Sorting3Field1?.ValidationError);
            }
            if (Sorting3Field2?.ValidationError?.Length > 0)
            {
                validation.AppendLine(Sorting3Field2?.ValidationError);
            }
            if (BarCodeFormat?.ValidationError?.Length > 0)
            {
                validation.AppendLine(BarCodeFormat?.ValidationError);
            }
            if (BarCodeNumberOfDigits?.ValidationError?.Length > 0)
            {
                validation.AppendLine(BarCodeNumberOfDigits?.ValidationError);
            }
            if (QrCodeFormatStringSeparator?.ValidationError?.Length > 0)
            {
                validation.AppendLine(QrCodeFormatStringSeparator?.ValidationError);
            }

            // AppendLine adds Environment.NewLine after each error, so a non-empty result ends
            // with a line break. A two-line Interleaved 2 of 5 message contributes both lines.
            return validation.ToString();
        }
    }

    /// <summary>
    /// This IDataErrorInfo indexer always returns null. Errors are written onto each wrapper's
    /// ValidationError, and Error aggregates them. The _isValidating flag suppresses
    /// OnPropertyChanged while validation mutates values. It is reset only at the end, so an
    /// exception thrown in between would leave change handling disabled.
    /// </summary>
    public string? this[string? columnName]
    {
        get
        {
            // This returns the template for the current rule, but only when the barcode format is
            // Interleaved 2 of 5 and a template exists. In every other case it returns null.
            string? GetMedicalRecordNumberFormatForInterleaved()
            {
                if (BarCodeFormat!.Value != Model.BarCodeFormat.Interleaved2of5)
                {
                    return null;
                }
                // A None rule is never a key in the template map, because the constructor filters
                // it out. The explicit check just returns null before the lookup.
                if (PatientIdRule == null
                    || PatientIdRule.Value == MedicalRecordTypes.None
                    || !_medicalRecordNumberTemplates.TryGetValue(PatientIdRule.Value, out var medicalRecordNumberFormat))
                {
                    return null;
                }
                return medicalRecordNumberFormat;
            }

            // Each call validates only the requested column, but several branches also reset or
            // set errors on other wrappers, such as both dates or BarCodeFormat. One column's
            // check can therefore change what Error reports for another.
            _isValidating = true;

            // The error is reset before the check so that a stale message does not outlive a
            // changed rule or value. Every branch below uses this reset-then-check order.
            if (columnName == nameof(PatientIdRegionCode) && PatientIdRegionCode != null)
            {
                PatientIdRegionCode.ValidationError = null;

                // Under any other rule the region code is not checked, so a leftover or null value
                // cannot fail here.
                if (PatientIdRule?.Value == MedicalRecordTypes.QuareVel)
                {
                    // An ID of this type requires a region code of exactly 2 characters.
                    if (PatientIdRegionCode?.Value == null
                        || PatientIdRegionCode?.Value.Length != 2)
                    {
                        PatientIdRegionCode.ValidationError = StringResources.PatientSettingsViewItemModel_QuareVelId_RegionCodeMissing;
                    }
                }
            }
            // The branch is skipped entirely while the rule wrapper is null, and in that case not
            // even the format's error is reset.
            if (columnName == nameof(PatientIdCustomizableFormat) && PatientIdRule != null && PatientIdCustomizableFormat != null)
            {
                PatientIdCustomizableFormat.ValidationError = null;

                // IsNullOrWhiteSpace treats text made only of spaces as missing, so "   " gets the
                // missing-mask message rather than the range message.
                if (PatientIdRule.Value == MedicalRecordTypes.SolronorBavaria)
                {
                    if (string.IsNullOrWhiteSpace(PatientIdCustomizableFormat?.Value))
                    {
                        PatientIdCustomizableFormat.ValidationError = StringResources.PatientSettingsViewItemModel_CustomizableMedicalRecordNumber_MaskMissing;
                    }
                    else
                    {
                        // Only '0' characters count as digits in the mask. For example, "000-0000"
                        // has 7, so a 7 fails when the range starts at 8. The range for the
                        // digit-only type comes from the constructor.
                        var numberOfDigits = 0;

                        foreach (char c in PatientIdCustomizableFormat.Value)
                        {
                            if (c == '0')
                            {
                                numberOfDigits++;
                            }
                        }

                        if (numberOfDigits < _minBarCodeNumberOfDigits || numberOfDigits > _maxBarCodeNumberOfDigits)
                        {
                            // The message is filled with the minimum first and the maximum second,
                            // the same order used for the fixed 8 and 13 below.
                            PatientIdCustomizableFormat.ValidationError =
                                string.Format(StringResources.PatientSettingsViewItemModel_CustomizableMedicalRecordNumber_MaskInvalid, _minBarCodeNumberOfDigits,
                                    _maxBarCodeNumberOfDigits);
                        }
                    }
                }

                // A rule matches at most one of these two blocks. Under any other rule the format
                // has no error, and the even-length check below finds nothing, because that check
                // requires a customizable type.
                if (PatientIdRule.Value == MedicalRecordTypes.CustomizableFormat)
                {
                    if (string.IsNullOrWhiteSpace(PatientIdCustomizableFormat?.Value))
                    {
                        PatientIdCustomizableFormat.ValidationError = StringResources.PatientSettingsViewItemModel_CustomizableMedicalRecordNumber_MaskMissing;
                    }
                    else
                    {
                        var numberOfDigits = 0;

                        foreach (char c in PatientIdCustomizableFormat.Value)
                        {
                            if (c == '0')
                            {
                                numberOfDigits++;
                            }
                        }

                        // The alphanumeric type uses a fixed range of 8–13 '0' positions instead
                        // of the configured barcode bounds.
                        if (numberOfDigits < 8 || numberOfDigits > 13)
                        {
                            PatientIdCustomizableFormat.ValidationError =
                                string.Format(StringResources.PatientSettingsViewItemModel_CustomizableMedicalRecordNumber_MaskInvalid, 8,
                                    13);
                        }
                    }
                }

                // Once the mask itself is valid, the barcode format is also checked, because an
                // odd-length template cannot be used with Interleaved 2 of 5. This sets the
                // BarCodeFormat error from here without it being validated directly.
                if (PatientIdCustomizableFormat.ValidationError == null)
                {
                    var medicalRecordNumberFormatForInterleaved = GetMedicalRecordNumberFormatForInterleaved();
                    // For example, rule CustomizableFormat, Interleaved 2 of 5 and the mask
                    // "000-000000" give nine '0' positions, which pass the 8–13 range, and a
                    // 9-character template. That is odd, so BarCodeFormat receives line one, plus
                    // line two naming the type and 9 when a display name exists.
                    if (!string.IsNullOrEmpty(medicalRecordNumberFormatForInterleaved)
                        && medicalRecordNumberFormatForInterleaved.Length % 2 != 0
                        && _dynamicMedicalRecordTypes.Contains(PatientIdRule.Value))
                    {
                        // This overwrites any BarCodeFormat error already set. When the mask later
                        // becomes even, only validating the BarCodeFormat column resets it.
                        BarCodeFormat.ValidationError = StringResources.PatientSettingsViewItemModel_Interleaved2of5_ValidationError_PatientIdFormatNotEvenNumber_Line1;
                        if (_medicalRecordTypeNameDict.TryGetValue(PatientIdRule.Value, out var bcnodKey))
                        {
                            BarCodeFormat.ValidationError += Environment.NewLine + string.Format(StringResources.PatientSettingsViewItemModel_Interleaved2of5_ValidationError_PatientIdFormatNotEvenNumber_Line2,
                                bcnodKey, medicalRecordNumberFormatForInterleaved.Length);
                        }
                    }
                }
            }

            // Several columns, such as this one, carry no rule: their branch only resets the
            // error, so a message set there elsewhere is removed whenever the column is validated.
            if (columnName == nameof(AepsSingleTestResultAggregationRule))
            {
                AepsSingleTestResultAggregationRule.ValidationError = null;
            }

            if (columnName == nameof(TodoAutoremovalRule))
            {
                TodoAutoremovalRule.ValidationError = null;
            }

            if (columnName == nameof(SingleOverallScreeningResultEvaluationMethod) && SingleOverallScreeningResultEvaluationMethod != null)
            {
                SingleOverallScreeningResultEvaluationMethod.ValidationError = null;
                if (SingleOverallScreeningResultEvaluationMethod?.Value == null)
                {
                    SingleOverallScreeningResultEvaluationMethod.ValidationError = StringResources.PatientSettingsViewItemModel_EvaluationMethod_PleaseSelect;
                }
            }

            if (columnName == nameof(ChangeOverallScreeningResults))
            {
                ChangeOverallScreeningResults.ValidationError = null;
                // Turning the option off also clears both dates and their errors. This write
                // happens during validation, which is why _isValidating blocks re-entry.
                if (!ChangeOverallScreeningResults.Value)
                {
                    ChangeScreeningEvaluationRecordsStartDate.Value = null;
                    ChangeScreeningEvaluationRecordsStartDate.ValidationError = null;

                    ChangeScreeningEvaluationRecordsEndDate.Value = null;
                    ChangeScreeningEvaluationRecordsEndDate.ValidationError = null;
                }
            }
            if (columnName == nameof(ChangeScreeningEvaluationRecordsStartDate))
            {
                ChangeScreeningEvaluationRecordsStartDate.ValidationError = null;
                // Both date errors are cleared together, because each date's range error depends
                // on the other date.
                ChangeScreeningEvaluationRecordsEndDate.ValidationError = null;
                // For example, if BeginningOfNextDay(Now) falls on day D, a start on day D or
                // later gets the future-date error, while a start on day D−1 passes this check.
                if (ChangeScreeningEvaluationRecordsStartDate?.Value != null)
                {
                    // A date counts as in the future from the start of the next day onward, so any
                    // time today is accepted.
                    if (ChangeScreeningEvaluationRecordsStartDate.Value.Value.Date >=
                        _dateTimeInformationService.BeginningOfNextDay(_dateTimeInformationService.Now).Date)
                    {
                        ChangeScreeningEvaluationRecordsStartDate.ValidationError =
                            StringResources.PatientSettingsViewItemModel_DateInFuture;
                    }
                    else if (ChangeScreeningEvaluationRecordsEndDate?.Value != null
                             && ChangeScreeningEvaluationRecordsStartDate.Value.Value.Date >
                             ChangeScreeningEvaluationRecordsEndDate.Value.Value.Date)
                    {
                        ChangeScreeningEvaluationRecordsStartDate.ValidationError =
                            StringResources.PatientSettingsViewItemModel_StartDateAfterEndDate;
                    }
                }
            }
            if (columnName == nameof(ChangeScreeningEvaluationRecordsEndDate))
            {
                // Validating the end date also clears the start date's error and does not
                // recompute it. A start date's future or order error returns only when the start
                // column is validated again.
                ChangeScreeningEvaluationRecordsStartDate.ValidationError = null;
                ChangeScreeningEvaluationRecordsEndDate.ValidationError = null;
                if (ChangeScreeningEvaluationRecordsEndDate?.Value != null)
                {
                    if (ChangeScreeningEvaluationRecordsEndDate.Value.Value.Date >=
                        _dateTimeInformationService.BeginningOfNextDay(_dateTimeInformationService.Now).Date)
                    {
                        ChangeScreeningEvaluationRecordsEndDate.ValidationError =
                            StringResources.PatientSettingsViewItemModel_DateInFuture;
                    }
                    else if (ChangeScreeningEvaluationRecordsStartDate?.Value != null
                             && ChangeScreeningEvaluationRecordsStartDate.Value.Value.Date >
                             ChangeScreeningEvaluationRecordsEndDate.Value.Value.Date)
                    {
                        ChangeScreeningEvaluationRecordsEndDate.ValidationError =
                            StringResources.PatientSettingsViewItemModel_EndDateAfterStartDate;
                    }
                }
            }

            // The five enable flags never fail validation; each branch only removes an earlier
            // message.
            if (columnName == nameof(EnableOverallScreeningResultSetupAbr))
            {
                EnableOverallScreeningResultSetupAbr.ValidationError = null;
            }
            if (columnName == nameof(EnableOverallScreeningResultSetupTeoae))
            {
                EnableOverallScreeningResultSetupTeoae.ValidationError = null;
            }
            if (columnName == nameof(EnableOverallScreeningResultSetupDpoae))
            {
                EnableOverallScreeningResultSetupDpoae.ValidationError = null;
            }
            if (columnName == nameof(EnableOverallScreeningResultSetupAssr))
            {
                EnableOverallScreeningResultSetupAssr.ValidationError = null;
            }
            if (columnName == nameof(EnableOverallScreeningResultSetupAeps))
            {
                EnableOverallScreeningResultSetupAeps.ValidationError = null;
            }
            // Each sorting column checks only its own selection, so two columns may name the same
            // patient field without an error here.
            if (columnName == nameof(Sorting1Field1))
            {
                ValidationSortingField(Sorting1Field1);
            }
            if (columnName == nameof(Sorting1Field2))
            {
                ValidationSortingField(Sorting1Field2);
            }
            if (columnName == nameof(Sorting2Field1))
            {
                ValidationSortingField(Sorting2Field1);
            }
            if (columnName == nameof(Sorting2Field2))
            {
                ValidationSortingField(Sorting2Field2);
            }
            if (columnName == nameof(Sorting3Field1))
            {
                ValidationSortingField(Sorting3Field1);
            }
            if (columnName == nameof(Sorting3Field2))
            {
                ValidationSortingField(Sorting3Field2);
            }
            if (columnName == nameof(BarCodeFormat))
            {
                BarCodeFormat.ValidationError = null;
                // Only Interleaved 2 of 5 has a rule: the current rule's template must exist and
                // have an even length. Any other format leaves this error null.
                if (BarCodeFormat.Value == Model.BarCodeFormat.Interleaved2of5)
                {
                    var medicalRecordNumberFormatForInterleaved = GetMedicalRecordNumberFormatForInterleaved();
                    if (string.IsNullOrEmpty(medicalRecordNumberFormatForInterleaved))
                    {
                        // A missing template is reported only for the customizable types. For a
                        // fixed type without a template, there is no error.
                        if (_dynamicMedicalRecordTypes.Contains(PatientIdRule.Value))
                        {
                            if (_medicalRecordTypeNameDict.TryGetValue(PatientIdRule.Value, out var bcnodKey))
                            {
                                BarCodeFormat.ValidationError = string.Format(StringResources.PatientSettingsViewItemModel_Interleaved2of5_ValidationError_PatientIdFormatNotSpecified,
                                    bcnodKey);
                            }
                            else
                            {
                                BarCodeFormat.ValidationError = StringResources.PatientSettingsViewItemModel_Interleaved2of5_ValidationError_PatientIdFormatNotSpecifiedUnnamed;
                            }
                        }
                    }
                    else if (medicalRecordNumberFormatForInterleaved.Length % 2 != 0)
                    {
                        BarCodeFormat.ValidationError = StringResources.PatientSettingsViewItemModel_Interleaved2of5_ValidationError_PatientIdFormatNotEvenNumber_Line1;
                        if (_medicalRecordTypeNameDict.TryGetValue(PatientIdRule.Value, out var bcnodKey))
                        {
                            BarCodeFormat.ValidationError += Environment.NewLine + string.Format(StringResources.PatientSettingsViewItemModel_Interleaved2of5_ValidationError_PatientIdFormatNotEvenNumber_Line2,
                                bcnodKey, medicalRecordNumberFormatForInterleaved.Length);
                        }
                    }
                }
            }
            if (columnName == nameof(BarCodeNumberOfDigits))
            {
                BarCodeNumberOfDigits.ValidationError = null;
                // Outside Interleaved 2 of 5 the count never fails, whatever value it holds.
                if (BarCodeFormat.Value == Model.BarCodeFormat.Interleaved2of5)
                {
                    if (BarCodeNumberOfDigits?.Value == null)
                    {
                        BarCodeNumberOfDigits!.ValidationError = StringResources.PatientSettingsView_Label_NumberOfDigitsNotSelected;
                    }
                    // The template is only compared once a count is chosen, so a missing count
                    // shows the not-selected message alone.
                    if (BarCodeNumberOfDigits!.ValidationError == null)
                    {
                        var medicalRecordNumberFormatForInterleaved = GetMedicalRecordNumberFormatForInterleaved();
                        if (string.IsNullOrEmpty(medicalRecordNumberFormatForInterleaved))
                        {
                            if (_dynamicMedicalRecordTypes.Contains(PatientIdRule.Value))
                            {
                                if (_medicalRecordTypeNameDict.TryGetValue(PatientIdRule.Value, out var bcnodKey))
                                {
                                    BarCodeNumberOfDigits!.ValidationError = string.Format(
                                        StringResources.PatientSettingsViewItemModel_Interleaved2of5_ValidationError_PatientIdFormatNotSpecified,
                                        bcnodKey);
                                }
                                else
                                {
                                    BarCodeNumberOfDigits!.ValidationError = StringResources.PatientSettingsViewItemModel_Interleaved2of5_ValidationError_PatientIdFormatNotSpecifiedUnnamed;
                                }
                            }
                        }
                        else if (BarCodeNumberOfDigits?.Value != medicalRecordNumberFormatForInterleaved.Length
                                 && medicalRecordNumberFormatForInterleaved.Length % 2 == 0
                                 && medicalRecordNumberFormatForInterleaved.Length >= _minBarCodeNumberOfDigits
                                 && medicalRecordNumberFormatForInterleaved.Length <= _maxBarCodeNumberOfDigits)
                        {
                            BarCodeNumberOfDigits.ValidationError = string.Format(StringResources.PatientSettingsViewItemModel_Interleaved2of5_ValidationError_PatientIdFormatLengthDoesNotMatch_Line1,
                                medicalRecordNumberFormatForInterleaved.Length);
                            if (_medicalRecordTypeNameDict.TryGetValue(PatientIdRule.Value, out var bcnodKey))
                            {
                                BarCodeNumberOfDigits.ValidationError += Environment.NewLine +
                                                                         string.Format(
                                                                             StringResources.PatientSettingsViewItemModel_Interleaved2of5_ValidationError_PatientIdFormatLengthDoesNotMatch_Line2,
                                                                             bcnodKey, medicalRecordNumberFormatForInterleaved.Length);
                            }
                        }
                    }
                }
            }
            if (columnName == nameof(QrCodeFormatStringSeparator))
            {
                QrCodeFormatStringSeparator.ValidationError = null;
            }

            // The flag is cleared on the only exit path, after the branch for the requested column
            // has written its errors.
            _isValidating = false;
            return null;
        }
    }

    /// <summary>
    /// A selected sorting field is invalid when its patient field is inactive. This requires
    /// MandatoryGroupLevels to hold a list.
    /// </summary>
    private void ValidationSortingField(StateDataType<BindableNameValueObject<string, PatientFieldNumber>?>? sortingField)
    {
        // The wrapper must be non-null. Its error is reset first, so activating the field and then
        // revalidating removes the message.
        sortingField!.ValidationError = null;
        PatientFieldNumber? selectedSortingFieldPatientFieldNumber = sortingField.Value?.Value;
        if (selectedSortingFieldPatientFieldNumber is not null)
        {
            // The first field with the selected patient field number decides the result if several
            // share it.
            var patientSettingsViewField = MandatoryGroupLevels!.Value!.FirstOrDefault(x => x.Value == selectedSortingFieldPatientFieldNumber);
            if (!(bool)patientSettingsViewField?.IsActive!)
            {
                sortingField.ValidationError = StringResources.PatientSettingsViewItemModel_PatientViewConfiguration_SelectedFieldNotActive;
            }
        }
    }

    /// <summary>
    /// Both customizable record types always share one template, derived from the current
    /// PatientIdCustomizableFormat as a mask. The old entries are removed first, so that an emptied
    /// format leaves no stale template behind.
    /// </summary>
    private void UpdateMedicalRecordNumberTemplates()
    {
        // Both dynamic types get the same template from the same mask, so the loop computes
        // identical values twice.
        foreach (var medicalRecordType in _dynamicMedicalRecordTypes)
        {
            _medicalRecordNumberTemplates.Remove(medicalRecordType);
            // CustomMask is used whatever the rule, so no random sample is involved and the result
            // is deterministic. For example, "000.000.00" becomes "XXX.XXX.XX" and then a template
            // of length 8.
            var medicalRecordNumberTemplate = GetMedicalRecordNumberTemplate(MedicalRecordNumberTypeMaskType.CustomMask, PatientIdCustomizableFormat!.Value);
            if (!string.IsNullOrEmpty(medicalRecordNumberTemplate))
            {
                _medicalRecordNumberTemplates[medicalRecordType] = medicalRecordNumberTemplate;
            }
        }
    }

    /// <summary>
    /// This only acts for Interleaved 2 of 5 with a chosen record type. The digit count is
    /// auto-filled only when the template length is even and within the allowed range. Otherwise it
    /// is cleared, so validation then reports that no number of digits is selected. For example,
    /// with a range of 8–13, a 10-character template sets 10, while 9 or 14 sets null.
    /// </summary>
    private void SelectBarCodeNumberOfDigitsToMedicalRecordNumberTemplates()
    {
        // An early return leaves the current count untouched. Switching the rule to None, or the
        // format away from Interleaved 2 of 5, keeps whatever count was set, until the separate
        // format handling replaces it.
        if (PatientIdRule == null
            || PatientIdRule.Value == MedicalRecordTypes.None
            || BarCodeFormat?.Value != Model.BarCodeFormat.Interleaved2of5)
        {
            return;
        }
        // The bounds are the same ones that validation uses for the mismatch check. An auto-filled
        // count equals the template length, so it raises no mismatch while the template is
        // unchanged.
        if (_medicalRecordNumberTemplates.TryGetValue(PatientIdRule.Value, out var medicalRecordNumberFormat)
            && medicalRecordNumberFormat.Length % 2 == 0
            && medicalRecordNumberFormat.Length >= _minBarCodeNumberOfDigits
            && medicalRecordNumberFormat.Length <= _maxBarCodeNumberOfDigits)
        {
            // If the wrapper raises a change for this assignment, OnPropertyChanged treats it as a
            // BarCodeNumberOfDigits change, which only re-raises names.
            BarCodeNumberOfDigits!.Value = medicalRecordNumberFormat.Length;
        }
        else
        {
            BarCodeNumberOfDigits!.Value = null;
        }
    }

    /// <summary>
    /// Returns null when the mask is null or empty, or when the mask type is neither of the two
    /// handled below. Otherwise it returns the template with separators removed.
    /// </summary>
    private string? GetMedicalRecordNumberTemplate(MedicalRecordNumberTypeMaskType medicalRecordNumberMaskType, string? medicalRecordNumberMask)
    {
        // This pattern defines which characters count as separators in both mask kinds. Changing
        // it changes every template length, and with it the even-length and digit-count
        // validation.
        var cleanRegex = new Regex(@"\/|\.|-| ", RegexOptions.Singleline);

        // This stays null for any mask type other than the two handled below, and null then passes
        // straight through to the return.
        string? medicalRecordNumberTemplate = null;

        // A character that is neither '0' nor a separator stays in the template and counts toward
        // its length. For example, "AB-0000" becomes "ABXXXX", of length 6, while the '0' count
        // that validation checks is only 4.
        if (medicalRecordNumberMaskType == MedicalRecordNumberTypeMaskType.CustomMask)
        {
            // In a plain mask, each '0' stands for one character position. For example, "000-000"
            // becomes "XXX-XXX" and then "XXXXXX" after cleaning.
            medicalRecordNumberTemplate = medicalRecordNumberMask?.Replace("0", "X");
        }
        else if (medicalRecordNumberMaskType == MedicalRecordNumberTypeMaskType.RegEx)
        {
            // Regex masks are turned into a template by generating one sample string that matches
            // the pattern with Fare's Xeger. Separators found in that sample are kept in place and
            // every other character becomes 'X'. For example, a pattern producing "12-3456" yields
            // "XX-XXXX", which line 1473 reduces to "XXXXXX" (length 6). The generated sample is
            // random, so for patterns with optional or variable-length parts the template length
            // can differ from call to call.
            var xeger = new Xeger(medicalRecordNumberMask)!;
            // With two separators, as in a sample "1.2.3", the aggregation below builds "X.", then
            // "X.X.", and then pads to "X.X.X". Cleaning reduces that to "XXX", of length 3.
            string randomString = xeger.Generate();

            // Each separator match is preceded by enough 'X' to reach its index, then the
            // separator itself is appended. The final PadRight covers any characters after the
            // last separator. With no separators, the result is simply 'X' repeated to the
            // sample's length.
            medicalRecordNumberTemplate = cleanRegex.Matches(randomString).Cast<Match>()
                .Aggregate(string.Empty, (s, m) => s.PadRight(m.Index, 'X') + m.Value)
                .PadRight(randomString.Length, 'X');
        }

        // Separators ('/', '.', '-', space) are stripped, so the template length counts only the
        // characters that are encoded. Its length is what the Interleaved 2 of 5 checks compare
        // against the digit count. An empty or null template is returned as null, so callers test
        // for null or empty only.
        return string.IsNullOrEmpty(medicalRecordNumberTemplate) ? null : cleanRegex.Replace(medicalRecordNumberTemplate, string.Empty);
    }
}
