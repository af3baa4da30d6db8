/*
 * Gathers the instrument commands as static properties, each pairing a four-character command code
 * with a direction (SendingDataCommand or ReceivingDataCommand) and, for most, a commandText and a
 * calledMethod text. Every property is expression-bodied, so each read builds a fresh
 * DeviceCommand: a caller may change the object it got without affecting later reads, and two
 * reads of one property give two distinct references. Most texts come from
 * CommandManagementResources, some are inline literals, and a few are empty or null. Only two
 * entries add settings through object initializers: SetBaudRate sets WaitPeriodAfterExecution and
 * AppendToInstrumentFlashEncrypted sets IsPayLoadEncrypted.
 */
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Resources;

namespace QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Model
{
    /// <summary>
    /// Holds no fields and no state of its own, only getters, so nothing has to be initialised
    /// before use and the order of reads does not matter.
    /// </summary>
    public static class DeviceCommands
    {
        /// <summary>
        /// Unlike the entries with empty texts further down, this one passes null as calledMethod,
        /// so across this table that text can be null as well as empty, and code that shows or
        /// formats it has to cope with both.
        /// </summary>
        public static DeviceCommand HandleDebugMessage => new DeviceCommand(commandText: "Handling debug message", calledMethod: null, command: "BCdx", DeviceCommandType.ReceivingDataCommand);
        /// <summary>
        /// The named arguments commandText, calledMethod and command sit in their own positions,
        /// which is what lets the DeviceCommandType follow them without a name; renaming or
        /// reordering these constructor parameters breaks every entry here at compile time.
        /// </summary>
        public static DeviceCommand SetDateTime => new DeviceCommand(commandText: CommandManagementResources.InstrumentCommands_SetDateTime_Set_Date_and_Time, calledMethod: CommandManagementResources.InstrumentCommands_SetDateTime_Setting_date_and_time, command: "BCST", DeviceCommandType.SendingDataCommand);
        public static DeviceCommand GetInstrumentInformation => new DeviceCommand(commandText: CommandManagementResources.InstrumentCommands_GetInstrumentInformation_Get_Device_Information, calledMethod: CommandManagementResources.InstrumentCommands_GetInstrumentInformation_Getting_device_information, command: "BCDI", DeviceCommandType.ReceivingDataCommand);
        /// <summary>
        /// SetCommunicationOptions, DeviceReady, SwitchToLatestPatient and ActivateScreen all pass
        /// string.Empty for both texts, so anything that displays their commandText or calledMethod
        /// gets an empty string for them.
        /// </summary>
        public static DeviceCommand SetCommunicationOptions => new DeviceCommand(commandText: string.Empty, calledMethod: string.Empty, command: "BCCI", DeviceCommandType.SendingDataCommand);
        /// <summary>
        /// PrepareFlashForDownload sends and DownloadPreparedFlash receives; nothing in this class
        /// ties the two together or makes one come before the other, so any order between them is
        /// up to the callers.
        /// </summary>
        public static DeviceCommand PrepareFlashForDownload => new DeviceCommand(commandText: "Prepare flash", calledMethod:"Prepare flash data download for patient", command: "BCPP", DeviceCommandType.SendingDataCommand);
        public static DeviceCommand DownloadPreparedFlash => new DeviceCommand(commandText:"Download prepared flash", calledMethod:"Downloading prepared flash data", command: "BCGP", DeviceCommandType.ReceivingDataCommand);

        /// <summary>
        /// Plain flash read with texts from resources; the two compressed entries after it use the
        /// codes BCGZ for receiving and BCSZ for sending, with inline texts and the literal "..."
        /// as calledMethod.
        /// </summary>
        public static DeviceCommand GetInstrumentFlash => new DeviceCommand(commandText: CommandManagementResources.InstrumentCommands_GetInstrumentFlash_Get_Flash_Data, calledMethod: CommandManagementResources.InstrumentCommands_GetInstrumentFlash_Getting_data, command: "BCGF", DeviceCommandType.ReceivingDataCommand);
        public static DeviceCommand GetInstrumentFlashCompressed => new DeviceCommand(commandText: "Get Flash Compressed", calledMethod: "...", command: "BCGZ", DeviceCommandType.ReceivingDataCommand);
        public static DeviceCommand SendInstrumentFlashCompressed => new DeviceCommand(commandText: "Send Flash Compressed", calledMethod: "...", command: "BCSZ", DeviceCommandType.SendingDataCommand);

