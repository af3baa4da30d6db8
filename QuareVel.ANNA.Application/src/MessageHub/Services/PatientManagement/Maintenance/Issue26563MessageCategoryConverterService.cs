/*
 * Turns the messages a messaging service holds for this maintenance task into message hub entities
 * ready for display. Get projects each item, which deconstructs into a category and a
 * text/timestamp pair, through two switches on the category. One switch picks an icon and
 * serialises it to bytes, and the other picks a localised category label. The label is stored as
 * the entity's category and also prefixed to the message text, while the timestamp passes through
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using QuareVel.ANNA.Application.MessageHub.Model;
using QuareVel.ANNA.Application.Resources;
using StringResources = QuareVel.ANNA.Application.Resources.StringResources;
using QuareVel.ANNA.Dto.PatientManagement.MessageHub.Maintenance;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.ANNA.UserInterface.Resources;
using System.Linq;

namespace QuareVel.ANNA.Application.MessageHub.Services.PatientManagement.Maintenance;

public class Issue26563MessageCategoryConverterService : IConvertMessageCategoryService<Issue26563MessageCategory, MessageHubMessageEntity>
{
 #region Public methods
 public IEnumerable<MessageHubMessageEntity> Get(IMessagingService<Issue26563MessageCategory> containerContent)
 {
  // Select defers the projection, so nothing is converted until the caller enumerates the result,
  // and each later enumeration repeats the work below for every item.
  return containerContent.Select(item =>
  {
   // A converter is built per item; ConvertTo serialises the chosen resource image into a byte
   // array for the entity's Image field.
   var converter = new ImageConverter();
   // Nested deconstruction: the item yields its category plus a pair that splits into the message
   // text and its timestamp.
   var (category, (text, timestamp)) = item;
   // NoPatientsAffected and AffectedPatientsUpdated share the ok icon, so only the label tells
   // them apart; any category not listed here gets a null image.
   var image = category switch
   {
    Issue26563MessageCategory.NoPatientsAffected =>
     (byte[])converter.ConvertTo(IconResources.ok_48, typeof(byte[])),

    Issue26563MessageCategory.AffectedPatientsUpdated =>
     (byte[])converter.ConvertTo(IconResources.ok_48, typeof(byte[])),

    Issue26563MessageCategory.AuditTrailNotification =>
     (byte[])converter.ConvertTo(IconResources.info_48, typeof(byte[])),

    Issue26563MessageCategory.TrackingExportNotification =>
     (byte[])converter.ConvertTo(IconResources.notification_48, typeof(byte[])),

    _ => null
   };
   // An unlisted category yields a null label, which leaves Category null and makes Text start
   // with the newline, because concatenating null gives an empty string.
   var categoryText = category switch
   {
    Issue26563MessageCategory.NoPatientsAffected => StringResources.Issue26563MessageCategory_NoPatientsAffected,

    Issue26563MessageCategory.AffectedPatientsUpdated =>
     StringResources.Issue26563MessageCategory_AffectedPatientsUpdated,

    Issue26563MessageCategory.AuditTrailNotification =>
     StringResources.Issue26563MessageCategory_AuditTrailNotification,

    Issue26563MessageCategory.TrackingExportNotification =>
     StringResources.Issue26563MessageCategory_TrackingExportNotification,

    _ => null
   };

   // Example: AuditTrailNotification with message text T gives Category equal to the audit trail
   // resource string, and Text equal to that same string, then Environment.NewLine, then T.
   return new MessageHubMessageEntity
   {
    Category = categoryText,
    Image = image,
    Text = categoryText + Environment.NewLine + text,
    Timestamp = timestamp
   };
  });
 }
 #endregion
}
