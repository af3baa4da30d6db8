/*
 * Wraps one ASSR measurement preset and its configuration setting as an editable list row with
 * change tracking and validation. The constructor copies identity fields from the preset, wraps
 * Name and Description in new StateDataType values, and picks the matching entry from each
 * supplied option list for the other fields. The property setters route each field's
 * PropertyChanged events into OnPropertyChanged, which re-raises the field's own name and
 * IsChanged for bindings. Commit and Revert pass through to each non-null field. The
 * IDataErrorInfo members validate only Name and store the message on that field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using DevExpress.Mvvm;
using QuareVel.ANNA.Modules.DeviceManagement.Resources;
using QuareVel.ANNA.UserInterface.ViewModels.Contracts;
using QuareVel.ANNA.UserInterface.Models;
using UserInterfaceStringResources = QuareVel.ANNA.UserInterface.Resources.StringResources;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.InstrumentManagement.Model;
using QuareVel.InstrumentManagement.Model.Platform.QScreen.MeasurementPreset.Assr;

namespace QuareVel.ANNA.Modules.DeviceManagement.Models.Assr;

public class AssrListViewItemModel : BindableBase, IListViewItemModel, IDataErrorInfo
{
/// <summary>
/// Set only while the indexer runs. OnPropertyChanged drops every event that arrives in that
/// window, so touching Name.ValidationError during validation is not re-raised as a Name or
/// IsChanged notification.
/// </summary>
private bool _isValidating;

public DeviceType DeviceType { get; }
public Guid Id { get; }
public DateTime Created { get; }
public DateTime Modified { get; set; }

#region Name

public StateDataType<string>? Name
{
get => GetProperty(() => Name);
// The handler is removed from the outgoing wrapper before it is replaced, so a discarded wrapper
// stops forwarding events into this item. The new wrapper is then attached, and IsChanged is
// re-raised because it is computed from whichever wrappers are current. The other field properties
// below follow the same pattern.
set
{
if (Name != null)
{
Name.PropertyChanged -= this.OnPropertyChanged;
}

// DevExpress SetProperty stores the value by property name and raises PropertyChanged only when it
// differs from the stored one.
SetProperty(() => Name, value);

if (Name != null)
{
Name.PropertyChanged += this.OnPropertyChanged;
}

RaisePropertyChanged(nameof(this.IsChanged));
}
}

#endregion // Name

#region Description

public StateDataType<string>? Description
{
get => GetProperty(() => Description);
set
{
if (Description != null)
{
Description.PropertyChanged -= this.OnPropertyChanged;
}

SetProperty(() => Description, value);

if (Description != null)
{
Description.PropertyChanged += this.OnPropertyChanged;
}

RaisePropertyChanged(nameof(this.IsChanged));
}
}

#endregion // Description

#region Category

public StateDataType<BindableNameValueObject<string, ushort>>? Category
{
get => GetProperty(() => Category);
set
{
if (Category != null)
{
Category.PropertyChanged -= this.OnPropertyChanged;
}
SetProperty(() => Category, value);
if (Category != null)
{
Category.PropertyChanged += this.OnPropertyChanged;
}
RaisePropertyChanged(nameof(this.IsChanged));
}
}

#endregion // Category

#region Level

public StateDataType<BindableNameValueObject<string, ushort>>? Level
{
get => GetProperty(() => Level);
set
{
if (Level != null)
{
Level.PropertyChanged -= this.OnPropertyChanged;
}
SetProperty(() => Level, value);
if (Level != null)
{
Level.PropertyChanged += this.OnPropertyChanged;
}
RaisePropertyChanged(nameof(this.IsChanged));
}
}

#endregion // Level

#region PassCriterion

public StateDataType<BindableNameValueObject<string, ushort>>? PassCriterion
{
get => GetProperty(() => PassCriterion);
set
{
if (PassCriterion != null)
{
PassCriterion.PropertyChanged -= this.OnPropertyChanged;
}
SetProperty(() => PassCriterion, value);
if (PassCriterion != null)
{
PassCriterion.PropertyChanged += this.OnPropertyChanged;
}
RaisePropertyChanged(nameof(this.IsChanged));
}
}

#endregion // PassCriterion

#region MeasuringTime

public StateDataType<BindableNameValueObject<string, ushort>>? MeasuringTime
{
get => GetProperty(() => MeasuringTime);
set
{
if (MeasuringTime != null)
{
MeasuringTime.PropertyChanged -= this.OnPropertyChanged;
}
SetProperty(() => MeasuringTime, value);
if (MeasuringTime != null)
{
MeasuringTime.PropertyChanged += this.OnPropertyChanged;
}
RaisePropertyChanged(nameof(this.IsChanged));
}
}

#endregion // MeasuringTime

#region AutoStart

public StateDataType<BindableNameValueObject<string, bool>>? AutoStart
{
get => GetProperty(() => AutoStart);
set
{
if (AutoStart != null)
{
AutoStart.PropertyChanged -= this.OnPropertyChanged;
}
SetProperty(() => AutoStart, value);
if (AutoStart != null)
{
AutoStart.PropertyChanged += this.OnPropertyChanged;
}
RaisePropertyChanged(nameof(this.IsChanged));
}
}

#endregion // AutoStart

#region MainsFrequencyConfiguration

public StateDataType<BindableNameValueObject<string, InstrumentMainsFrequencyConfiguration>>? MainsFrequencyConfiguration
{
get => GetProperty(() => MainsFrequencyConfiguration);
set
{
if (MainsFrequencyConfiguration != null)
{
MainsFrequencyConfiguration.PropertyChanged -= this.OnPropertyChanged;
}
SetProperty(() => MainsFrequencyConfiguration, value);
if (MainsFrequencyConfiguration != null)
{
MainsFrequencyConfiguration.PropertyChanged += this.OnPropertyChanged;
}
RaisePropertyChanged(nameof(this.IsChanged));
}
}

#endregion // MainsFrequencyConfiguration

#region StimulusDuringPause

public StateDataType<BindableNameValueObject<string, bool>>? StimulusDuringPause
{
get => GetProperty(() => StimulusDuringPause);
set
{
if (StimulusDuringPause != null)
{
StimulusDuringPause.PropertyChanged -= this.OnPropertyChanged;
}
SetProperty(() => StimulusDuringPause, value);
if (StimulusDuringPause != null)
{
StimulusDuringPause.PropertyChanged += this.OnPropertyChanged;
}
RaisePropertyChanged(nameof(this.IsChanged));
}
}

#endregion // StimulusDuringPause

#region Status

public StateDataType<BindableNameValueObject<string, bool>>? Status
{
get => GetProperty(() => Status);
set
{
if (Status != null)
{
Status.PropertyChanged -= this.OnPropertyChanged;
}

SetProperty(() => Status, value);

if (Status != null)
{
Status.PropertyChanged += this.OnPropertyChanged;
}

RaisePropertyChanged(nameof(this.IsChanged));
}
}

#endregion // Status

#region IsChanged

/// <summary>
/// Computed on each read with no stored flag. A null field counts as unchanged, so fields the
/// constructor left unset never mark the row dirty. Views only learn of changes through the
/// explicit IsChanged notifications in the setters and OnPropertyChanged.
/// </summary>
public bool IsChanged =>
(this.Name?.IsChanged ?? false)
|| (this.Description?.IsChanged ?? false)
|| (this.Category?.IsChanged ?? false)
|| (this.Level?.IsChanged ?? false)
|| (this.PassCriterion?.IsChanged ?? false)
|| (this.MeasuringTime?.IsChanged ?? false)
|| (this.AutoStart?.IsChanged ?? false)
|| (this.MainsFrequencyConfiguration?.IsChanged ?? false)
|| (this.StimulusDuringPause?.IsChanged ?? false)
|| (this.Status?.IsChanged ?? false);

#endregion // IsChanged

#region IsNew

public bool IsNew
{
get => GetProperty(() => IsNew);
set => SetProperty(() => IsNew, value);
}

#endregion // IsNew

public AssrListViewItemModel(
InstrumentMeasurementPreset preset,
QScreenAssrPresetConfigurationSetting presetConfigurationSetting,
IEnumerable<BindableNameValueObject<string, ushort>> categoryOptionList,
IEnumerable<BindableNameValueObject<string, ushort>> levelList,
IEnumerable<BindableNameValueObject<string, ushort>> criterionOptions,
IEnumerable<BindableNameValueObject<string, bool>> autoStartList,
IEnumerable<BindableNameValueObject<string, InstrumentMainsFrequencyConfiguration>> mainsFrequencyConfigurationList,
IEnumerable<BindableNameValueObject<string, bool>> stimulusDuringPause,
IEnumerable<BindableNameValueObject<string, ushort>> measuringTimeOptions,
IEnumerable<BindableNameValueObject<string, bool>> statusList,
bool isNew)
{
// preset
Id = preset.Id;
Created = preset.Created;
Modified = preset.Modified;

// Assigned through the setters, so these new wrappers are subscribed to OnPropertyChanged here
// too.
Name = new StateDataType<string>(preset.Name);
Description = new StateDataType<string>(preset.Description);

// A null preset category is matched as 0, e.g. Category null picks the first option whose Value is
// 0. Null entries in the list never match, because i?.Value is then null.
Category = categoryOptionList.FirstOrDefault(i => i?.Value == (preset.Category ?? 0));

DeviceType = (DeviceType)preset.DeviceType;

// presetConfigurationSetting
if (presetConfigurationSetting != null)
{
// Without a configuration setting, Level through MeasuringTime stay null: IsChanged treats them as
// unchanged, and Commit and Revert skip them.
Level = levelList.FirstOrDefault(i => i?.Value == presetConfigurationSetting.Level);
// Like its neighbours, stays null when no criterion option matches the stored value.
PassCriterion = criterionOptions.FirstOrDefault(i => i?.Value == presetConfigurationSetting.PassCriterion);
AutoStart = autoStartList.FirstOrDefault(i => i?.Value == presetConfigurationSetting.AutoStart);
MainsFrequencyConfiguration = mainsFrequencyConfigurationList.FirstOrDefault(i => i?.Value == presetConfigurationSetting.MainsFrequencyConfiguration);
StimulusDuringPause = stimulusDuringPause.FirstOrDefault(i => i?.Value == presetConfigurationSetting.StimulusDuringPause);
MeasuringTime = measuringTimeOptions.FirstOrDefault(i => i?.Value == presetConfigurationSetting.MeasuringTime);
}

// Read from preset.IsActive outside the null check, so Status resolves even when no configuration
// setting is given.
Status = statusList.FirstOrDefault(i => i?.Value == preset.IsActive); //always update status

IsNew = isNew;
}

#region Methods

#region Commit

/// <summary>
/// Makes each non-null field's current value its new baseline, then clears IsNew last.
/// </summary>
public void Commit()
{
this.Name?.Commit();
this.Description?.Commit();
this.Category?.Commit();
this.Level?.Commit();
this.PassCriterion?.Commit();
this.MeasuringTime?.Commit();
this.AutoStart?.Commit();
this.MainsFrequencyConfiguration?.Commit();
this.StimulusDuringPause?.Commit();
this.Status?.Commit();
this.IsNew = false;
}

#endregion // Commit

#region Revert

/// <summary>
/// Restores each non-null field to its last committed value. IsNew is left alone, so a new row
/// stays new after reverting.
/// </summary>
public void Revert()
{
this.Name?.Revert();
this.Description?.Revert();
this.Category?.Revert();
this.Level?.Revert();
this.PassCriterion?.Revert();
this.MeasuringTime?.Revert();
this.AutoStart?.Revert();
this.MainsFrequencyConfiguration?.Revert();
this.StimulusDuringPause?.Revert();
this.Status?.Revert();
}

#endregion // Revert

#region OnPropertyChanged

/// <summary>
/// Maps the sender back to the property that holds it by reference comparison and re-raises that
/// property's name, so bindings see nested value changes through this item. IsChanged is raised for
/// every event that is not dropped, including one from a sender that matches no field.
/// </summary>
private void OnPropertyChanged(object? sender, PropertyChangedEventArgs e)
{
if (this._isValidating) return;

if (sender == this.Name)
RaisePropertyChanged(nameof(this.Name));
else if (sender == this.Description)
RaisePropertyChanged(nameof(this.Description));
else if (sender == this.Category)
RaisePropertyChanged(nameof(this.Category));
else if (sender == this.Level)
RaisePropertyChanged(nameof(this.Level));
else if (sender == this.PassCriterion)
RaisePropertyChanged(nameof(this.PassCriterion));
else if (sender == this.MeasuringTime)
RaisePropertyChanged(nameof(this.MeasuringTime));
else if (sender == this.AutoStart)
RaisePropertyChanged(nameof(this.AutoStart));
else if (sender == this.MainsFrequencyConfiguration)
RaisePropertyChanged(nameof(this.MainsFrequencyConfiguration));
else if (sender == this.StimulusDuringPause)
RaisePropertyChanged(nameof(this.StimulusDuringPause));
else if (sender == this.Status)
RaisePropertyChanged(nameof(this.Status));

RaisePropertyChanged(nameof(this.IsChanged));
}

#endregion // OnPropertyChanged

            #endregion // Methods

            #region IDataErrorInfo

            #region IDataErrorInfo Properties

            #region Error

            /// <summary>
            /// Reports only Name's stored ValidationError, which the indexer sets. It returns an
            /// empty string, not null, when there is none, and any message ends with a line break
            /// from AppendLine.
            /// </summary>
            public string? Error
            {
	            get
	            {
		            var messages = new StringBuilder();

		            if (this.Name?.ValidationError?.Length > 0)
		            {
			            messages.AppendLine(this.Name?.ValidationError);
		            }

		            return messages.ToString();
	            }
            }

            #endregion // Error

            #region Indexer

			/// <summary>
			/// Always returns null. The result of checking Name is written to Name.ValidationError,
			/// where Error reads it back. Only the "Name" column is checked; any other column just
			/// toggles the validating flag.
			/// </summary>
			public string? this[string columnName]
            {
				get
				{
					this._isValidating = true;

					switch (columnName)
					{
						case "Name":
                            if (this.Name != null)
                            {
                                // Cleared first so that a name corrected since the last check
                                // loses its old message.
                                this.Name.ValidationError = null;
                                // Null and empty both fail, e.g. Value "" yields the Name label, a
                                // space, then the field-is-invalid text. A whitespace-only name
                                // passes.
                                if (string.IsNullOrEmpty(this.Name.Value))
							    {
                                    this.Name.ValidationError = StringResources.Abr_Name_LayoutItem_Label
                                                                + " "
                                                                + UserInterfaceStringResources.Settings_Validation_FieldIsInvalid_MessageBox_Text;
							    }
                            }
							break;
					}
	  
					this._isValidating = false;
	  
					return null;
				}
            }

            #endregion // Indexer

            #endregion // IDataErrorInfo Properties

            #endregion // IDataErrorInfo
}