        /// <summary>
        /// Receiving entry with empty texts, so only its code BCRE and its direction set it apart
        /// from SetCommunicationOptions.
        /// </summary>
        public static DeviceCommand DeviceReady => new DeviceCommand(commandText: string.Empty, calledMethod: string.Empty, command: "BCRE", DeviceCommandType.ReceivingDataCommand);
        public static DeviceCommand SwitchToLatestPatient => new DeviceCommand(commandText: string.Empty, calledMethod: string.Empty, command: "BCLP", DeviceCommandType.SendingDataCommand);
        public static DeviceCommand ActivateScreen => new DeviceCommand(commandText: string.Empty, calledMethod: string.Empty, command: "BCAS", DeviceCommandType.SendingDataCommand);
        /// <summary>
        /// AppendToInstrumentFlash and AppendToInstrumentFlashEncrypted share both resource texts,
        /// so the texts alone cannot tell them apart; only the codes BCSF and BCAP and the
        /// encryption flag differ.
        /// </summary>
        public static DeviceCommand AppendToInstrumentFlash => new DeviceCommand(commandText: CommandManagementResources.InstrumentCommands_AppendToInstrumentFlash_Append_data_to_flash, calledMethod: CommandManagementResources.InstrumentCommands_AppendToInstrumentFlash_Sending_data, command: "BCSF", DeviceCommandType.SendingDataCommand);
        /// <summary>
        /// The initializer runs after the constructor on each new instance, so IsPayLoadEncrypted
        /// is true on every read of this property whatever the constructor assigned; this is the
        /// only entry here that sets the flag.
        /// </summary>
        public static DeviceCommand AppendToInstrumentFlashEncrypted => new DeviceCommand(commandText: CommandManagementResources.InstrumentCommands_AppendToInstrumentFlash_Append_data_to_flash, calledMethod: CommandManagementResources.InstrumentCommands_AppendToInstrumentFlash_Sending_data, command: "BCAP", DeviceCommandType.SendingDataCommand)
        {
            IsPayLoadEncrypted = true
        };

        /// <summary>
        /// DeleteBlockType keeps full resource texts, while the two record deletes below use the
        /// two-argument constructor and pass no texts at all, leaving those to whatever that
        /// DeviceCommand constructor assigns.
        /// </summary>
        public static DeviceCommand DeleteBlockType => new DeviceCommand(commandText: CommandManagementResources.InstrumentCommands_RemoveBlockTypesFromInstrumentFlash_Remove_blocks_from_instrument_flash, calledMethod:CommandManagementResources.InstrumentCommands_RemoveBlockTypesFromInstrumentFlash_Removing_obsolete_data, command: "BCET", DeviceCommandType.SendingDataCommand);
        public static DeviceCommand DeleteRecordByPrimaryIdAndRecordType => new DeviceCommand(command: "BCDB", DeviceCommandType.SendingDataCommand);
        public static DeviceCommand DeleteRecordByPrimaryId => new DeviceCommand(command: "BCEG", DeviceCommandType.SendingDataCommand);
        /// <summary>
        /// UpdateInstrumentFirmware, Reboot and SwitchOff are all sending entries; SwitchOff takes
        /// its texts from the RebootInstrument resource group but keeps its own code BCPO, so the
        /// code, not the text, tells it from Reboot (BCRD).
        /// </summary>
        public static DeviceCommand UpdateInstrumentFirmware => new DeviceCommand(commandText: CommandManagementResources.InstrumentCommands_UpdateInstrumentFirmware_Update_Firmware, calledMethod: CommandManagementResources.InstrumentCommands_UpdateInstrumentFirmware_Updating_firmware, command: "BCFW", DeviceCommandType.SendingDataCommand);
        public static DeviceCommand Reboot => new DeviceCommand(commandText: CommandManagementResources.InstrumentCommands_RebootInstrument_Reboot_Device, calledMethod: CommandManagementResources.InstrumentCommands_RebootInstrument_Rebooting___, command: "BCRD", DeviceCommandType.SendingDataCommand);
        public static DeviceCommand SwitchOff => new DeviceCommand(commandText: CommandManagementResources.InstrumentCommands_RebootInstrument_SwitchOff_Device, calledMethod: CommandManagementResources.InstrumentCommands_RebootInstrument_SwitchingOff, command: "BCPO", DeviceCommandType.SendingDataCommand);
        /// <summary>
        /// DeleteDuplicates, CollectGarbage and EmptyOrphan all use the same calledMethod resource,
        /// so they show the same calledMethod text while their commandText and codes (BCDD, BCGG,
        /// BCEO) differ.
        /// </summary>
        public static DeviceCommand DeleteDuplicates => new DeviceCommand(commandText: CommandManagementResources.InstrumentCommands_DeleteDuplicates_Delete_Duplicates, calledMethod: CommandManagementResources.InstrumentCommands_DeleteDuplicates_Deleting_obsolete_data, command: "BCDD", DeviceCommandType.SendingDataCommand);
        public static DeviceCommand CollectGarbage => new DeviceCommand(commandText: CommandManagementResources.InstrumentCommands_CollectGarbage_Collect_Garbage, calledMethod: CommandManagementResources.InstrumentCommands_DeleteDuplicates_Deleting_obsolete_data, command: "BCGG", DeviceCommandType.SendingDataCommand);
        public static DeviceCommand EmptyOrphan => new DeviceCommand(commandText: CommandManagementResources.InstrumentCommands_CollectGarbage_Empty_Orphan, calledMethod: CommandManagementResources.InstrumentCommands_DeleteDuplicates_Deleting_obsolete_data, command: "BCEO", DeviceCommandType.SendingDataCommand);

