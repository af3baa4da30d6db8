using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

using QuareVel.ANNA.Modules.AuditTrail.Resources;
using QuareVel.AuditTrail.Contracts.Model;

namespace QuareVel.ANNA.Modules.AuditTrail.Converters
{
    /// <summary>
    /// Maps a session origin id to a localized label for the origin column.
    /// </summary>
    public class AuditTrailSessionOriginIdToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A value that is not a Guid, or is null, yields null rather than the "not available"
            // label.
            Guid? s = value as Guid?;
            if (s == null) return null;

            // Each known origin signature maps to its own text; comparisons run in order and the
            // first equal one returns.
            if (s == AuditTrailSignatures.SessionOriginDefault) return StringResources.AuditTrailSessionOriginIdToStringConverter_Convert_ApplicationOperation;
            if (s == AuditTrailSignatures.SessionOriginUserLogin) return StringResources.AuditTrailSessionOriginIdToStringConverter_Convert_UserLogin;
            if (s == AuditTrailSignatures.SessionOriginUserLogoff) return StringResources.AuditTrailSessionOriginIdToStringConverter_Convert_UserLogoff;
            if (s == AuditTrailSignatures.SessionOriginModuleNavigation) return StringResources.AuditTrailSessionOriginIdToStringConverter_Convert_ModuleNavigation;
            if (s == AuditTrailSignatures.SessionOriginDeviceConnection) return StringResources.AuditTrailSessionOriginIdToStringConverter_Convert_DeviceConnection;
            if (s == AuditTrailSignatures.SessionOriginDataExchangeEspExecution) return StringResources.AuditTrailSessionOriginIdToStringConverter_Convert_DataExchangeEsp;
            if (s == AuditTrailSignatures.SessionOriginDataExchangeXmlExecution) return StringResources.AuditTrailSessionOriginIdToStringConverter_Convert_DataExchangeXml;
            // The result-set store import origin is labeled as device synchronization.
            if (s == AuditTrailSignatures.SessionOriginDataExchangeResultSetStoreImport) return StringResources.AuditTrailSessionOriginIdToStringConverter_Convert_DeviceSynchronization;
            if (s == AuditTrailSignatures.SessionChangeAuditTrailConfiguration) return StringResources.AuditTrailSessionOriginIdToStringConverter_Convert_SessionChangeAuditTrailConfiguration;
            if (s == AuditTrailSignatures.SessionOriginRecoveryConsoleRecoveryExecution) return StringResources.AuditTrailSessionOriginIdToStringConverter_Convert_RecoveryConsole;
            if (s == AuditTrailSignatures.SessionOriginApplicationClosed) return StringResources.AuditTrailSessionOriginIdToStringConverter_Convert_ApplicationClosed;
            if (s == AuditTrailSignatures.SessionOriginDataExchangeHiTrackExecution) return StringResources.AuditTrailSessionOriginIdToStringConverter_Convert_HiTrackExecution;
            // Maintenance and update origins each have a dedicated label so one-off maintenance
            // runs stay identifiable in the list.
            if (s == AuditTrailSignatures.Maintenance26563) return StringResources.AuditTrailSessionOriginIdToStringConverter_Convert_Maintenance26563;
            if (s == AuditTrailSignatures.MaintenanceFixEnhancedScreeningPresets) return StringResources.AuditTrailSessionOriginIdToStringConverter_Convert_MaintenanceFixEnhancedScreeningPresets;
            if (s == AuditTrailSignatures.MaintenanceSeedNewJobMaintenancePermission) return StringResources.AuditTrailSessionOriginIdToStringConverter_Convert_MaintenanceNewJobMaintenancePermission;
            if (s == AuditTrailSignatures.UpdateSolronorBavariaMrnType) return StringResources.AuditTrailSessionOriginIdToStringConverter_Convert_UpdateSolronorBavariaMrnType;
            // Any Guid that matches no known signature falls back to the localized "not available"
            // text.
            return StringResources.AuditTrailSessionOriginIdToStringConverter_Convert_NA;
        }

        /// <summary>
        /// One-way display converter; the value is passed back unchanged.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
