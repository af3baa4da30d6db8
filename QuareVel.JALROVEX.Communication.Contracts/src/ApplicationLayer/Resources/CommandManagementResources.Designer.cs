namespace QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Resources
{
  /// <summary>
  ///   A strongly-typed resource class, for looking up localized strings, etc.
  /// </summary>
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
  internal class CommandManagementResources {
    
    private static global::System.Resources.ResourceManager resourceMan;
    
    private static global::System.Globalization.CultureInfo resourceCulture;
    
    internal CommandManagementResources() {
    }
    
    /// <summary>
    ///   Returns the cached ResourceManager instance used by this class.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Resources.ResourceManager ResourceManager {
      get {
        if (object.ReferenceEquals(resourceMan, null)) {
          global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Resources.CommandManagementResources", typeof(CommandManagementResources).Assembly);
          resourceMan = temp;
        }
        return resourceMan;
      }
    }
    
    /// <summary>
    ///   Overrides the current thread's CurrentUICulture property for all
    ///   resource lookups using this strongly typed resource class.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Globalization.CultureInfo Culture {
      get {
        return resourceCulture;
      }
      set {
        resourceCulture = value;
      }
    }
    
    internal static string InstrumentCommands_AppendToInstrumentFlash_Append_data_to_flash {
      get {
        return ResourceManager.GetString("InstrumentCommands_AppendToInstrumentFlash_Append_data_to_flash", resourceCulture);
      }
    }
    
    internal static string InstrumentCommands_AppendToInstrumentFlash_Sending_data {
      get {
        return ResourceManager.GetString("InstrumentCommands_AppendToInstrumentFlash_Sending_data", resourceCulture);
      }
    }
    
    internal static string InstrumentCommands_BeginConfiguartion_Starting_configuration {
      get {
        return ResourceManager.GetString("InstrumentCommands_BeginConfiguartion_Starting_configuration", resourceCulture);
      }
    }
    
    internal static string InstrumentCommands_BeginConfiguration_Begin_Configuration {
      get {
        return ResourceManager.GetString("InstrumentCommands_BeginConfiguration_Begin_Configuration", resourceCulture);
      }
    }
    
    internal static string InstrumentCommands_CloseMessagePanel_Close_Message_Panel {
      get {
        return ResourceManager.GetString("InstrumentCommands_CloseMessagePanel_Close_Message_Panel", resourceCulture);
      }
    }
    
    internal static string InstrumentCommands_CloseMessagePanel_Closing_user_information_panel {
      get {
        return ResourceManager.GetString("InstrumentCommands_CloseMessagePanel_Closing_user_information_panel", resourceCulture);
      }
    }
    
    internal static string InstrumentCommands_CollectGarbage_Collect_Garbage {
      get {
        return ResourceManager.GetString("InstrumentCommands_CollectGarbage_Collect_Garbage", resourceCulture);
      }
    }
    
    internal static string InstrumentCommands_CollectGarbage_Empty_Orphan {
      get {
        return ResourceManager.GetString("InstrumentCommands_CollectGarbage_Empty_Orphan", resourceCulture);
      }
    }
    
    internal static string InstrumentCommands_CommitConfiguration_Commit_Configuration {
      get {
        return ResourceManager.GetString("InstrumentCommands_CommitConfiguration_Commit_Configuration", resourceCulture);
      }
    }
    
    internal static string InstrumentCommands_CommitConfiguration_Finalizing_configuration {
      get {
        return ResourceManager.GetString("InstrumentCommands_CommitConfiguration_Finalizing_configuration", resourceCulture);
      }
    }
    
    internal static string InstrumentCommands_CopyFromFile_Copy_Data {
      get {
        return ResourceManager.GetString("InstrumentCommands_CopyFromFile_Copy_Data", resourceCulture);
      }
    }
    
    internal static string InstrumentCommands_CopyFromFile_Copy_Data_Getting_data {
      get {
        return ResourceManager.GetString("InstrumentCommands_CopyFromFile_Copy_Data_Getting_data", resourceCulture);
      }
    }
    
    internal static string InstrumentCommands_CopyToFile_Copy_Data {
      get {
        return ResourceManager.GetString("InstrumentCommands_CopyToFile_Copy_Data", resourceCulture);
      }
    }
    
    internal static string InstrumentCommands_DebugInstrument_DebugInstrument {
      get {
        return ResourceManager.GetString("InstrumentCommands_DebugInstrument_DebugInstrument", resourceCulture);
      }
    }
    
    internal static string InstrumentCommands_DebugInstrument_Send_Debug_Message_to_instrument {
      get {
        return ResourceManager.GetString("InstrumentCommands_DebugInstrument_Send_Debug_Message_to_instrument", resourceCulture);
      }
    }
    
    internal static string InstrumentCommands_DeleteDuplicates_Delete_Duplicates {
      get {
        return ResourceManager.GetString("InstrumentCommands_DeleteDuplicates_Delete_Duplicates", resourceCulture);
      }
    }
    
    internal static string InstrumentCommands_DeleteDuplicates_Deleting_obsolete_data {
      get {
        return ResourceManager.GetString("InstrumentCommands_DeleteDuplicates_Deleting_obsolete_data", resourceCulture);
      }
    }
    
    internal static string InstrumentCommands_DeleteFile_Remove_Data {
      get {
        return ResourceManager.GetString("InstrumentCommands_DeleteFile_Remove_Data", resourceCulture);
      }
    }
    
    internal static string InstrumentCommands_DisplayMessage_Display_Message {
      get {
        return ResourceManager.GetString("InstrumentCommands_DisplayMessage_Display_Message", resourceCulture);
      }
    }
    
    internal static string InstrumentCommands_GetDirectoryFileNames_Get_Directory {
      get {
        return ResourceManager.GetString("InstrumentCommands_GetDirectoryFileNames_Get_Directory", resourceCulture);
      }
    }
    
    internal static string InstrumentCommands_GetDirectoryFileNames_Reading_storage_content {
      get {
        return ResourceManager.GetString("InstrumentCommands_GetDirectoryFileNames_Reading_storage_content", resourceCulture);
      }
    }
    
    internal static string InstrumentCommands_GetFileHash_Display_Message {
      get {
        return ResourceManager.GetString("InstrumentCommands_GetFileHash_Display_Message", resourceCulture);
      }
    }
    
    internal static string InstrumentCommands_GetInstrumentFlash_Get_Flash_Data {
      get {
        return ResourceManager.GetString("InstrumentCommands_GetInstrumentFlash_Get_Flash_Data", resourceCulture);
      }
    }
    
    internal static string InstrumentCommands_GetInstrumentFlash_Getting_data {
      get {
        return ResourceManager.GetString("InstrumentCommands_GetInstrumentFlash_Getting_data", resourceCulture);
      }
    }
    
    internal static string InstrumentCommands_GetInstrumentInformation_Get_Device_Information {
      get {
        return ResourceManager.GetString("InstrumentCommands_GetInstrumentInformation_Get_Device_Information", resourceCulture);
      }
    }
    
    internal static string InstrumentCommands_GetInstrumentInformation_Getting_device_information {
      get {
        return ResourceManager.GetString("InstrumentCommands_GetInstrumentInformation_Getting_device_information", resourceCulture);
      }
    }
    
    internal static string InstrumentCommands_GetLicense_Get_License {
      get {
        return ResourceManager.GetString("InstrumentCommands_GetLicense_Get_License", resourceCulture);
      }
    }
    
    internal static string InstrumentCommands_GetLicense_Getting_license_information {
      get {
        return ResourceManager.GetString("InstrumentCommands_GetLicense_Getting_license_information", resourceCulture);
      }
    }
    
    internal static string InstrumentCommands_OpenMessagePanel_Open_Message_Panel {
      get {
        return ResourceManager.GetString("InstrumentCommands_OpenMessagePanel_Open_Message_Panel", resourceCulture);
      }
    }
    
    internal static string InstrumentCommands_OpenMessagePanel_Sending_user_information {
      get {
        return ResourceManager.GetString("InstrumentCommands_OpenMessagePanel_Sending_user_information", resourceCulture);
      }
    }
    
    internal static string InstrumentCommands_QuickFormat_Initializing_storage {
      get {
        return ResourceManager.GetString("InstrumentCommands_QuickFormat_Initializing_storage", resourceCulture);
      }
    }
    
    internal static string InstrumentCommands_QuickFormat_Quick_format_storage {
      get {
        return ResourceManager.GetString("InstrumentCommands_QuickFormat_Quick_format_storage", resourceCulture);
      }
    }
    
    internal static string InstrumentCommands_RebootInstrument_Reboot_Device {
      get {
        return ResourceManager.GetString("InstrumentCommands_RebootInstrument_Reboot_Device", resourceCulture);
      }
    }
    
    internal static string InstrumentCommands_RebootInstrument_Rebooting___ {
      get {
        return ResourceManager.GetString("InstrumentCommands_RebootInstrument_Rebooting___", resourceCulture);
      }
    }
    
    internal static string InstrumentCommands_RebootInstrument_SwitchOff_Device {
      get {
        return ResourceManager.GetString("InstrumentCommands_RebootInstrument_SwitchOff_Device", resourceCulture);
      }
    }
    
    internal static string InstrumentCommands_RebootInstrument_SwitchingOff {
      get {
        return ResourceManager.GetString("InstrumentCommands_RebootInstrument_SwitchingOff", resourceCulture);
      }
    }
    
    internal static string InstrumentCommands_RemoveBlockTypesFromInstrumentFlash_Remove_blocks_from_instrument_flash {
      get {
        return ResourceManager.GetString("InstrumentCommands_RemoveBlockTypesFromInstrumentFlash_Remove_blocks_from_instrument_flash", resourceCulture);
      }
    }
    
    internal static string InstrumentCommands_RemoveBlockTypesFromInstrumentFlash_Removing_obsolete_data {
      get {
        return ResourceManager.GetString("InstrumentCommands_RemoveBlockTypesFromInstrumentFlash_Removing_obsolete_data", resourceCulture);
      }
    }
    
    internal static string InstrumentCommands_ResetUsers_ResetDeviceUsers {
      get {
        return ResourceManager.GetString("InstrumentCommands_ResetUsers_ResetDeviceUsers", resourceCulture);
      }
    }
    
    internal static string InstrumentCommands_ResetUsers_Send_ResetUsers_Message_to_instrument {
      get {
        return ResourceManager.GetString("InstrumentCommands_ResetUsers_Send_ResetUsers_Message_to_instrument", resourceCulture);
      }
    }
    
    internal static string InstrumentCommands_SetBaudRate_Changing_communication_speed {
      get {
        return ResourceManager.GetString("InstrumentCommands_SetBaudRate_Changing_communication_speed", resourceCulture);
      }
    }
    
    internal static string InstrumentCommands_SetBaudRate_Set_communication_speed {
      get {
        return ResourceManager.GetString("InstrumentCommands_SetBaudRate_Set_communication_speed", resourceCulture);
      }
    }
    
    internal static string InstrumentCommands_SetDataTransferMessageText {
      get {
        return ResourceManager.GetString("InstrumentCommands_SetDataTransferMessageText", resourceCulture);
      }
    }
    
    internal static string InstrumentCommands_SetDateTime_Set_Date_and_Time {
      get {
        return ResourceManager.GetString("InstrumentCommands_SetDateTime_Set_Date_and_Time", resourceCulture);
      }
    }
    
    internal static string InstrumentCommands_SetDateTime_Setting_date_and_time {
      get {
        return ResourceManager.GetString("InstrumentCommands_SetDateTime_Setting_date_and_time", resourceCulture);
      }
    }
    
    internal static string InstrumentCommands_SetFirmwareLicence_Licensing_module {
      get {
        return ResourceManager.GetString("InstrumentCommands_SetFirmwareLicence_Licensing_module", resourceCulture);
      }
    }
    
    internal static string InstrumentCommands_SetFirmwareLicence_Set_the_new_firmware_licence {
      get {
        return ResourceManager.GetString("InstrumentCommands_SetFirmwareLicence_Set_the_new_firmware_licence", resourceCulture);
      }
    }
    
    internal static string InstrumentCommands_SetLicense_Set_License {
      get {
        return ResourceManager.GetString("InstrumentCommands_SetLicense_Set_License", resourceCulture);
      }
    }
    
    internal static string InstrumentCommands_UpdateInstrumentFirmware_Update_Firmware {
      get {
        return ResourceManager.GetString("InstrumentCommands_UpdateInstrumentFirmware_Update_Firmware", resourceCulture);
      }
    }
    
    internal static string InstrumentCommands_UpdateInstrumentFirmware_Updating_firmware {
      get {
        return ResourceManager.GetString("InstrumentCommands_UpdateInstrumentFirmware_Updating_firmware", resourceCulture);
      }
    }
  }
}
