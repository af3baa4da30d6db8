/*
 * Holds a set of patient search fields as bindable properties; each setter goes through
 * BindableBase.SetProperty, which raises change notification for bound views. The text, date and
 * result fields are nullable, so each can stay empty.
 */
using DevExpress.Mvvm;
using QuareVel.AudiologyTestManagement.Model.Enums;

namespace QuareVel.ANNA.Modules.Patient.Models;

public class PatientSearchItemModel : BindableBase
{
    public string? PatientRecordNumber
    {
        get => GetProperty(() => PatientRecordNumber);
        set => SetProperty(() => PatientRecordNumber, value);
    }

    public string? LastName
    {
        get => GetProperty(() => LastName);
        set => SetProperty(() => LastName, value);
    }

    public string? FirstName
    {
        get => GetProperty(() => FirstName);
        set => SetProperty(() => FirstName, value);
    }

    public DateTime? DoB
    {
        get => GetProperty(() => DoB);
        set => SetProperty(() => DoB, value);
    }

    public DateTime? TestDate
    {
        get => GetProperty(() => TestDate);
        set => SetProperty(() => TestDate, value);
    }

    public AudiologyTestResult? TestResult
    {
        get => GetProperty(() => TestResult);
        set => SetProperty(() => TestResult, value);
    }

    /// <summary>
    /// Reads false until set, since GetProperty returns the type's default for a property never
    /// assigned.
    /// </summary>
    public bool RiskPatientsOnly
    {
        get => GetProperty(() => RiskPatientsOnly);
        set => SetProperty(() => RiskPatientsOnly, value);
    }
}