        /// <summary>
        /// Start (BCFS) and commit (BCFR) are related by name only; nothing here enforces sending
        /// the start entry before the commit entry.
        /// </summary>
        public static DeviceCommand StartConfigurationTransaction => new DeviceCommand(commandText: CommandManagementResources.InstrumentCommands_BeginConfiguration_Begin_Configuration, calledMethod: CommandManagementResources.InstrumentCommands_BeginConfiguartion_Starting_configuration, command: "BCFS", DeviceCommandType.SendingDataCommand);
        public static DeviceCommand CommitConfigurationTransaction => new DeviceCommand(commandText: CommandManagementResources.InstrumentCommands_CommitConfiguration_Commit_Configuration, calledMethod: CommandManagementResources.InstrumentCommands_CommitConfiguration_Finalizing_configuration, command: "BCFR", DeviceCommandType.SendingDataCommand);
       
        /// <summary>
        /// OpenMessagePanel (BCII) and DisplayMessage (BCIS) share one calledMethod resource;
        /// CloseMessagePanel further down uses BCID with its own texts.
        /// </summary>
        public static DeviceCommand OpenMessagePanel => new DeviceCommand(commandText: CommandManagementResources.InstrumentCommands_OpenMessagePanel_Open_Message_Panel, calledMethod: CommandManagementResources.InstrumentCommands_OpenMessagePanel_Sending_user_information, command: "BCII", DeviceCommandType.SendingDataCommand);
        public static DeviceCommand DisplayMessage => new DeviceCommand(commandText: CommandManagementResources.InstrumentCommands_DisplayMessage_Display_Message, calledMethod: CommandManagementResources.InstrumentCommands_OpenMessagePanel_Sending_user_information, command: "BCIS", DeviceCommandType.SendingDataCommand);
        /// <summary>
        /// Uses the same resource for both commandText and calledMethod, so the two texts are
        /// always equal for this entry.
        /// </summary>
        public static DeviceCommand SetInstrumentTransferDialogMessage => new DeviceCommand(commandText: CommandManagementResources.InstrumentCommands_SetDataTransferMessageText, calledMethod: CommandManagementResources.InstrumentCommands_SetDataTransferMessageText, command: "BCIX", DeviceCommandType.SendingDataCommand);

