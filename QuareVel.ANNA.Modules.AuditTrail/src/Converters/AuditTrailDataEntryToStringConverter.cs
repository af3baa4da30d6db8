/*
 * Formats an AuditTrailDataEntry for display as its entity name, followed by a localized role
 * label in parentheses when its sub-entity identifier matches a known person or primary-address
 * identifier. ConvertBack passes values through unchanged.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

using QuareVel.ANNA.Modules.AuditTrail.Resources;
using QuareVel.AuditTrail.Contracts.Model;

namespace QuareVel.ANNA.Modules.AuditTrail.Converters
{

    public class AuditTrailDataEntryToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            AuditTrailDataEntry dataEntry = value as AuditTrailDataEntry;
            // Null, or any object that is not an AuditTrailDataEntry, yields null, so the bound
            // element shows nothing.
            if (dataEntry == null) return null;

            String entityName = dataEntry.EntityName;
            // A null SubEntity matches none of the comparisons below and falls through to the bare
            // entity name.
            Guid? subEntity = dataEntry.SubEntity;
            if (subEntity == AuditTrailSignatures.DataEntrySubEntityPatient) return entityName + " (" + StringResources.AuditTrailDataEntryToStringConverter_Patient + ")";
            if (subEntity == AuditTrailSignatures.DataEntrySubEntityMother) return entityName + " (" + StringResources.AuditTrailDataEntryToStringConverter_Mother + ")";
            if (subEntity == AuditTrailSignatures.DataEntrySubEntityCaregiver) return entityName + " (" + StringResources.AuditTrailDataEntryToStringConverter_Caregiver + ")";
            if (subEntity == AuditTrailSignatures.DataEntrySubEntityPediatrician) return entityName + " (" + StringResources.AuditTrailDataEntryToStringConverter_Pediatrician + ")";
            if (subEntity == AuditTrailSignatures.DataEntrySubEntityAudiologist) return entityName + " (" + StringResources.AuditTrailDataEntryToStringConverter_Audiologist + ")";
            // Primary-address sub-entities reuse the label of their person, so a patient's address
            // displays exactly like the patient entry: the same name with the same patient label.
            if (subEntity == AuditTrailSignatures.DataEntrySubEntityPatientPrimaryAddress) return entityName + " (" + StringResources.AuditTrailDataEntryToStringConverter_Patient + ")";
            if (subEntity == AuditTrailSignatures.DataEntrySubEntityMotherPrimaryAddress) return entityName + " (" + StringResources.AuditTrailDataEntryToStringConverter_Mother + ")";
            if (subEntity == AuditTrailSignatures.DataEntrySubEntityCaregiverPrimaryAddress) return entityName + " (" + StringResources.AuditTrailDataEntryToStringConverter_Caregiver + ")";
            if (subEntity == AuditTrailSignatures.DataEntrySubEntityPediatricianPrimaryAddress) return entityName + " (" + StringResources.AuditTrailDataEntryToStringConverter_Pediatrician + ")";
            // Any unmatched identifier yields the entity name alone, with no parentheses.
            return entityName;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The display text cannot be mapped back to an entry, so the value is returned
            // unchanged.
            return value;
        }
    }
}
