/*
 * Decides whether the period in which a patient should have been screened has run out by asOfDate.
 * The period is counted from the date of birth or, when the contact has none, from the day the
 * patient record was created.
 */
using System;

using QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Patients;
using QuareVel.DataExchange.Contracts.Model;
using QuareVel.Dto.DataExchange;

using QuareVel.DataExchange.BavariaSolronor.Contracts.Model;

namespace QuareVel.DataExchange.BavariaSolronor.Services.Patients
{
    internal class BavariaSolronorPatientScreeningExpirationEvaluationService : IEvaluatePatientScreeningExpiredService
    {
        #region IEvaluatePatientScreeningExpiredService

        public bool IsExpired(ISolronorDataExchangeContext dataExchangeContext, DtoExportPatientData patientData, DateTime asOfDate)
        {
            if (dataExchangeContext == null) throw new ArgumentNullException(nameof(dataExchangeContext));
            if (patientData == null) throw new ArgumentNullException(nameof(patientData));
            if (patientData.Patient == null) throw new ArgumentNullException($"{nameof(patientData)}.{nameof(patientData.Patient)}");

            // With the missed-period option off, every patient counts as expired.
            if (dataExchangeContext.PluginOptions.UseScreeningMissedPeriod == false)
            {
                return true;
            }

            var screeningMissedPeriodInDays = dataExchangeContext.DataExchangePresetSettings.ScreeningMissedPeriodInDays;
            // A period of zero or fewer days turns expiry off, so the patient never counts as
            // expired.
            if (screeningMissedPeriodInDays < 1)
            {
                return false;
            }

            // DateOfBirth is used as stored, while the creation timestamp is cut to its date.
            var patientDateOfBirth = patientData.PatientContact?.DateOfBirth != null
                ? patientData.PatientContact.DateOfBirth.Value
                : patientData.Patient.Created.Date;

            var screeningMissedPeriod = TimeSpan.FromDays(screeningMissedPeriodInDays);
            var timeSpanSinceDateOfBirth = asOfDate.Date.Subtract(patientDateOfBirth);

            // The boundary day counts. Example: with a 10-day period, an asOfDate 10 days after
            // birth gives a 10-day span and returns true; 9 days gives false.
            return timeSpanSinceDateOfBirth >= screeningMissedPeriod;
        }

        #endregion
    }
}