        /// <summary>
        /// Receiving entry whose two texts are one resource; like BCfx below, its code mixes upper
        /// and lower case, so any lookup by code has to compare case-sensitively to keep such codes
        /// apart.
        /// </summary>
        public static DeviceCommand GetFileHash => new DeviceCommand(commandText: CommandManagementResources.InstrumentCommands_GetFileHash_Display_Message, calledMethod: CommandManagementResources.InstrumentCommands_GetFileHash_Display_Message, command: "BCf5", DeviceCommandType.ReceivingDataCommand);
        public static DeviceCommand DoesFileExist => new DeviceCommand(commandText: "Does File Exist", calledMethod: "Checking existence of file", command: "BCfx", DeviceCommandType.ReceivingDataCommand);
        public static DeviceCommand CloseMessagePanel => new DeviceCommand(commandText: CommandManagementResources.InstrumentCommands_CloseMessagePanel_Close_Message_Panel, calledMethod: CommandManagementResources.InstrumentCommands_CloseMessagePanel_Closing_user_information_panel, command: "BCID", DeviceCommandType.SendingDataCommand);
        /// <summary>
        /// The tone generator entries (BCTF, BCSS, BCLF and BCTS further down) each repeat one
        /// inline literal as both commandText and calledMethod.
        /// </summary>
        public static DeviceCommand SwitchToneGeneratorOff => new DeviceCommand(commandText: "Switch tone generator off", calledMethod: "Switch tone generator off", command: "BCTF", DeviceCommandType.SendingDataCommand);
        public static DeviceCommand SetFrequency => new DeviceCommand(commandText: "Set the frequency with which the tone generator shall work", calledMethod: "Set the frequency with which the tone generator shall work", command: "BCSS", DeviceCommandType.SendingDataCommand);
        public static DeviceCommand SetFrequencyAndLevel => new DeviceCommand(commandText: "Set the frequency and level with which the tone generator shall work", calledMethod: "Set the frequency and level with which the tone generator shall work", command: "BCLF", DeviceCommandType.SendingDataCommand);
        /// <summary>
        /// Inline literal for both texts, like the tone generator entries around it.
        /// </summary>
        public static DeviceCommand SetServiceDate => new DeviceCommand(commandText: "Set the actual date as service date and reset the next service data", calledMethod: "Set the actual date as service date and reset the next service data", command: "BCRS", DeviceCommandType.SendingDataCommand);
        /// <summary>
        /// SetFirmwareLicense and SetLicense further down share the calledMethod resource, while
        /// GetLicense (BCYG) is the receiving counterpart with its own texts.
        /// </summary>
        public static DeviceCommand SetFirmwareLicense => new DeviceCommand(commandText: CommandManagementResources.InstrumentCommands_SetFirmwareLicence_Set_the_new_firmware_licence, calledMethod: CommandManagementResources.InstrumentCommands_SetFirmwareLicence_Licensing_module, command: "BCSL", DeviceCommandType.SendingDataCommand);

        /// <summary>
        /// Probe (BCPC) and transducer (BCTC) calibration are separate codes with matching inline
        /// texts for both fields.
        /// </summary>
        public static DeviceCommand SetProbeCalibrationValues => new DeviceCommand(commandText: "Set calibration values for the connected probe", calledMethod: "Set calibration values for the connected probe", command: "BCPC", DeviceCommandType.SendingDataCommand);
        public static DeviceCommand SetTransducerCalibrationValues => new DeviceCommand(commandText: "Set calibration values for the connected transducer", calledMethod: "Set calibration values for the connected transducer", command: "BCTC", DeviceCommandType.SendingDataCommand);

        public static DeviceCommand SetTransducerToneGenerator => new DeviceCommand(commandText: "Set the remote transducer tone generator", calledMethod: "Set the remote transducer tone generator", command: "BCTS", DeviceCommandType.SendingDataCommand);

        /// <summary>
        /// Both entries reuse their commandText literal as calledMethod.
        /// </summary>
        public static DeviceCommand SetDeviceConnector => new DeviceCommand(commandText: "Set the device connector", calledMethod: "Set the device connector", command: "BCSP", DeviceCommandType.SendingDataCommand);
        public static DeviceCommand SetInstrumentMenu => new DeviceCommand(commandText: "Set remote a defined instrument menu", calledMethod: "Set remote a defined instrument menu", command: "BCBP", DeviceCommandType.SendingDataCommand);
        /// <summary>
        /// SetBaudRate is the only entry that sets WaitPeriodAfterExecution, and it sets it to 50;
        /// the unit and the use of this value are up to DeviceCommand and whatever executes it.
        /// </summary>
        public static DeviceCommand SetBaudRate => new DeviceCommand(commandText: CommandManagementResources.InstrumentCommands_SetBaudRate_Set_communication_speed, calledMethod: CommandManagementResources.InstrumentCommands_SetBaudRate_Changing_communication_speed, command: "BCBR", DeviceCommandType.SendingDataCommand)
        {
            WaitPeriodAfterExecution = 50
        };

