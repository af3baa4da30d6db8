/*
 * Catalog of predefined device commands. Each property builds a new DeviceCommand on every access,
 * so a caller may change timeouts, payload, block size or state on the result without affecting
 * later uses. Each entry pairs a display name and an action description, some read from resource
 * properties and some written inline, with a four-character command code and a direction. The code
 * is the only argument the constructor validates, so the texts may be empty. Apart from one entry,
 * every command keeps the constructor defaults.
 */
using QuareVel.JALROVEX.Communication.ApplicationLayer.CommandManagement.Model;
using static QuareVel.JALROVEX.Communication.ApplicationLayer.CommandManagement.CommandManagementResources;

namespace QuareVel.JALROVEX.Communication.ApplicationLayer.CommandManagement.Model
{
    public static class DeviceCommands
    {
        /// <summary>
        /// Codes must stay non-blank or the constructor throws; all codes here have four
        /// characters, matching the at most four ASCII bytes the package creator keeps from a
        /// command string.
        /// </summary>
        public static DeviceCommand SetDateTime => new DeviceCommand(
            InstrumentCommands_SetDateTime_Set_Date_and_Time, InstrumentCommands_SetDateTime_Setting_date_and_time,
            "BCST", DeviceCommandType.SendingDataCommand);

        /// <summary>
        /// The resource-backed texts are read from the imported properties on every access, so each
        /// new command carries whatever those properties return at that moment.
        /// </summary>
        public static DeviceCommand GetInstrumentInformation => new DeviceCommand(
            InstrumentCommands_GetInstrumentInformation_Get_Device_Information,
            InstrumentCommands_GetInstrumentInformation_Getting_device_information,
            "BCDI", DeviceCommandType.ReceivingDataCommand);


        /// <summary>
        /// Name and description are inline English strings here rather than resource properties.
        /// </summary>
        public static DeviceCommand PrepareFlashForDownload => new DeviceCommand("Prepare flash",
            "Prepare flash data download for patient", "BCPP", DeviceCommandType.SendingDataCommand);

        /// <summary>
        /// Receiving-direction command with inline texts; it keeps the default 5000 ms timeouts and
        /// 4096-byte block size.
        /// </summary>
        public static DeviceCommand DownloadPreparedFlash => new DeviceCommand("Download prepared flash",
            "Downloading prepared flash data",
            "BCGP", DeviceCommandType.ReceivingDataCommand);


        public static DeviceCommand GetInstrumentFlash => new DeviceCommand(
            InstrumentCommands_GetInstrumentFlash_Get_Flash_Data,
            InstrumentCommands_GetInstrumentFlash_Getting_data,
            "BCGF",
            DeviceCommandType.ReceivingDataCommand);

        /// <summary>
        /// Empty name and description are accepted because only the code is validated; ToString
        /// then shows an empty quoted name.
        /// </summary>
        public static DeviceCommand DeviceReady => new DeviceCommand(string.Empty, string.Empty, "BCRE",
            DeviceCommandType.ReceivingDataCommand);

        /// <summary>
        /// Sending-direction command with no display texts, like DeviceReady.
        /// </summary>
        public static DeviceCommand SwitchToLatestPatient => new DeviceCommand(string.Empty, string.Empty,
            "BCLP",
            DeviceCommandType.SendingDataCommand);

        public static DeviceCommand ActivateScreen => new DeviceCommand(string.Empty, string.Empty, "BCAS",
            DeviceCommandType.SendingDataCommand);

        /// <summary>
        /// Its description resource is also used by CopyToFile.
        /// </summary>
        public static DeviceCommand AppendToInstrumentFlash => new DeviceCommand(
            InstrumentCommands_AppendToInstrumentFlash_Append_data_to_flash,
            InstrumentCommands_AppendToInstrumentFlash_Sending_data,
            "BCSF",
            DeviceCommandType.SendingDataCommand);

        /// <summary>
        /// Its description resource is also used by DeleteFile.
        /// </summary>
        public static DeviceCommand RemoveBlockTypesFromInstrumentFlash => new DeviceCommand(
            InstrumentCommands_RemoveBlockTypesFromInstrumentFlash_Remove_blocks_from_instrument_flash,
            InstrumentCommands_RemoveBlockTypesFromInstrumentFlash_Removing_obsolete_data,
            "BCET",
            DeviceCommandType.SendingDataCommand);

        /// <summary>
        /// Uses the 4096-byte default block size unless the caller sets BlockSize on the returned
        /// instance; values of zero or less are ignored there.
        /// </summary>
        public static DeviceCommand UpdateInstrumentFirmware => new DeviceCommand(
            InstrumentCommands_UpdateInstrumentFirmware_Update_Firmware,
            InstrumentCommands_UpdateInstrumentFirmware_Updating_firmware,
            "BCFW",
            DeviceCommandType.SendingDataCommand);

        public static DeviceCommand OpenMessagePanel => new DeviceCommand(
            InstrumentCommands_OpenMessagePanel_Open_Message_Panel,
            InstrumentCommands_OpenMessagePanel_Sending_user_information,
            "BCII",
            DeviceCommandType.SendingDataCommand);

        /// <summary>
        /// Reuses the OpenMessagePanel description resource, so both commands show the same action
        /// text.
        /// </summary>
        public static DeviceCommand DisplayMessage => new DeviceCommand(
            InstrumentCommands_DisplayMessage_Display_Message,
            InstrumentCommands_OpenMessagePanel_Sending_user_information,
            "BCIS",
            DeviceCommandType.SendingDataCommand);

