/*
 * Base for services that build patient field configuration sets. A derived class calls the group
 * helpers in the order its fields should appear. Each call produces a configuration with a
 * translated display name, the chosen group and presence, and the next value of a running order
 * number. The counter belongs to the instance and is never reset, so every set built by one
 * instance shares one numbering sequence.
 */
using System;
using QuareVel.Infrastructure.FieldConfigurations;
using QuareVel.PatientManagement.Contracts.Services.ResourceTranslations;
using QuareVel.PatientManagement.Model.FieldConfigurations;

namespace QuareVel.ANNA.Services.Services.PatientManagement.PatientFieldConfigurations;

internal abstract class PatientFieldConfigurationSetBaseService
{
    #region fields

    /// <summary>
    /// Turns a field number into its display name. The constructor rejects null.
    /// </summary>
    protected ITranslatePatientFieldNumberToNameService FieldNumberToDisplayNameTranslationService;

    /// <summary>
    /// Starts at 0 and grows by 10 on every Get call. The first field gets 0, the second 10 and the
    /// third 20, which leaves gaps for inserting fields between them by order number.
    /// </summary>
    private int _currentFieldOrder;
        
    #endregion

    #region constructor

    protected PatientFieldConfigurationSetBaseService(ITranslatePatientFieldNumberToNameService fieldNumberToDisplayNameTranslationService)
    {
        FieldNumberToDisplayNameTranslationService = fieldNumberToDisplayNameTranslationService ?? throw new ArgumentNullException(nameof(fieldNumberToDisplayNameTranslationService));
    }

    #endregion

    /// <summary>
    /// The group helpers differ only in the group they pass to Get. Presence defaults to None when
    /// the caller omits it.
    /// </summary>
    protected FieldConfiguration<PatientFieldNumber, PatientFieldNumberGroup> GetPatientField(PatientFieldNumber field, FieldPresenceType fieldPresence = FieldPresenceType.None)
    {
        return Get(PatientFieldNumberGroup.Patient, field, fieldPresence);
    }

    protected FieldConfiguration<PatientFieldNumber, PatientFieldNumberGroup> GetMotherField(PatientFieldNumber field, FieldPresenceType fieldPresence = FieldPresenceType.None)
    {
        return Get(PatientFieldNumberGroup.Mother, field, fieldPresence);
    }

    protected FieldConfiguration<PatientFieldNumber, PatientFieldNumberGroup> GetCaregiverField(PatientFieldNumber field, FieldPresenceType fieldPresence = FieldPresenceType.None)
    {
        return Get(PatientFieldNumberGroup.Caregiver, field, fieldPresence);
    }
        
    /// <summary>
    /// The current counter value is assigned to the configuration before the counter is advanced.
    /// Calling Get is therefore not side-effect free: even a discarded result consumes an order
    /// number.
    /// </summary>
    protected FieldConfiguration<PatientFieldNumber, PatientFieldNumberGroup> Get(PatientFieldNumberGroup group, PatientFieldNumber field, FieldPresenceType fieldPresence = FieldPresenceType.None)
    {
        var fieldName = FieldNumberToDisplayNameTranslationService.Get(field);

        var fieldConfiguration = new FieldConfiguration<PatientFieldNumber, PatientFieldNumberGroup>
            {
                FieldNumber = field,
                DisplayName = fieldName,
                FieldNumberGroup = group,
                FieldPresence = fieldPresence,
                OrderNumber = _currentFieldOrder
            };

        _currentFieldOrder += 10;

        return fieldConfiguration; 
    }
}
