/*
 * Bindable row for one test tag, filled once by the constructor from its nine arguments; each
 * property setter goes through BindableBase.SetProperty, so later edits notify the view.
 */
using DevExpress.Mvvm;

namespace QuareVel.ANNA.Modules.Patient.Models;

public class PatientTestTagListItemModel : BindableBase
{
    public Guid Id
    {
        get => GetProperty(() => Id);
        set => SetProperty(() => Id, value);
    }

    /// <summary>
    /// Nullable, so a tag may carry no predefined tag reference, while Id is always set.
    /// </summary>
    public Guid? PredefinedTagId
    {
        get => GetProperty(() => PredefinedTagId);
        set => SetProperty(() => PredefinedTagId, value);
    }

    public string? Name
    {
        get => GetProperty(() => Name);
        set => SetProperty(() => Name, value);
    }

    public string? Description
    {
        get => GetProperty(() => Description);
        set => SetProperty(() => Description, value);
    }

    public DateTime? CreationDate
    {
        get => GetProperty(() => CreationDate);
        set => SetProperty(() => CreationDate, value);
    }

    public string? Examiner
    {
        get => GetProperty(() => Examiner);
        set => SetProperty(() => Examiner, value);
    }

    /// <summary>
    /// Optional byte payload whose kind is given by the Guid in AdditionalDataType; both may be
    /// null.
    /// </summary>
    public byte[]? AdditionalData
    {
        get => GetProperty(() => AdditionalData);
        set => SetProperty(() => AdditionalData, value);
    }

    public Guid? AdditionalDataType
    {
        get => GetProperty(() => AdditionalDataType);
        set => SetProperty(() => AdditionalDataType, value);
    }

    public bool IsAdditionalDataExportable
    {
        get => GetProperty(() => IsAdditionalDataExportable);
        set => SetProperty(() => IsAdditionalDataExportable, value);
    }

    /// <summary>
    /// Arguments are positional and their order differs from the property order, with examiner
    /// coming before creationDate, so callers must follow the parameter list.
    /// </summary>
    public PatientTestTagListItemModel(Guid id, Guid? predefinedTagId, string? name, string description, string examiner, DateTime? creationDate, byte[]? additionalData, Guid? additionalDataType, bool isAdditionalDataExportable)
    {
        Id = id;
        PredefinedTagId = predefinedTagId;

        Name = name;
        Description = description;
        Examiner = examiner;
        CreationDate = creationDate;
        AdditionalData = additionalData;
        AdditionalDataType = additionalDataType;
        
        IsAdditionalDataExportable = isAdditionalDataExportable;
    }
}
