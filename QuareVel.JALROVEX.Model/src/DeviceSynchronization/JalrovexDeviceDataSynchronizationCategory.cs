/*
 * Category codes for messages logged during device synchronization, grouped in hundreds: 10 to 22
 * generic, 100 to 109 for any stage, 500s download, 600s configuration and upload, 750s firmware,
 * 800 and 900 flash data conversion, 1000s device commands and 1500s docking station. Each group
 * leaves gaps so new members fit inside it. C# accepts duplicate enum values without error, so a
 * new member must be checked by hand against the numbers already used.
 */
namespace QuareVel.JALROVEX.Model.DeviceSynchronization
{
    public enum JalrovexDeviceDataSynchronizationCategory
    {
#pragma warning disable format
        // generic messages
        StartingDownloadUsingConnectionString =  10,
        /// <summary>
        /// High and normal speed switches are 20 and 21, with SwitchedSpeed at 22 as a third
        /// variant.
        /// </summary>
        SwitchedToHighSpeed =                    20,
        SwitchedToNormalSpeed =                  21,
        SwitchedSpeed =                          22,

        // characterises important message somewhere in the process
        OperationCancelled =                     100,
        /// <summary>
        /// Values 100 to 109 run without gaps, so the next member here would be 110.
        /// </summary>
        InvalidDeviceLicense =                   101,
        NoCommunicationLicense =                 102,
        DeviceUserLoginRequired =                103,
        DeviceTemporarilyNotAvailable =          104,
        DeviceCommunicationError =               105,
        DeviceFlashDataError =                   106,
        DeviceCommandExecutionError =            107,
        DeviceGeneralError =                     108,
        DeviceReadyWithoutTypeInformation =      109,

        // test data download
        DataDownloadInfo =                       500,
        NoDataToDownloadOnDevice =               501,
        /// <summary>
        /// Encrypted download uses 510 to 512 and plain download uses 520 to 522, each as start,
        /// rejected or failed, and completed at offsets 0, 1 and 2.
        /// </summary>
        StartDataDownloadEncrypted =             510,
        EncryptedDataDownloadRejected =          511,
        CompletedDataDownloadEncrypted =         512,
        StartDataDownload =                      520,
        DatadownloadFailed =                     521,
        CompletedDataDownload =                  522,
        LocalDataDownloadNotAvailable =          523,
        // NEXT ENTRY: 524

        CommentPhotoDownloadSkipped =            550,
        /// <summary>
        /// Comment photo download results 550 to 554 have names like
        /// CommentPhotoDeviceDownloadResultStateType members but unrelated numbers, e.g.
        /// EmptyRawData is 1 there and 551 here.
        /// </summary>
        CommentPhotoDownloadEmptyRawData =       551,
        CommentPhotoDownloadFailed =             552,
        CompletedCommentPhotoDownload =          553,
        CompletedCommentPhotoDownloadFailed =    554,
        // NEXT ENTRY: 555

        // configuration data upload
        DeviceConfigurationCompletedSuccessfully =601,
        DeviceConfigurationFailed =              602,
        DeviceConfigurationSynchronizationInfo = 603,
        // NEXT ENTRY: 604

        StartEncryptedConfigurationDataUpload =  610,
        /// <summary>
        /// Upload follows the download pattern one hundred higher, with encrypted values at 610 to
        /// 612 and plain ones at 620 to 622, e.g. download start 510 pairs with upload start 610.
        /// </summary>
        EncryptedConfigurationDataUploadRejected = 611,
        CompletedEncryptedConfigurationDataUpload = 612,
        StartConfigurationDataUpload =           620,
        ConfigurationDataUploadFailed =          621,
        CompletedConfigurationDataUpload =       622,
        /// <summary>
        /// 628 is declared ahead of 623 to 627; declaration order does not affect values, and 620
        /// to 629 are all taken.
        /// </summary>
        ConfigurationDataManagedRemotely =       628,

        CommentPhotoUploadSkipped =              623,
        CommentPhotoUploadExistsOnDeviceFailed = 624,
        CommentPhotoUploadFailed =               625,
        CompletedCommentPhotoUpload =            626,
        CompletedCommentPhotoUploadFailed =      627,
        ResetDeviceUsersFailed =                 629,

