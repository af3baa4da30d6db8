/*
 * Maps race-type message ids to display text for this message category, falling back to a supplied
 * default or to a generic undefined text.
 */
using System;
using QuareVel.Infrastructure;
using QuareVel.PatientManagement.Model;

namespace QuareVel.PatientManagement.Services;

internal class PatientManagementRaceTypeMessageIdInformationService : IProvideMessageIdInformationService
{
	public Guid MessageCategoryId => PatientManagementRaceTypeMessageIds.CategoryId;

	public string GetMessageTextOrDefault(Guid? messageId, string defaultMessage = null)
	{
		// Checked in order: a duplicated race-type code and a general database failure each join
		// two resource lines with Environment.NewLine, and a concurrency failure gives one line.
		// Any other id, including null, returns defaultMessage, or when that is null the two
		// undefined texts joined with no separator.
		return ((messageId == PatientManagementRaceTypeMessageIds.RaceTypeSaveFailedRaceTypeCodeDuplicated) ? (MessageIdsStringResources.PatientManagmentRaceType_MessageId_RaceTypeSaveFailedRaceTypeCodeDuplicated_Line1 + Environment.NewLine + MessageIdsStringResources.PatientManagmentRaceType_MessageId_RaceTypeSaveFailedRaceTypeCodeDuplicated_Line2) : ((messageId == PatientManagementRaceTypeMessageIds.GeneralDatabaseFailure) ? (MessageIdsStringResources.MessageIdInformationService_MessageId_GeneralDatabaseFailure_Line1 + Environment.NewLine + MessageIdsStringResources.MessageIdInformationService_MessageId_GeneralDatabaseFailure_Line2) : ((!(messageId == PatientManagementRaceTypeMessageIds.ConcurrencyFailure)) ? (defaultMessage ?? (MessageIdsStringResources.MessageIdInformationService_MessageId_Undefined + MessageIdsStringResources.PatientManagementMessageIdInformationService_MessageId_Undefined)) : MessageIdsStringResources.PatientManagementMessageIdInformationService_MessageId_ConcurrencyFailure)));
	}
}
