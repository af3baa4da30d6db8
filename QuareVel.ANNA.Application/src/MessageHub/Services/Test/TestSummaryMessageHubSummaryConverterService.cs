/*
 * Builds a summary entity for the message hub from a test summary value. The enum value picks the
 * message source, the labels and the success flag. Summary also gets a save icon, a tooltip and a
 * command that shows the passed-in data in a themed message box. The converter and the command are
 * built on every call, even for values that leave them unused, and unlisted values return null.
 */
using System;

using DevExpress.Mvvm;
using DevExpress.Xpf.Core;

using QuareVel.ANNA.Application.MessageHub.Model;
using QuareVel.ANNA.Application.MessageHub.Model.Test;
using QuareVel.ANNA.UserInterface.Resources;
using QuareVel.Messaging.Contracts.Services;

using System.Windows;

namespace QuareVel.ANNA.Application.MessageHub.Services.Test;

public class TestSummaryMessageHubSummaryConverterService :
    IConvertSourceSummaryService<
        TestSummary,
        MessageHubSummaryEntity>
{
    /// <summary>
    /// Data is read as a string; any other type, or null, makes summaryData null, and null is then
    /// what the message box is given.
    /// </summary>
    public MessageHubSummaryEntity Convert(
        TestSummary summary,
        object data)
    {
        #region HELPER: CONVERT ICON TO BYTESTREAM

        var converter = new System.Drawing.ImageConverter();

        #endregion
        #region unmapping item

        var summaryData = data as string;

        // Captures summaryData; the message box opens only when the command executes, not here. It
        // is passed an empty string, the data and a single OK button.
        Action presentData =
            ()
            =>
            ThemedMessageBox.Show(
                "",
                summaryData,
                MessageBoxButton.OK);

        // Always returns true, so the command is enabled whenever it is bound.
        Func<bool> canExecute =
            ()
            =>
            true;

        var comnand =
            new DelegateCommand(
                presentData,
                canExecute);

        #endregion
        #region group based on message source

        // Only Summary carries the present-data image, command and tooltip; Summary2 to Summary5
        // set just the source, the labels and Successful = false. Each call creates a new entity,
        // so no instance is shared between calls.
        MessageHubSummaryEntity summaryEntity =
            summary switch
            {
                TestSummary.Summary =>
                    new MessageHubSummaryEntity
                    {
                        Source = AnnaMessageSource.Backup,
                        Text = $"MessageHubSummary",
                        Description = $"This is MessageHubSummary",
                        Successful = true,
                        PresentDataImage =
                            (byte[])converter.ConvertTo(
                                IconResources.Save_to_file,
                                typeof(byte[])),
                        PresentDataCommand = comnand,
                        PresentDataCommandToolTip = "Save result"
                    },

                TestSummary.Summary2 =>
                    new MessageHubSummaryEntity
                    {
                        Source = AnnaMessageSource.Maintenance,
                        Text = $"MessageHubSummary2",
                        Description = $"This is MessageHubSummary2",
                        Successful = false
                    },

                TestSummary.Summary3 =>
                    new MessageHubSummaryEntity
                    {
                        Source = AnnaMessageSource.Notification,
                        Text = $"MessageHubSummary3",
                        Description = $"This is MessageHubSummary3",
                        Successful = false
                    },

                TestSummary.Summary4 =>
                    new MessageHubSummaryEntity
                    {
                        Source = AnnaMessageSource.DataExchange,
                        Text = $"MessageHubSummary4",
                        Description = $"This is MessageHubSummary4",
                        Successful = false
                    },

                TestSummary.Summary5 =>
                    new MessageHubSummaryEntity
                    {
                        Source = AnnaMessageSource.DeviceSynchronization,
                        Text = $"MessageHubSummary5",
                        Description = $"This is MessageHubSummary5",
                        Successful = false
                    },
                _ =>
                    null
            };

        #endregion

        return summaryEntity;
    }
}
