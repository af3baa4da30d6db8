/*
 * Builds the message hub summary for the access permission seeding jobs from the outcome value
 * reported for each one. The switch covers twelve jobs, each with a success value and a failure
 * value. Convert turns each value into a summary entity: Text is that job's localised title,
 * Description is the localised outcome, and the Successful flag records the outcome. Every entity
 * is tagged with the maintenance source, and values outside those listed are rejected with an
 * exception.
 */
using QuareVel.ANNA.Dto.ProfileManagement.Maintenance;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.ANNA.Application.MessageHub.Model;
using System;
using QuareVel.ANNA.Application.Resources;

namespace QuareVel.ANNA.Application.MessageHub.Services.ProfileManagement;

public class SeedNewAccessPermissionSummaryConverterService : IConvertSourceSummaryService<SeedNewAccessPermissionSummary, MessageHubSummaryEntity>
{
 #region Public methods
 /// <summary>
 /// The summary returned depends on the value of summary. The two arms for each job share one title
 /// resource and split on outcome. Example: SeedQScreenAddPatientFailed yields Text from
 /// SeedNewAccessPermissionSummary_SeedQScreenAddPatient_JobTitleText, Description from the
 /// matching _Failed resource, and Successful false. SeedQScreenAddPatientSuccessfully keeps the
 /// same Text but takes the _Successfully description and true. Each call creates a new entity.
 /// </summary>
 public MessageHubSummaryEntity Convert(SeedNewAccessPermissionSummary summary, 
  object data)
 {
  // A new member of SeedNewAccessPermissionSummary needs its own arm here; without one, converting
  // it throws ArgumentOutOfRangeException carrying the parameter name and the value that failed to
  // match. The execute maintenance permission converter instead returns null for unmatched values.
  // Some pairs list success first and some list failure first, which has no effect because each
  // arm matches a single constant.
  return summary switch
  {
   SeedNewAccessPermissionSummary.SeedRunMaintenanceJobsFailed =>
    new MessageHubSummaryEntity
    {
     Source = AnnaMessageSource.Maintenance,
     Text = StringResources.SeedNewAccessPermissionSummary_SeedRunMaintenanceJobs_JobTitleText,
     Description = StringResources.SeedNewAccessPermissionSummary_SeedRunMaintenanceJobsSuccessfully_Failed,
     Successful = false
    },

   SeedNewAccessPermissionSummary.SeedRunMaintenanceJobsSuccessfully =>
    new MessageHubSummaryEntity
    {
     Source = AnnaMessageSource.Maintenance,
     Text = StringResources.SeedNewAccessPermissionSummary_SeedRunMaintenanceJobs_JobTitleText,
     Description = StringResources.SeedNewAccessPermissionSummary_SeedRunMaintenanceJobsSuccessfully_Successfully,
     Successful = true
    },
   SeedNewAccessPermissionSummary.SeedSplitAddAndEditPatientFailed =>
    new MessageHubSummaryEntity
    {
     Source = AnnaMessageSource.Maintenance,
     Text = StringResources.SeedNewAccessPermissionSummary_SeedSplitAddAndEditPatient_JobTitleText,
     Description = StringResources.SeedNewAccessPermissionSummary_SeedSplitAddAndEditPatientSuccessfully_Failed,
     Successful = false
    },

   SeedNewAccessPermissionSummary.SeedSplitAddAndEditPatientSuccessfully =>
    new MessageHubSummaryEntity
    {
     Source = AnnaMessageSource.Maintenance,
     Text = StringResources.SeedNewAccessPermissionSummary_SeedSplitAddAndEditPatient_JobTitleText,
     Description = StringResources.SeedNewAccessPermissionSummary_SeedSplitAddAndEditPatientSuccessfully_Successfully,
     Successful = true
    },
   SeedNewAccessPermissionSummary.SeedEditAuditTrailConfigurationFailed =>
    new MessageHubSummaryEntity
    {
     Source = AnnaMessageSource.Maintenance,
     Text = StringResources.SeedNewAccessPermissionSummary_SeedEditAuditTrailConfiguration_JobTitleText,
     Description = StringResources.SeedNewAccessPermissionSummary_SeedEditAuditTrailConfiguration_Failed,
     Successful = false
    },

   SeedNewAccessPermissionSummary.SeedEditAuditTrailConfigurationSuccessfully =>
    new MessageHubSummaryEntity
    {
     Source = AnnaMessageSource.Maintenance,
     Text = StringResources.SeedNewAccessPermissionSummary_SeedEditAuditTrailConfiguration_JobTitleText,
     Description = StringResources.SeedNewAccessPermissionSummary_SeedEditAuditTrailConfiguration_Successfully,
     Successful = true
    },
   SeedNewAccessPermissionSummary.SeedQScreenAllowEnhancedScreeningFailed =>
    new MessageHubSummaryEntity
    {
     Source = AnnaMessageSource.Maintenance,
     Text = StringResources.SeedNewAccessPermissionSummary_SeedQScreenAllowEnhancedScreening_JobTitleText,
     Description = StringResources.SeedNewAccessPermissionSummary_SeedQScreenAllowEnhancedScreening_Failed,
     Successful = false
    },

   SeedNewAccessPermissionSummary.SeedQScreenAllowEnhancedScreeningSuccessfully =>
    new MessageHubSummaryEntity
    {
     Source = AnnaMessageSource.Maintenance,
     Text = StringResources.SeedNewAccessPermissionSummary_SeedQScreenAllowEnhancedScreening_JobTitleText,
     Description = StringResources.SeedNewAccessPermissionSummary_SeedQScreenAllowEnhancedScreening_Successfully,
     Successful = true
    },

   SeedNewAccessPermissionSummary.SeedQScreenAddPatientFailed =>
    new MessageHubSummaryEntity
    {
     Source = AnnaMessageSource.Maintenance,
     Text = StringResources.SeedNewAccessPermissionSummary_SeedQScreenAddPatient_JobTitleText,
     Description = StringResources.SeedNewAccessPermissionSummary_SeedQScreenAddPatient_Failed,
     Successful = false
    },

   SeedNewAccessPermissionSummary.SeedQScreenAddPatientSuccessfully =>
    new MessageHubSummaryEntity
    {
     Source = AnnaMessageSource.Maintenance,
     Text = StringResources.SeedNewAccessPermissionSummary_SeedQScreenAddPatient_JobTitleText,
     Description = StringResources.SeedNewAccessPermissionSummary_SeedQScreenAddPatient_Successfully,
     Successful = true
    },

   SeedNewAccessPermissionSummary.SeedQScreenEditPatientsWithoutTestsFailed =>
    new MessageHubSummaryEntity
    {
     Source = AnnaMessageSource.Maintenance,
     Text = StringResources.SeedNewAccessPermissionSummary_SeedQScreenEditPatientsWithoutTests_JobTitleText,
     Description = StringResources.SeedNewAccessPermissionSummary_SeedQScreenEditPatientsWithoutTests_Failed,
     Successful = false
    },

   SeedNewAccessPermissionSummary.SeedQScreenEditPatientsWithoutTestsSuccessfully =>
    new MessageHubSummaryEntity
    {
     Source = AnnaMessageSource.Maintenance,
     Text = StringResources.SeedNewAccessPermissionSummary_SeedQScreenEditPatientsWithoutTests_JobTitleText,
     Description = StringResources.SeedNewAccessPermissionSummary_SeedQScreenEditPatientsWithoutTests_Successfully,
     Successful = true
    },
   SeedNewAccessPermissionSummary.SeedSentieroEditPatientsWithoutTestsFailed =>
    new MessageHubSummaryEntity
    {
     Source = AnnaMessageSource.Maintenance,
     Text = StringResources.SeedNewAccessPermissionSummary_SeedSentieroEditPatientsWithoutTests_JobTitleText,
     Description = StringResources.SeedNewAccessPermissionSummary_SeedSentieroEditPatientsWithoutTests_Failed,
     Successful = false
    },

   SeedNewAccessPermissionSummary.SeedSentieroEditPatientsWithoutTestsSuccessfully =>
    new MessageHubSummaryEntity
    {
     Source = AnnaMessageSource.Maintenance,
     Text = StringResources.SeedNewAccessPermissionSummary_SeedSentieroEditPatientsWithoutTests_JobTitleText,
     Description = StringResources.SeedNewAccessPermissionSummary_SeedSentieroEditPatientsWithoutTests_Successfully,
     Successful = true
    },

   SeedNewAccessPermissionSummary.SeedSentieroAddPatientFailed =>
    new MessageHubSummaryEntity
    {
     Source = AnnaMessageSource.Maintenance,
     Text = StringResources.SeedNewAccessPermissionSummary_SeedSentieroAddPatient_JobTitleText,
     Description = StringResources.SeedNewAccessPermissionSummary_SeedSentieroAddPatient_Failed,
     Successful = false
    },

   SeedNewAccessPermissionSummary.SeedSentieroAddPatientSuccessfully =>
    new MessageHubSummaryEntity
    {
     Source = AnnaMessageSource.Maintenance,
     Text = StringResources.SeedNewAccessPermissionSummary_SeedSentieroAddPatient_JobTitleText,
     Description = StringResources.SeedNewAccessPermissionSummary_SeedSentieroAddPatient_Successfully,
     Successful = true
    },
   SeedNewAccessPermissionSummary.SeedAlgoAddPatientFailed =>
    new MessageHubSummaryEntity
    {
     Source = AnnaMessageSource.Maintenance,
     Text = StringResources.SeedNewAccessPermissionSummary_SeedAlgoAddPatient_JobTitleText,
     Description = StringResources.SeedNewAccessPermissionSummary_SeedAlgoAddPatient_Failed,
     Successful = false
    },

   SeedNewAccessPermissionSummary.SeedAlgoAddPatientSuccessfully =>
    new MessageHubSummaryEntity
    {
     Source = AnnaMessageSource.Maintenance,
     Text = StringResources.SeedNewAccessPermissionSummary_SeedAlgoAddPatient_JobTitleText,
     Description = StringResources.SeedNewAccessPermissionSummary_SeedAlgoAddPatient_Successfully,
     Successful = true
    },

   SeedNewAccessPermissionSummary.SeedAlgoEditPatientsWithoutTestsFailed =>
    new MessageHubSummaryEntity
    {
     Source = AnnaMessageSource.Maintenance,
     Text = StringResources.SeedNewAccessPermissionSummary_SeedAlgoEditPatientsWithoutTests_JobTitleText,
     Description = StringResources.SeedNewAccessPermissionSummary_SeedAlgoEditPatientsWithoutTests_Failed,
     Successful = false
    },

   SeedNewAccessPermissionSummary.SeedAlgoEditPatientsWithoutTestsSuccessfully =>
    new MessageHubSummaryEntity
    {
     Source = AnnaMessageSource.Maintenance,
     Text = StringResources.SeedNewAccessPermissionSummary_SeedAlgoEditPatientsWithoutTests_JobTitleText,
     Description = StringResources.SeedNewAccessPermissionSummary_SeedAlgoEditPatientsWithoutTests_Successfully,
     Successful = true
    },
   SeedNewAccessPermissionSummary.QScreenSeedAllowUsageOfPhotoCameraSuccessfully =>
    new MessageHubSummaryEntity
    {
     Source = AnnaMessageSource.Maintenance,
     Text = StringResources.SeedNewAccessPermissionSummary_QScreenSeedAllowUsageOfPhotoCamera_JobTitleText,
     Description = StringResources.SeedNewAccessPermissionSummary_QScreenSeedAllowUsageOfPhotoCamera_Successfully,
     Successful = true
    },

   SeedNewAccessPermissionSummary.QScreenSeedAllowUsageOfPhotoCameraFailed =>
    new MessageHubSummaryEntity
    {
     Source = AnnaMessageSource.Maintenance,
     Text = StringResources.SeedNewAccessPermissionSummary_QScreenSeedAllowUsageOfPhotoCamera_JobTitleText,
     Description = StringResources.SeedNewAccessPermissionSummary_QScreenSeedAllowUsageOfPhotoCameraSuccessfully_Failed,
     Successful = false
    },

   SeedNewAccessPermissionSummary.QScreenSeedAllowUseOfQrAndBarcodeScannerSuccessfully =>
    new MessageHubSummaryEntity
    {
     Source = AnnaMessageSource.Maintenance,
     Text = StringResources.SeedNewAccessPermissionSummary_QScreenUseQrAndBarCodeScanner_JobTitleText,
     Description = StringResources.SeedNewAccessPermissionSummary_QScreenUseQrAndBarCodeScanner_Successfully,
     Successful = true
    },

   SeedNewAccessPermissionSummary.QScreenSeedAllowUseOfQrAndBarcodeScannerFailed =>
    new MessageHubSummaryEntity
    {
     Source = AnnaMessageSource.Maintenance,
     Text = StringResources.SeedNewAccessPermissionSummary_QScreenUseQrAndBarCodeScanner_JobTitleText,
     Description = StringResources.SeedNewAccessPermissionSummary_QScreenUseQrAndBarCodeScanner_Failed,
     Successful = false
    },

   _ => throw new ArgumentOutOfRangeException(nameof(summary),
    summary,
    null)
  };
 }
 #endregion
}
