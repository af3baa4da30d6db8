/*
 * Converts the messages recorded while seeding a maintenance permission into message hub entities.
 * Get maps each item's category to an icon and to a localised label: the three failure categories
 * get the error icon and the two success categories get ok_48. It then builds an entity whose Text
 * is the label, a newline and the message text. A null source yields null rather than an empty
 * sequence, so callers have to handle both.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using QuareVel.ANNA.Application.MessageHub.Model;
using QuareVel.ANNA.Application.Resources;
using StringResources = QuareVel.ANNA.Application.Resources.StringResources;
using QuareVel.ANNA.Dto.ProfileManagement.Maintenance;
using QuareVel.ANNA.UserInterface.Resources;
using QuareVel.Messaging.Contracts.Services;

namespace QuareVel.ANNA.Application.MessageHub.Services.ProfileManagement.ExecuteMaintenanceJobMaintenance;

public class SeedExecuteMaintenancePermissionCategoryConverterService : IConvertMessageCategoryService<SeedExecuteMaintenancePermissionCategory, MessageHubMessageEntity>
{
 #region Public methods
 public IEnumerable<MessageHubMessageEntity> Get(IMessagingService<SeedExecuteMaintenancePermissionCategory> containerContent)
 {
  // Returning here keeps a null source away from Select; a caller that enumerates the result
  // without first checking for null would fail.
  if(containerContent is null)
   return null;
  
  // Select defers the work, so icons are converted only when the result is enumerated, and again
  // on each later enumeration.
  return containerContent.Select(item =>
  {
   // A converter is created per item and serialises the chosen resource image to bytes.
   var converter = new ImageConverter();
   // Splits the item into its category and the text/timestamp pair carried with it.
   var (category, (text, timestamp)) = item;
   // Failure, ReloadCurrentUserInformationFailed and
   // SeededNewPermissionIntoAdministratorProfileFailed map to the error icon, and the two success
   // categories map to ok_48; any other value leaves Image null.
   var image = category switch
   {
    SeedExecuteMaintenancePermissionCategory.Failure => (byte[])converter.ConvertTo(IconResources.error, typeof(byte[])),
    SeedExecuteMaintenancePermissionCategory.ReloadCurrentUserInformationFailed => (byte[])converter.ConvertTo(IconResources.error, typeof(byte[])),
    SeedExecuteMaintenancePermissionCategory.SeededNewPermissionIntoAdministratorProfileSuccessfully => (byte[])converter.ConvertTo(IconResources.ok_48, typeof(byte[])),
    SeedExecuteMaintenancePermissionCategory.ReloadCurrentUserInformationSuccessfully => (byte[])converter.ConvertTo(IconResources.ok_48, typeof(byte[])),
    SeedExecuteMaintenancePermissionCategory.SeededNewPermissionIntoAdministratorProfileFailed => (byte[])converter.ConvertTo(IconResources.error, typeof(byte[])),

    _ => null
   };
   // This switch covers the same five categories as the icon switch, in a different order. A new
   // category must be added to both switches, or it is shown without an image or without a label.
   var categoryText = category switch
   {
    SeedExecuteMaintenancePermissionCategory.Failure => StringResources.SeedExecuteMaintenancePermissionCategory_Failure,
    SeedExecuteMaintenancePermissionCategory.SeededNewPermissionIntoAdministratorProfileSuccessfully => StringResources.SeedExecuteMaintenancePermissionCategory_SeededNewPermissionIntoAdministratorProfileSuccessfully,
    SeedExecuteMaintenancePermissionCategory.SeededNewPermissionIntoAdministratorProfileFailed => StringResources.SeedExecuteMaintenancePermissionCategory_SeededNewPermissionIntoAdministratorProfileFailed,
    SeedExecuteMaintenancePermissionCategory.ReloadCurrentUserInformationSuccessfully => StringResources.SeedExecuteMaintenancePermissionCategory_ReloadCurrentUserInformationSuccessfully,
    SeedExecuteMaintenancePermissionCategory.ReloadCurrentUserInformationFailed => StringResources.SeedExecuteMaintenancePermissionCategory_ReloadCurrentUserInformationFailed,

    _ => null
   };

   // With a null label, Text still starts with the newline, since null concatenates as an empty
   // string.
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
