/*
 * Maps test-category messages onto message-hub entities. Only TestCategory.Radio gets an icon and
 * a category label, and any other value yields nulls for both. Items are deconstructed the same
 * way as in the system-recovery converter, and the subject passes straight through as the entity's
 * Text.
 */
using System.Collections.Generic;
using System.Linq;

using QuareVel.ANNA.Application.MessageHub.Model;
using QuareVel.ANNA.Application.MessageHub.Model.Test;
using QuareVel.ANNA.UserInterface.Resources;
using QuareVel.Messaging.Contracts.Services;

namespace QuareVel.ANNA.Application.MessageHub.Services.Test;

/// <summary>
/// Internal, so it can be used only from within this assembly.
/// </summary>
internal class TestCategoryMessageHubMessageCategoryConverterService :
    IConvertMessageCategoryService<
        TestCategory,
        MessageHubMessageEntity>
{
    #region IConvertMessageCategoryService

    public IEnumerable<MessageHubMessageEntity> Get(
        IMessagingService<TestCategory> containerContent)
    {
        return containerContent.Select(
            item =>
            {
                #region HELPER: CONVERT ICON TO BYTESTREAM

                var converter = new System.Drawing.ImageConverter();

                #endregion
                #region unmapping item

                var (category, (subject, timestamp)) = item;

                #endregion
                #region mapping message entity properties

                // Only Radio gets the rendered Radio2 bytes; every other value leaves Image null.
                var icon =
                    category switch
                    {
                        TestCategory.Radio =>
                            (byte[])converter.ConvertTo(
                                IconResources.Radio2,
                                typeof(byte[])),

                        _ =>
                            (byte[])null
                    };

                #endregion
                #region group based on message source

                // The label is the enum member's name via interpolation, so Radio becomes "Radio".
                // It is not looked up in a resource file, so it is never localized.
                var text =
                    category switch
                    {
                        TestCategory.Radio =>
                            $"{category}",

                        _ =>
                            null
                    };

                #endregion
                #region mapping message entity properties

                // Text is the subject alone, with no headline line in front of it, unlike the
                // system-recovery entities.
                var messageEntity =
                    new MessageHubMessageEntity
                    {
                        Category = text,
                        Image = icon,
                        Text = subject,
                        Timestamp = timestamp
                    };

                #endregion

                return messageEntity;
            });
    }

    #endregion
}
