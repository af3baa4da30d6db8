/*
 * Maps a session's origin identifier to a localized description of what started the session, such
 * as login, logoff, module navigation, device connection, data exchange runs, configuration
 * changes, recovery, application close or one of several maintenance tasks. Known identifiers are
 * compared in turn, and the first match returns its resource string. An unmatched Guid yields the
 * not-available text, while null or a non-Guid value yields null. ConvertBack is a pass-through.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

using QuareVel.ANNA.Modules.AuditTrail.Resources;
using QuareVel.AuditTrail.Contracts.Model;

namespace QuareVel.ANNA.Modules.AuditTrail.Converters
{
    public class AuditTrailSessionOriginIdToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The as-cast to Guid? gives null both for a null value and for a boxed value of any
            // other type, so both reach the early return.
            Guid? originId = value as Guid?;
            if (originId == null) return null;

            // These are lifted Guid? equality checks tried top to bottom, so if two signature
            // constants ever shared a value, the earlier line would win.
            if (originId == AuditTrailSignatures.SessionOriginDefault) return StringResources.AuditTrailSessionOriginIdToStringConverter_Convert_ApplicationOperation;
            if (originId == AuditTrailSignatures.SessionOriginUserLogin) return StringResources.AuditTrailSessionOriginIdToStringConverter_Convert_UserLogin;
            if (originId == AuditTrailSignatures.SessionOriginUserLogoff) return StringResources.AuditTrailSessionOriginIdToStringConverter_Convert_UserLogoff;
            if (originId == AuditTrailSignatures.SessionOriginModuleNavigation) return StringResources.AuditTrailSessionOriginIdToStringConverter_Convert_ModuleNavigation;
            if (originId == AuditTrailSignatures.SessionOriginDeviceConnection) return StringResources.AuditTrailSessionOriginIdToStringConverter_Convert_DeviceConnection;
            if (originId == AuditTrailSignatures.SessionOriginDataExchangeEspExecution) return StringResources.AuditTrailSessionOriginIdToStringConverter_Convert_DataExchangeEsp;
            if (originId == AuditTrailSignatures.SessionOriginDataExchangeXmlExecution) return StringResources.AuditTrailSessionOriginIdToStringConverter_Convert_DataExchangeXml;
            // The result-set store import origin is displayed with the device-synchronization
            // text, not a text of its own.
            if (originId == AuditTrailSignatures.SessionOriginDataExchangeResultSetStoreImport) return StringResources.AuditTrailSessionOriginIdToStringConverter_Convert_DeviceSynchronization;
            if (originId == AuditTrailSignatures.SessionChangeAuditTrailConfiguration) return StringResources.AuditTrailSessionOriginIdToStringConverter_Convert_SessionChangeAuditTrailConfiguration;
            if (originId == AuditTrailSignatures.SessionOriginRecoveryConsoleRecoveryExecution) return StringResources.AuditTrailSessionOriginIdToStringConverter_Convert_RecoveryConsole;
            if (originId == AuditTrailSignatures.SessionOriginApplicationClosed) return StringResources.AuditTrailSessionOriginIdToStringConverter_Convert_ApplicationClosed;
            if (originId == AuditTrailSignatures.SessionOriginDataExchangeHiTrackExecution) return StringResources.AuditTrailSessionOriginIdToStringConverter_Convert_HiTrackExecution;
            if (originId == AuditTrailSignatures.Maintenance26563) return StringResources.AuditTrailSessionOriginIdToStringConverter_Convert_Maintenance26563;
            if (originId == AuditTrailSignatures.MaintenanceFixEnhancedScreeningPresets) return StringResources.AuditTrailSessionOriginIdToStringConverter_Convert_MaintenanceFixEnhancedScreeningPresets;
            if (originId == AuditTrailSignatures.MaintenanceSeedNewJobMaintenancePermission) return StringResources.AuditTrailSessionOriginIdToStringConverter_Convert_MaintenanceNewJobMaintenancePermission;
            if (originId == AuditTrailSignatures.UpdateSolronorBavariaMrnType) return StringResources.AuditTrailSessionOriginIdToStringConverter_Convert_UpdateSolronorBavariaMrnType;
            // Reached for any Guid not listed above, including origins added to
            // AuditTrailSignatures without a matching line here, so such sessions show the
            // not-available text rather than null.
            return StringResources.AuditTrailSessionOriginIdToStringConverter_Convert_NA;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
