/*
 * Turns a location management message id into display text: each known id maps to one or two
 * resource strings, and any other id falls back to the caller's default or a generic undefined
 * text. The service reports the same category id that the registration passes in, which ties
 * message ids of this category to this service.
 */
namespace QuareVel.LocationManagement.Services
{
	using AuditTrail.Contracts.Model;
	using QuareVel.LocationManagement.Model;
	using System;
	using System.Runtime.ExceptionServices;

	/// <summary>
	/// The location management message id information service.
	/// </summary>
	internal class LocationManagementMessageIdInformationService : QuareVel.Infrastructure.IProvideMessageIdInformationService
	{
		/// <summary>
		/// Gets the message category id.
		/// </summary>
		public Guid MessageCategoryId => LocationManagementMessageIds.CategoryId;

		/// <summary>
		/// Get concrete message by id or default text, if failure occurs.
		/// </summary>
		/// <param name="messageId">
		/// The message Id.
		/// </param>
		/// <returns>
		/// The <see cref="string"/>.
		/// </returns>
		public string GetMessageTextOrDefault(Guid? messageId, string defaultMessage = null)
		{
			var message = string.Empty;
			// Each case compares the given id with one known constant, and the first match wins;
			// an id that equals none of them, including an id from another category, ends up in
			// the default branch.
			switch (messageId)
			{
				case var id when LocationManagementMessageIds.ConcurrencyFailure == id:
					message = MessageIdsStringResources.LocationManagement_MessageId_ConcurrencyFailure;
					break;
				case var id when LocationManagementMessageIds.LocationTypeSaveFailedLocationTypeCodeDuplicated == id:
					// Two-line messages are built by joining both resource lines with
					// Environment.NewLine, so the caller gets a single string that spans two
					// lines.
					message = MessageIdsStringResources.LocationManagment_MessageId_LocationTypeSaveFailedLocationTypeCodeDuplicated_Line1 + Environment.NewLine + MessageIdsStringResources.LocationManagment_MessageId_LocationTypeSaveFailedLocationTypeCodeDuplicated_Line2;
					break;
				case var id when LocationManagementMessageIds.DeleteLocationFailedLocationInUseByFacility == id:
					message = MessageIdsStringResources.LocationManagment_MessageId_DeleteLocationFailedLocationInUseByFacility_Line1 + Environment.NewLine + MessageIdsStringResources.LocationManagment_MessageId_DeleteLocationFailedLocationInUseByFacility_Line2;
					break;
				case var id when LocationManagementMessageIds.GeneralDatabaseFailure == id:
					message = MessageIdsStringResources.MessageIdInformationService_MessageId_GeneralDatabaseFailure_Line1 + Environment.NewLine + MessageIdsStringResources.MessageIdInformationService_MessageId_GeneralDatabaseFailure_Line2;
					break;
				default:
					// Only a null defaultMessage selects the fallback, so an empty string passed
					// as default is returned as it is. The fallback joins two resource strings
					// directly, with no separator between them.
					message = defaultMessage ?? MessageIdsStringResources.MessageIdInformationService_MessageId_Undefined + MessageIdsStringResources.SiteAndFacilityManagementMessageIdInformationService_Undefined;
					break;
			}

			return message;
		}
	}
}