        /// <summary>
        /// Inline texts with identical name and description, as for the other tone generator and
        /// calibration entries below.
        /// </summary>
        public static DeviceCommand SwitchToneGeneratorOff => new DeviceCommand(
            "Switch tone generator off", "Switch tone generator off",
            "BCTF", DeviceCommandType.SendingDataCommand);

        public static DeviceCommand SetFrequency => new DeviceCommand(
            "Set the frequency with which the tone generator shall work",
            "Set the frequency with which the tone generator shall work", "BCSS",
            DeviceCommandType.SendingDataCommand);

        public static DeviceCommand SetFrequencyAndLevel => new DeviceCommand(
            "Set the frequency and level with which the tone generator shall work",
            "Set the frequency and level with which the tone generator shall work", "BCLF",
            DeviceCommandType.SendingDataCommand);

        public static DeviceCommand SetServiceDate => new DeviceCommand(
            "Set the actual date as service date and reset the next service data",
            "Set the actual date as service date and reset the next service data", "BCRS",
            DeviceCommandType.SendingDataCommand);

        /// <summary>
        /// Its description resource is also used by SetLicense.
        /// </summary>
        public static DeviceCommand SetFirmwareLicence => new DeviceCommand(
            InstrumentCommands_SetFirmwareLicence_Set_the_new_firmware_licence,
            InstrumentCommands_SetFirmwareLicence_Licensing_module, "BCSL",
            DeviceCommandType.SendingDataCommand);

        public static DeviceCommand SetProbeCalibrationValues => new DeviceCommand(
            "Set calibration values for the connected probe",
            "Set calibration values for the connected probe",
            "BCPC", DeviceCommandType.SendingDataCommand);

        public static DeviceCommand SetTransducerCalibrationValues => new DeviceCommand(
            "Set calibration values for the connected transducer",
            "Set calibration values for the connected transducer",
            "BCTC", DeviceCommandType.SendingDataCommand);

        public static DeviceCommand SetTransducerToneGenerator => new DeviceCommand(
            "Set the remote transducer tone generator",
            "Set the remote transducer tone generator",
            "BCTS", DeviceCommandType.SendingDataCommand);

        public static DeviceCommand SetDeviceConnector => new DeviceCommand(
            "Set the device connector","Set the device connector",
            "BCSP", DeviceCommandType.SendingDataCommand);

        public static DeviceCommand SetInstrumentMenu => new DeviceCommand(
            "Set remote a defined instrument menu",
            "Set remote a defined instrument menu",
            "BCBP", DeviceCommandType.SendingDataCommand);

        /// <summary>
        /// The only entry with a non-default wait: the object initializer runs after the
        /// constructors, replacing the default 0 with 50 for WaitPeriodAfterExecution on each new
        /// instance.
        /// </summary>
        public static DeviceCommand SetBaudRate => new DeviceCommand(
            InstrumentCommands_SetBaudRate_Set_communication_speed,
            InstrumentCommands_SetBaudRate_Changing_communication_speed,
            "BCBR",
            DeviceCommandType.SendingDataCommand)
        {
            WaitPeriodAfterExecution = 50
        };

        public static DeviceCommand SetLicense => new DeviceCommand(InstrumentCommands_SetLicense_Set_License,
            InstrumentCommands_SetFirmwareLicence_Licensing_module, "BCYS",
            DeviceCommandType.SendingDataCommand);

        public static DeviceCommand GetLicense => new DeviceCommand(InstrumentCommands_GetLicense_Get_License,
            InstrumentCommands_GetLicense_Getting_license_information, "BCYG", DeviceCommandType.ReceivingDataCommand);

        /// <summary>
        /// Receiving-direction command; like the others it starts in state Unknown with an empty
        /// received-data list.
        /// </summary>
        public static DeviceCommand GetDirectoryFileNames => new DeviceCommand(
            InstrumentCommands_GetDirectoryFileNames_Get_Directory,
            InstrumentCommands_GetDirectoryFileNames_Reading_storage_content, "BCLS",
            DeviceCommandType.ReceivingDataCommand);

        public static DeviceCommand CopyToFile => new DeviceCommand(
            InstrumentCommands_CopyToFile_Copy_Data,
            InstrumentCommands_AppendToInstrumentFlash_Sending_data,
            "BCCP",
            DeviceCommandType.SendingDataCommand);

        public static DeviceCommand DeleteFile => new DeviceCommand(InstrumentCommands_DeleteFile_Remove_Data,
            InstrumentCommands_RemoveBlockTypesFromInstrumentFlash_Removing_obsolete_data, "BCRM",
            DeviceCommandType.SendingDataCommand);

        public static DeviceCommand QuickFormat => new DeviceCommand(
            InstrumentCommands_QuickFormat_Quick_format_storage,
            InstrumentCommands_QuickFormat_Initializing_storage, "BCQF",
            DeviceCommandType.SendingDataCommand);

        public static DeviceCommand HandlePrintRequest => new DeviceCommand("Handle print request",
            "Handles an external print request", "BCPD", DeviceCommandType.ReceivingDataCommand);

        /// <summary>
        /// The property is named EchoPayload while its texts come from the DebugInstrument
        /// resources, so search by either name when changing it.
        /// </summary>
        public static DeviceCommand EchoPayload => new DeviceCommand(
            InstrumentCommands_DebugInstrument_DebugInstrument,
            InstrumentCommands_DebugInstrument_Send_Debug_Message_to_instrument, "BCXX",
            DeviceCommandType.SendingDataCommand);
    }
}