        public static DeviceCommand SetLicense => new DeviceCommand(commandText: CommandManagementResources.InstrumentCommands_SetLicense_Set_License, calledMethod: CommandManagementResources.InstrumentCommands_SetFirmwareLicence_Licensing_module, command: "BCYS", DeviceCommandType.SendingDataCommand);
        public static DeviceCommand GetLicense => new DeviceCommand(commandText: CommandManagementResources.InstrumentCommands_GetLicense_Get_License, calledMethod: CommandManagementResources.InstrumentCommands_GetLicense_Getting_license_information, command: "BCYG", DeviceCommandType.ReceivingDataCommand);
       
        /// <summary>
        /// Receiving entry; the file entries that follow send, except CopyFromFile, which receives.
        /// </summary>
        public static DeviceCommand GetDirectoryFileNames => new DeviceCommand(commandText: CommandManagementResources.InstrumentCommands_GetDirectoryFileNames_Get_Directory, calledMethod: CommandManagementResources.InstrumentCommands_GetDirectoryFileNames_Reading_storage_content, command: "BCLS", DeviceCommandType.ReceivingDataCommand);
        /// <summary>
        /// CopyToFile uses BCCP and CopyFromFile uses BCcp: the two codes differ only in letter
        /// case, so a case-insensitive match would confuse a sending command with a receiving one.
        /// CopyToFile also reuses the AppendToInstrumentFlash calledMethod text.
        /// </summary>
        public static DeviceCommand CopyToFile => new DeviceCommand(commandText: CommandManagementResources.InstrumentCommands_CopyToFile_Copy_Data, calledMethod: CommandManagementResources.InstrumentCommands_AppendToInstrumentFlash_Sending_data, command: "BCCP", DeviceCommandType.SendingDataCommand);
        public static DeviceCommand CopyFromFile => new DeviceCommand(commandText: CommandManagementResources.InstrumentCommands_CopyFromFile_Copy_Data, calledMethod: CommandManagementResources.InstrumentCommands_CopyFromFile_Copy_Data_Getting_data, command: "BCcp", DeviceCommandType.ReceivingDataCommand);
        /// <summary>
        /// DeleteFile reuses the calledMethod resource of DeleteBlockType.
        /// </summary>
        public static DeviceCommand DeleteFile => new DeviceCommand(commandText: CommandManagementResources.InstrumentCommands_DeleteFile_Remove_Data, calledMethod: CommandManagementResources.InstrumentCommands_RemoveBlockTypesFromInstrumentFlash_Removing_obsolete_data, command: "BCRM", DeviceCommandType.SendingDataCommand);
        public static DeviceCommand QuickFormat => new DeviceCommand(commandText: CommandManagementResources.InstrumentCommands_QuickFormat_Quick_format_storage, calledMethod: CommandManagementResources.InstrumentCommands_QuickFormat_Initializing_storage, command: "BCQF", DeviceCommandType.SendingDataCommand);
        /// <summary>
        /// HandlePrintRequest is a receiving entry with inline texts, like HandleDebugMessage at
        /// the top.
        /// </summary>
        public static DeviceCommand HandlePrintRequest => new DeviceCommand(commandText: "Handle print request", calledMethod: "Handles an external print request", command: "BCPD", DeviceCommandType.ReceivingDataCommand);
        /// <summary>
        /// EchoPayload sends (BCXX) using the DebugInstrument resources; it is a separate entry
        /// from the receiving HandleDebugMessage (BCdx).
        /// </summary>
        public static DeviceCommand EchoPayload => new DeviceCommand(commandText: CommandManagementResources.InstrumentCommands_DebugInstrument_DebugInstrument, calledMethod: CommandManagementResources.InstrumentCommands_DebugInstrument_Send_Debug_Message_to_instrument, command: "BCXX", DeviceCommandType.SendingDataCommand);
        public static DeviceCommand ResetUsers => new DeviceCommand(commandText: CommandManagementResources.InstrumentCommands_ResetUsers_ResetDeviceUsers, calledMethod: CommandManagementResources.InstrumentCommands_ResetUsers_Send_ResetUsers_Message_to_instrument, command: "BCRU", DeviceCommandType.SendingDataCommand);
    }
}
