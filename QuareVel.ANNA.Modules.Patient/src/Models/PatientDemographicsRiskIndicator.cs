/*
 * Represents one patient risk indicator whose State value can be committed or reverted. The State
 * setter moves the PropertyChanged subscription from the old State object to the new one, so
 * changes inside State are re-raised here as State and IsChanged notifications. IsChanged, Commit
 * and Revert all work through the current State.
 */
using System;
using System.ComponentModel;
using DevExpress.Mvvm;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.RiskIndicatorManagement.Model;

namespace QuareVel.ANNA.Modules.Patient.Models;

public class PatientDemographicsRiskIndicator : BindableBase
{
    /// <summary>
    /// Modified and RiskIndicatorId are plain properties and raise no change notification.
    /// </summary>
    public DateTime Modified { get; set; }

    public Guid RiskIndicatorId { get; set; }
    
    public string? RiskIndicator
    {
        get => GetProperty(() => RiskIndicator);
        set => SetProperty(() => RiskIndicator, value);
    }

    public string? Description
    {
        get => GetProperty(() => Description);
        set => SetProperty(() => Description, value);
    }

    public StateDataType<RiskIndicatorValueType> State
    {
        get => GetProperty(() => State);
        set
        {
            // Unsubscribing before replacement stops a discarded State from still raising
            // notifications on this object.
            if (State != null)
            {
                State.PropertyChanged -= OnPropertyChanged;
            }
            SetProperty(() => State, value);

            if (State != null)
            {
                State.PropertyChanged += OnPropertyChanged;
            }

            // Raised after each assignment because the new State can carry a different IsChanged
            // value.
            RaisePropertyChanged(nameof(IsChanged));
        }
    }

    public int? OrderNumber
    {
        get => GetProperty(() => OrderNumber);
        set => SetProperty(() => OrderNumber, value);
    }

    public PatientDemographicsRiskIndicator(string? riskIndicator, 
                                            string? description, 
                                            Guid riskIndicatorRiskIndicatorId, 
                                            int? orderNumber)
    {
        RiskIndicatorId = riskIndicatorRiskIndicatorId;
        RiskIndicator = riskIndicator;
        Description = description;
        // New indicators start as Unknown.
        State = (StateDataType<RiskIndicatorValueType>)RiskIndicatorValueType.Unknown;
        OrderNumber = orderNumber;
    }

    /// <summary>
    /// Builds State from the original's current Value through the cast instead of assigning the
    /// original's State object; Modified is not copied.
    /// </summary>
    public PatientDemographicsRiskIndicator(PatientDemographicsRiskIndicator original)
    {
        RiskIndicatorId = original.RiskIndicatorId;
        RiskIndicator = original.RiskIndicator;
        Description = original.Description;
        State = (StateDataType<RiskIndicatorValueType>)original.State.Value;
        OrderNumber = original.OrderNumber;
    }

    /// <summary>
    /// Reports false when State is null.
    /// </summary>
    public bool IsChanged => State?.IsChanged ?? false;

    private void OnPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        // Only changes coming from the current State are re-raised as a State change, while
        // IsChanged is raised for any sender.
        if (sender == State)
        {
            RaisePropertyChanged(nameof(State));
        }

        RaisePropertyChanged(nameof(IsChanged));
    }

    public void Commit()
    {
        State.Commit();
    }

    public void Revert()
    {
        State.Revert();
    }
}