        /// <summary>
        /// Patient and test upload repeats the 601 to 603 shape at 630 to 632: completed, failed,
        /// info.
        /// </summary>
        PatientAndTestUploadCompletedSuccessfully= 630,
        PatientAndTestUploadFailed =             631,
        PatientAndTestUploadSynchronizationInfo= 632,
        // NEXT ENTRY: 633

        FirmwareUpdatedCompletedSuccessfully =   750,
        /// <summary>
        /// Firmware update results run from 750 to 754; missing or mismatched additional files form
        /// their own block at 760.
        /// </summary>
        FirmwareUpdateCompletedWithIssues =      751,
        FirmwareUpdateInfo =                     752,
        FirmwareUpdateFailed =                   753,
        FirmwareUpdateNotManagedLocally =        754,
        // NEXT ENTRY: 755

        FirmwareAdditionalFileMissing =          760,
        FirmwareAdditionalFileChecksumMismatch = 761,
        // NEXT ENTRY: 762

        
        FlashDataDeserializationCompleted =      800,
        FlashDataDeserializationFailed =         801,
        // NEXT ENTRY 802
                                                                            
        FlashDataSerializationCompleted =        900,
        FlashDataSerializationFailed =          901,
        // NEXT ENTRY 902

        // device management entries
        DisplayMessage =                         1000,
        DisplayMessageFailed =                   1001,
        /// <summary>
        /// Device commands mostly pair an action ending in 0 with its failure at the next value,
        /// e.g. SetDateTime 1010 and SetDateTimeFailed 1011; 1022 and 1042 add a second failure in
        /// their pair's decade.
        /// </summary>
        SetDateTime =                            1010,
        SetDateTimeFailed =                      1011,
        DeletedFlashRecordType =                 1020,
        DeletedFlashRecordTypeFailed =           1021,
        DeletedFlashRecordByIdFailed =           1022,
        DeletedDuplicates =                      1030,
        DeleteDuplicatesFailed =                 1031,
        GargabeCollected =                       1040,
        GarbageCollectorFailed =                 1041,
        GarbageCollectorEmptyOrphanFailed =      1042,
        ClosedMessagePanel =                     1050,
        CloseMessagePanelFailed =                1051,
        RebootDevice =                           1060, 
        RebootDeviceFailed =                     1061, 
        SwitchOffDevice =                        1070, 
        SwitchOffDeviceFailed =                  1071, 
        /// <summary>
        /// Configuration transactions use two pairs, start at 1100 and 1101 and completion at 1110
        /// and 1111.
        /// </summary>
        StartConfigurationTransaction =          1100,
        StartConfigurationTransactionFailed =    1101,
        CompletedConfigurationTransaction =      1110,
        CompletedConfigurationTransactionFailed= 1111,
        
        // docking  station messages
        DockingStationBridgeWareUpdateSuccessfully= 1510,
        /// <summary>
        /// Each docking station component takes its own decade from 1510, with success at 0,
        /// failure at 1 and skipped at 2; the Eprom decade at 1550 has no skipped member.
        /// </summary>
        DockingStationBridgeWareUpdateFailed=    1511,
        DockingStationBridgeWareUpdateSkipped=   1512,

        DockingStationPackagesBundleUpdateSuccessfully= 1520,
        DockingStationPackagesBundleUpdateFailed= 1521,
        DockingStationPackagesBundleUpdateSkipped=1522,

        DockingStationDirectPrintUpdateSuccessfully=1530,
        DockingStationDirectPrintUpdateFailed=   1531,
        DockingStationDirectPrintUpdateSkipped=  1532,

        DockingStationReportLogoUpdateSuccessfully=1540,
        DockingStationReportLogoUpdateFailed=    1541,
        DockingStationReportLogoUpdateSkipped=   1542,

        DockingStationEpromUpdateSuccessfully=   1550,
        DockingStationEpromUpdateFailed=         1551
#pragma warning restore format
    }
}
