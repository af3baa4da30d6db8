/*
 * Turns the entries of a seed-new-access-permission message container into message hub entries,
 * one per entry. Each entry pairs an outcome category with a status icon, a localized heading, and
 * the entry's own message and time stamp. Get is the only member: it walks the container, picks
 * the icon and heading from the entry key, and builds each entity from them.
 */
using QuareVel.ANNA.Application.MessageHub.Model;
using QuareVel.ANNA.Application.Resources;
using QuareVel.ANNA.Dto.ProfileManagement.Maintenance;
using QuareVel.Messaging.Contracts.Services;

namespace QuareVel.ANNA.Application.MessageHub.Services.ProfileManagement;

public class SeedNewAccessPermissionCategoryConverterService : IConvertMessageCategoryService<SeedNewAccessPermissionCategory, MessageHubMessageEntity>
{
    /// <summary>
    /// A null container yields null rather than an empty sequence, so callers must check for it.
    /// For each entry, a fresh ImageConverter turns the icon bitmap into bytes. The three failure
    /// categories get the error icon, and the two success categories get ok_48. A key outside the
    /// five listed gives a null image and a null heading, and the text then begins with the line
    /// break.
    /// </summary>
    public IEnumerable<MessageHubMessageEntity> Get(IMessagingService<SeedNewAccessPermissionCategory> containerContent) =>
    containerContent is null ? default :
        (
            from item in containerContent
            let imageConverter = new System.Drawing.ImageConverter()
            let converter = item.Key switch
            {
                SeedNewAccessPermissionCategory.Failure => imageConverter.ConvertTo(UserInterface.Resources.IconResources.error, typeof(byte[])),
                SeedNewAccessPermissionCategory.SeededNewAccessPermissionFailed => imageConverter.ConvertTo(UserInterface.Resources.IconResources.error, typeof(byte[])),
                SeedNewAccessPermissionCategory.SeededNewAccessPermissionSuccessfully => imageConverter.ConvertTo(UserInterface.Resources.IconResources.ok_48, typeof(byte[])),
                SeedNewAccessPermissionCategory.ReloadCurrentUserInformationSuccessfully => imageConverter.ConvertTo(UserInterface.Resources.IconResources.ok_48, typeof(byte[])),
                SeedNewAccessPermissionCategory.ReloadCurrentUserInformationFailed => imageConverter.ConvertTo(UserInterface.Resources.IconResources.error, typeof(byte[])),
                _ => default
            }
            let image = converter as byte[]
            let category = item.Key switch
            {
                SeedNewAccessPermissionCategory.Failure => StringResources.SeedNewAccessPermissionCategory_Failure,
                SeedNewAccessPermissionCategory.SeededNewAccessPermissionSuccessfully => StringResources.SeedNewAccessPermissionCategory_SeededNewAcessPermissionIntoAdministratorProfileSuccessfully,
                SeedNewAccessPermissionCategory.SeededNewAccessPermissionFailed => StringResources.SeedNewAccessPermissionCategory_SeededNewPermissionIntoAdministratorProfileFailed,
                SeedNewAccessPermissionCategory.ReloadCurrentUserInformationSuccessfully => StringResources.SeedNewAccessPermissionCategory_ReloadCurrentUserInformationSuccessfully,
                SeedNewAccessPermissionCategory.ReloadCurrentUserInformationFailed => StringResources.SeedNewAccessPermissionCategory_ReloadCurrentUserInformationFailed,
                _ => default
            }
            let text = $"{ category }{ Environment.NewLine }{ item.Value.Message }"
            select new MessageHubMessageEntity()
            {
                // Example: SeededNewAccessPermissionSuccessfully with message "done" puts the
                // success heading here and the ok_48 bytes in Image. Its Text is the heading, a
                // newline and "done".
                Category = category,
                Image = image,
                Text = text,
                Timestamp = item.Value.Stamp
            }
        );
}
