/*
 * Turns each Algo3I device data synchronization message, a category paired with a text and a
 * timestamp, into a message hub entity for display. The category picks an icon, which is
 * serialized to bytes, and a headline from the resource strings. The headline becomes the entity's
 * category and is put in front of the message text. The timestamp passes through unchanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using QuareVel.ANNA.Application.MessageHub.Model;
using QuareVel.ANNA.Application.Resources;
using StringResources = QuareVel.ANNA.Application.Resources.StringResources;
using QuareVel.ANNA.UserInterface.Resources;
using QuareVel.Algo3I.Contracts.Model;
using QuareVel.Messaging.Contracts.Services;

namespace QuareVel.ANNA.Application.MessageHub.Services.DeviceSynchronization
{
	/// <summary>
	/// Holds no fields, so one instance can serve any number of calls to Get.
	/// </summary>
	public class Algo3IDeviceDataSynchronizationCategoryConverterService
		: IConvertMessageCategoryService<Algo3IDeviceDataSynchronizationCategory, MessageHubMessageEntity>
	{
		/// <summary>
		/// Converts the messages one by one with LINQ's Select, so the icon bytes and headline are
		/// built as the result is enumerated, not when Get returns.
		/// </summary>
		public IEnumerable<MessageHubMessageEntity> Get(
			IMessagingService<Algo3IDeviceDataSynchronizationCategory> containerContent
		) => containerContent.Select((item) =>
		{
			// Each item splits into its category and a nested pair of message text and timestamp.
			// Only the category steers the two switches below.
			var (category, (text, timestamp)) = item;
			// ImageConverter.ConvertTo with typeof(byte[]) serializes a System.Drawing image to a
			// byte array, so every matched category gets a fresh array. ConvertTo returns object,
			// hence the cast to byte[]?.
			var imageConverter = new ImageConverter();
			// Several categories share an icon: the failed header download, the transmission not
			// started, the cancelled operation, the communication error and the failed data
			// download all show the error icon. A category not listed here gets a null
			// image.
			var image = category switch
			{
				Algo3IDeviceDataSynchronizationCategory.HeaderDownloadSuccess =>
					(byte[]?)imageConverter.ConvertTo(IconResources.ok_48, typeof(byte[])),
				Algo3IDeviceDataSynchronizationCategory.HeaderDownloadInfo =>
					(byte[]?)imageConverter.ConvertTo(IconResources.info_48, typeof(byte[])),
				Algo3IDeviceDataSynchronizationCategory.HeaderDownloadFailed =>
					(byte[]?)imageConverter.ConvertTo(IconResources.error, typeof(byte[])),
				Algo3IDeviceDataSynchronizationCategory.HeaderDownloadFailedDeviceTransmissionNotStarted =>
					(byte[]?)imageConverter.ConvertTo(IconResources.error, typeof(byte[])),
				Algo3IDeviceDataSynchronizationCategory.OperationCancelled =>
					(byte[]?)imageConverter.ConvertTo(IconResources.error, typeof(byte[])),
				Algo3IDeviceDataSynchronizationCategory.DeviceCommunicationError =>
					(byte[]?)imageConverter.ConvertTo(IconResources.error, typeof(byte[])),
				Algo3IDeviceDataSynchronizationCategory.DataDownloadInfo =>
					(byte[]?)imageConverter.ConvertTo(IconResources.ok_48, typeof(byte[])),
				Algo3IDeviceDataSynchronizationCategory.StartDataDownload =>
					(byte[]?)imageConverter.ConvertTo(IconResources.download_48, typeof(byte[])),
				Algo3IDeviceDataSynchronizationCategory.DatadownloadFailed =>
					(byte[]?)imageConverter.ConvertTo(IconResources.error, typeof(byte[])),
				Algo3IDeviceDataSynchronizationCategory.CompletedDataDownload =>
					(byte[]?)imageConverter.ConvertTo(IconResources.download_48, typeof(byte[])),
				_ => null
			};

			// Covers the same categories as the icon switch. The four data download categories use
			// strings whose names begin with Asag, not Algo3i. An unlisted category gets a null
			// headline.
			var headline = category switch
			{
				Algo3IDeviceDataSynchronizationCategory.HeaderDownloadSuccess =>
					StringResources.Algo3iDeviceDataSynchronizationCategory_TransmissionHeaderReceived,
				Algo3IDeviceDataSynchronizationCategory.HeaderDownloadInfo =>
					StringResources.Algo3iDeviceDataSynchronizationCategory_TransmissionHeaderInfo,
				Algo3IDeviceDataSynchronizationCategory.HeaderDownloadFailed =>
					StringResources.Algo3iDeviceDataSynchronizationCategory_TransmissionHeaderFailed,
				Algo3IDeviceDataSynchronizationCategory.HeaderDownloadFailedDeviceTransmissionNotStarted =>
					StringResources.Algo3iDeviceDataSynchronizationCategory_ExportNotStarted,
				Algo3IDeviceDataSynchronizationCategory.OperationCancelled =>
					StringResources.Algo3iDeviceDataSynchronizationCategory_OperationCancelled,
				Algo3IDeviceDataSynchronizationCategory.DeviceCommunicationError =>
					StringResources.Algo3iDeviceDataSynchronizationCategory_CommunicationFail,
				Algo3IDeviceDataSynchronizationCategory.DataDownloadInfo =>
					StringResources.AsagDeviceDataSynchronizationCategory_DataDownloadInfo,
				Algo3IDeviceDataSynchronizationCategory.StartDataDownload =>
					StringResources.AsagDeviceDataSynchronizationCategory_StartDataDownload,
				Algo3IDeviceDataSynchronizationCategory.DatadownloadFailed =>
					StringResources.AsagDeviceDataSynchronizationCategory_DatadownloadFailed,
				Algo3IDeviceDataSynchronizationCategory.CompletedDataDownload =>
					StringResources.AsagDeviceDataSynchronizationCategory_CompletedDataDownload,
				_ => null,
			};

			// A null or blank headline adds no line break, and string concatenation treats null as
			// empty, so Text is then just the message text. Otherwise, for headline H and text T,
			// Text is H, a newline, then T. Category carries the same headline and may be null.
			return new MessageHubMessageEntity
			{
				Category = headline,
				Image = image,
				Text =
					headline + ((!string.IsNullOrWhiteSpace(headline)) ? Environment.NewLine : string.Empty) + text,
				Timestamp = timestamp,
			};
		});
	}
}
