/*
 * Assigns a 16-bit number to each named field, grouped under section banners for the record
 * header, patients, instruments, users, facilities, tracking, licenses, per-test results and the
 * file system. Members are plain constants with no behaviour of their own. Within a section the
 * values mostly share one high byte, e.g. 0x8Cxx for Tymp or 0x86xx for PTA, but several sections
 * borrow values from others, and declaration order often differs from numeric order. Some names
 * repeat another member's value, so a number read from data can match two names; the comments
 * below trace these runs, gaps and aliases.
 */
namespace QuareVel.InstrumentManagement.Model
{
    /// <summary>
    /// The ushort base bounds every member to 0x0000–0xFFFF and lets a cast such as
    /// (UniqueFieldNumbers)0x1234 succeed although no member has that value, so code that must
    /// accept only known numbers needs Enum.IsDefined; without [Flags], ToString on such a value
    /// prints the number. Aliases matter too: TeoaeScreeningTestResult and
    /// TeoaeDiagnosticTestResult are both 0x8101, so they cannot be two case labels of one switch
    /// or two keys of one dictionary, and ToString on 0x8101 may return either name.
    /// </summary>
    public enum UniqueFieldNumbers : ushort
    {
        /// <summary>
        /// Zero is default(UniqueFieldNumbers), so an unassigned field or a zero-filled value reads
        /// as Empty.
        /// </summary>
        Empty = 0x0000,

        // ---------------------------------------------------------------------------
        // Record Header
        // ---------------------------------------------------------------------------

        Sync = 0x6000,       //Sync =24576
        /// <summary>
        /// The header run from Sync 0x6000 to CreationDate 0x6009 is contiguous in declaration
        /// order, e.g. CheckSum = 0x6000 + 4 = 0x6004.
        /// </summary>
        RecordIdentifier = 0x6001,      //RecordIdentifier=24577
        DataBlockLength = 0x6002,      //DataBlockLength=24578
        ObsolationState = 0x6003,      //ObsolationState=24579
        CheckSum = 0x6004,      //CheckSum=24580
        PrimaryRecordId = 0x6005,      //PrimaryRecordId=24581
        ReferenceId = 0x6006,      //ReferenceId=24582
        UserId = 0x6007,       //UserId=24583
        FirmwareVersion = 0x6008,      //FirmwareVersion=24584    
        CreationDate = 0x6009,      //CreationDate=24585


        // ---------------------------------------------------------------------------
        // Instruments
        // ---------------------------------------------------------------------------

        InstrumentSerialNumberTest = 0x8008,  //Identifier bits: 1000 0000 | 0000 10xx   Instrument Serial Number sub record to identify instrument at db sync state=32776


        // ---------------------------------------------------------------------------
        // Patients
        // ---------------------------------------------------------------------------


        // Patient Properties

        PatientRecordNumber = 0x7101,      //PatientRecordNumber=28929       
        /// <summary>
        /// HospitalId 0x7136 lies outside the patient run 0x7101–0x711C, between
        /// RiskIndicatorSummary 0x7134 and MotherStreet 0x7137, so sorting by value moves it away
        /// from the other patient fields.
        /// </summary>
        HospitalId   = 0x7136,      //HospitalId=28982
        PatientForename = 0x7103,      //PatientForename=28931
        PatientSurname = 0x7105,      //PatientSurname=28933
        /// <summary>
        /// Declaration order differs from value order here (0x7102 follows 0x7105), and
        /// Enum.GetValues returns members sorted by value, so a loop over it lists
        /// PatientDateOfBirth right after PatientRecordNumber. 0x7104 has no member.
        /// </summary>
        PatientDateOfBirth = 0x7102,      //PatientDateOfBirth=28930
        PatientGender = 0x7106,      //PatientGender=28934
        PatientBirthLocation = 0x7109,      //PatientBirthLocation=28937
        PatientWeight = 0x7108,      //PatientWeight=28936
        PatientHeight= 0x7107,      //PatientHeight=28935
        PatientLanguageCode = 0x710A,      //PatientLanguageCode=28938
        PatientNationality = 0x710B,      //PatientNationality=28939
        PatientTitle = 0x710C,      //PatientTitle=28940
        PatientInitial = 0x710D,      //PatientInitial=28941
        PatientAlsoKnownAs = 0x710E,      //PatientAlsoKnownAs=28942
        PatientSocialSecurityNumber = 0x710F,      //PatientSocialSecurityNumber=28943
        PatientEMail1= 0x7110,      //PatientEMail1=28944
        PatientEMail2 = 0x7111,      //PatientEMail2=28945
        PatientCreated=0x7112,      //PatientCreated=28946
        PatientModified = 0x7113,      //PatientModified=28947
        PatientAddress1=0x7114,      //PatientAddress1=28948
        PatientAddress2=0x7115,      //PatientAddress2=28949
        PatientZipCode=0x7116,      //PatientZipCode=28950
        PatientCity=0x7117,      //PatientCity=28951
        PatientState = 0x7118,      //PatientState=28952
        PatientCountry=0x7119,      //PatientCountry=28953
        PatientPhone=0x711A,      //PatientPhone=28954
        PatientCellPhone= 0x711B,      //PatientCellPhone=28955
        /// <summary>
        /// PatientFax closes the run at 0x711C; 0x711D–0x711F have no member before NicuState
        /// 0x7120.
        /// </summary>
        PatientFax=0x711C,      //PatientFax=28956

        // Mother Data

        MotherForename = 0x7123,      //MotherForename=28963
        /// <summary>
        /// Mother and caregiver values interleave numerically with the consent values:
        /// 0x7120–0x7121 consent, 0x7123–0x7126 mother and caregiver names, 0x7134
        /// RiskIndicatorSummary, 0x7136 HospitalId, 0x7137–0x713A mother contact, 0x713B
        /// ScreeningConsent, 0x713D TrackingConsent, 0x713E MotherDateOfBirth.
        /// </summary>
        MotherSurname  = 0x7124,      //MotherSurname=28964
        MotherStreet   = 0x7137,      //MotherStreet=28983
        MotherZip      = 0x7138,      //MotherZip=28984
        MotherCity     = 0x7139,      //MotherCity=28985
        MotherPhone    = 0x713A,      //MotherPhone=28986
        MotherDateOfBirth = 0x713E,      //MotherDateOfBirth=28990
        CaregiverForename = 0x7125,      //CaregiverForename=28965
        CaregiverSurname = 0x7126,      //CaregiverSurname=28966


        // Consent
        NicuState = 0x7120,      //NicuState=28960
        ConsentState = 0x7121,      //ConsentState=28961
        RiskIndicatorSummary = 0x7134,             //RiskIndicatorSummary=28980
        ScreeningConsent=0x713B,      //ScreeningConsent=28987
        TrackingConsent=0x713D,      //TrackingConsent=28989
        /// <summary>
        /// 0x71FF is the highest 0x71xx value in the enum, far above the next lower member,
        /// MotherDateOfBirth 0x713E.
        /// </summary>
        IsTrackingPatient=0x71FF,      //IsTrackingPatient=29183


        // ---------------------------------------------------------------------------
        // Test App Result Records
        // ---------------------------------------------------------------------------

        // Result Header
        CommonTestResult = 0x8080,       //CommonTestResult=32896

        // Localization
        Localization01 = 0x7431,            //Localization01=29745
        /// <summary>
        /// Each LocalizationNN equals 0x7430 + NN with no gaps, e.g. Localization10 = 0x7430 + 10 =
        /// 0x743A and Localization48 = 0x7430 + 48 = 0x7460, so an index i from 1 to 48 maps to
        /// (UniqueFieldNumbers)(0x7430 + i).
        /// </summary>
        Localization02 = 0x7432, 
        Localization03 = 0x7433, 
        Localization04 = 0x7434, 
        Localization05 = 0x7435, 
        Localization06 = 0x7436, 
        Localization07 = 0x7437, 
        Localization08 = 0x7438, 
        Localization09 = 0x7439, 
        Localization10 = 0x743A, 
        Localization11 = 0x743B, 
        Localization12 = 0x743C, 
        Localization13 = 0x743D, 
        Localization14 = 0x743E, 
        Localization15 = 0x743F, 
        Localization16 = 0x7440, 
        Localization17 = 0x7441, 
        Localization18 = 0x7442, 
        Localization19 = 0x7443, 
        Localization20 = 0x7444, 
        Localization21 = 0x7445, 
        Localization22 = 0x7446, 
        Localization23 = 0x7447, 
        Localization24 = 0x7448, 
        Localization25 = 0x7449, 
        Localization26 = 0x744A, 
        Localization27 = 0x744B, 
        Localization28 = 0x744C, 
        Localization29 = 0x744D, 
        Localization30 = 0x744E, 
        Localization31 = 0x744F, 
        Localization32 = 0x7450, 
        Localization33 = 0x7451, 
        Localization34 = 0x7452, 
        Localization35 = 0x7453, 
        Localization36 = 0x7454, 
        Localization37 = 0x7455, 
        Localization38 = 0x7456, 
        Localization39 = 0x7457, 
        Localization40 = 0x7458, 
        Localization41 = 0x7459, 
        Localization42 = 0x745A, 
        Localization43 = 0x745B, 
        Localization44 = 0x745C, 
        Localization45 = 0x745D, 
        Localization46 = 0x745E, 
        Localization47 = 0x745F, 
        Localization48 = 0x7460,  //Localization48=29792
        /// <summary>
        /// Decimal 48 is a count, not a 0x74xx field number: it equals the number of Localization
        /// members, so it can bound the 0x7430 + i mapping above. As a member it is still the
        /// ushort value 0x0030, so Enum.GetValues lists it right after Empty and Enum.IsDefined
        /// accepts 48, which means code walking all members or checking numbers read from data
        /// treats it like a field.
        /// </summary>
        MaxLocalizations = 48,    // 48 Localization Times

        // Result Information
        RiskIndicatorId    = 0x7811,      //RiskIndicatorId=30737
        RiskIndicatorValue = 0x7812,      //RiskIndicatorValue=30738
        /// <summary>
        /// CommentText 0x7430 sits one below Localization01, so the 0x7430 + i mapping yields
        /// CommentText for i = 0; loops over localizations must start at 1.
        /// </summary>
        CommentText = 0x7430,      //CommentText=29744
        PredefinedCommentId = 0x7610,      //PredefinedCommentId=30224

        // ---------------------------------------------------------------------------
        // User Account
        // ---------------------------------------------------------------------------

        UserLoginName = 0xA000,            //UserLoginName=40960			
        /// <summary>
        /// The user account values run 0xA000–0xA00D with no member at 0xA001, 0xA006, 0xA007 or
        /// 0xA00A.
        /// </summary>
        UserForename = 0xA002,            //UserForename=40962
        UserSurname = 0xA003,            //UserSurname=40963
        UserPassword = 0xA004,            //UserPassword=40964
        UserLanguage = 0xA005,            //UserLanguage=40965

        UserFacilityId = 0xA008,            //UserFacilityId=40968
        UserProfileId = 0xA009,            //UserProfileId=40969


        UserLoginId = 0xA00B,            //UserLoginId=40971
        UserPasswordSalt = 0xA00C,            //UserPasswordSalt=40972
        UserFlags = 0xA00D,            //UserFlags=40973


        /// <summary>
        /// ProfilePermissionN = 0x7900 + N for N from 1 to 10, e.g. ProfilePermission10 = 0x790A;
        /// 0x7900 itself has no member.
        /// </summary>
        ProfilePermission1 = 0x7901,            //ProfilePermission1=30977
        ProfilePermission2 = 0x7902,            //ProfilePermission2=30978
        ProfilePermission3 = 0x7903,            //ProfilePermission3=30979
        ProfilePermission4 = 0x7904,            //ProfilePermission4=30980
        ProfilePermission5 = 0x7905,            //ProfilePermission5=30981
        ProfilePermission6 = 0x7906,            //ProfilePermission6=30982
        ProfilePermission7 = 0x7907,            //ProfilePermission7=30983
        ProfilePermission8 = 0x7908,            //ProfilePermission8=30984
        ProfilePermission9 = 0x7909,            //ProfilePermission9=30985
        ProfilePermission10 = 0x790A,            //ProfilePermission10=30986


        // ---------------------------------------------------------------------------
        // Facility
        // ---------------------------------------------------------------------------

        FacilityCode = 0xA101,            //FacilityCode=41217
        FacilityName = 0xA102,            //FacilityName=41218


        /// <summary>
        /// FacilityLocationN = 0xA110 + N for N from 0 to 9, e.g. FacilityLocation9 = 0xA119;
        /// numbering starts at 0, unlike ProfilePermission.
        /// </summary>
        FacilityLocation0 = 0xA110,            //FacilityLocation0=41232
        FacilityLocation1 = 0xA111,            //FacilityLocation1=41233
        FacilityLocation2 = 0xA112,            //FacilityLocation2=41234
        FacilityLocation3 = 0xA113,            //FacilityLocation3=41235
        FacilityLocation4 = 0xA114,            //FacilityLocation4=41236
        FacilityLocation5 = 0xA115,            //FacilityLocation5=41237
        FacilityLocation6 = 0xA116,            //FacilityLocation6=41238
        FacilityLocation7 = 0xA117,            //FacilityLocation7=41239
        FacilityLocation8 = 0xA118,            //FacilityLocation8=41240
        FacilityLocation9 = 0xA119,            //FacilityLocation9=41241

        // ---------------------------------------------------------------------------
        // User Defined Locations
        // ---------------------------------------------------------------------------

        LocationTypeName = 0xA202,            //LocationTypeName=41474  

        // ---------------------------------------------------------------------------
        // Tracking Roles
        // ---------------------------------------------------------------------------

        TrackingRole1Number = 0xA060,            //TrackingRole1Number=41056
        TrackingRole2Number = 0xA061,            //TrackingRole2Number=41057
        TrackingRole3Number = 0xA062,            //TrackingRole3Number=41058
        TrackingRole4Number = 0xA063,            //TrackingRole4Number=41059
        /// <summary>
        /// Each TrackingRoleNDescription is its TrackingRoleNNumber + 8: TrackingRole3Number 0xA062
        /// + 8 = 0xA06A = TrackingRole3Description; the numbers themselves are 0xA05F + N.
        /// </summary>
        TrackingRole1Description = 0xA068,            //TrackingRole1Description=41064
        TrackingRole2Description = 0xA069,            //TrackingRole2Description=41065
        TrackingRole3Description = 0xA06A,            //TrackingRole3Description=41066
        TrackingRole4Description = 0xA06B,            //TrackingRole4Description=41067

        // ---------------------------------------------------------------------------
        // Instruments Patient Data
        // ---------------------------------------------------------------------------

        NumberOfPatientFields = 0xA051,        //NumberOfPatientFields=41041
        /// <summary>
        /// The instrument patient-data values run 0xA051–0xA055, then PatientChecksumRemainder at
        /// 0xA057; 0xA056 has no member.
        /// </summary>
        PatientFieldList = 0xA052,        //PatientFieldList=41042    
        PatientConfigurationList = 0xA053,        //PatientConfigurationList=41043
        NumberOfSortLists = 0xA054,        //NumberOfSortLists=41044
        SortListConfiguration = 0xA055,        //SortListConfiguration=41045

        PatientChecksumRemainder = 0xA057,			//PatientChecksumRemainder = 41047



        // ---------------------------------------------------------------------------
        // Instrument Setup
        // ---------------------------------------------------------------------------

        PowerTimeout = 0xA07D,               //PowerTimeout=41085
        /// <summary>
        /// PowerTimeout 0xA07D and DisplayTimeout 0x5011 sit in different ranges; DisplayTimeout
        /// falls inside the 0x50xx instrument values below, between ProbeCalibrationDate 0x5010 and
        /// InstrumentTotalPatients 0x5013.
        /// </summary>
        DisplayTimeout = 0x5011,               //DisplayTimeout=20497

        // Read Only

        InstrumentDateTime = 0x5000,               //InstrumentDateTime=20480
        /// <summary>
        /// InstrumentDateTime above opens the 0x50xx run, and 0x5000–0x500D follow declaration
        /// order one step at a time, e.g. InstrumentFirmwareRevision = 0x5000 + 6 = 0x5006.
        /// </summary>
        InstrumentType = 0x5001,               //InstrumentType=20481
        InstrumentName = 0x5002,               //InstrumentName=20482
        InstrumentMemoryInUse = 0x5003,               //InstrumentMemoryInUse=20483
        InstrumentTotalMemory = 0x5004,               //InstrumentTotalMemory=20484
        InstrumentBatteryState = 0x5005,               //InstrumentBatteryState=20485
        InstrumentFirmwareRevision = 0x5006,               //InstrumentFirmwareRevision=20486
        InstrumentMessagePanelOpenIndicator = 0x5007,               //InstrumentMessagePanelOpenIndicator=20487
        InstrumentCurrentLanguage = 0x5008,               //InstrumentCurrentLanguage=20488
        InstrumentSerialNumber = 0x5009,               //InstrumentSerialNumber=20489
        InstrumentHardwareVersion = 0x500A,               //InstrumentHardwareVersion=20490
        InstrumentLanguagePackName = 0x500B,               //InstrumentLanguagePackName=20491
        InstrumentFirmwareBuildNumber = 0x500C,               //InstrumentFirmwareBuildNumber=20492
        InstrumentSoftwareLicense = 0x500D,               //InstrumentSoftwareLicense=20493

        InstrumentTotalPatients = 0x5013,               //InstrumentTotalPatients=20499
        InstrumentTotalTests = 0x5014,               //InstrumentTotalTests=20500
        /// <summary>
        /// 0x500F is declared between 0x5014 and 0x5015; 0x500E and 0x5012 have no member, and
        /// InstrumentNextServiceDate 0x5015 through InstrumentExtra3Unused 0x501B then follow in
        /// order.
        /// </summary>
        InstrumentLastServiceDate = 0x500f,               //InstrumentLastServiceDate = 20495,
        InstrumentNextServiceDate = 0x5015,               //InstrumentNextServiceDate=20501
        InstrumentSiteId = 0x5016,               //InstrumentSiteId=20502
        InstrumentSiteName = 0x5017,               //InstrumentSiteName=20503
        InstrumentTrackingSystem = 0x5018,               //InstrumentTrackingSystem=20504

        InstrumentCurrentUserId = 0x5026,               //InstrumentCurrentUserId=20518
        /// <summary>
        /// InstrumentIsTracking 0x5070 is the highest 0x50xx value in the enum, well apart from the
        /// 0x5000–0x5034 cluster that holds InstrumentCurrentUserId 0x5026.
        /// </summary>
        InstrumentIsTracking    = 0x5070,               //InstrumentIsTracking=20592

        InstrumentExtra1Unused = 0x5019,               //InstrumentExtra1Unused=20505
        InstrumentExtra2Unused = 0x501A,               //InstrumentExtra2Unused=20506
        InstrumentExtra3Unused = 0x501B,               //InstrumentExtra3Unused=20507


        // ---------------------------------------------------------------------------
        // User PC Setup
        // ---------------------------------------------------------------------------

        InstrumentStatus = 0x8888,               //InstrumentStatus=34952
        /// <summary>
        /// The PC setup values are consecutive: 0x8888, 0x8889, 0x888A.
        /// </summary>
        PcSoftwareVersion = 0x8889,               //PcSoftwareVersion=34953
        PcSoftwareType = 0x888A,               //PcSoftwareType=34954


        // ---------------------------------------------------------------------------
        // License
        // ---------------------------------------------------------------------------

        LicenseInstallationTimeStamp = 0xD001,              //LicenseInstallationTimestamp=53249
        /// <summary>
        /// License values run 0xD001–0xD003 in declaration order; the tracking values 0xD101–0xD109
        /// are the next members above them.
        /// </summary>
        LicensedModules = 0xD002,              //LicensedModules=53250
        SupportModules = 0xD003,              //SupportModules=53251


        /// <summary>
        /// SoftwareLicense repeats InstrumentSoftwareLicense's 0x500D, so the two names are one
        /// value: comparing either to a number read from data gives the same result, Enum.Parse of
        /// either name yields 0x500D, ToString on 0x500D may print either name, and Enum.GetValues
        /// returns 0x500D twice.
        /// </summary>
        SoftwareLicense = 0x500D,               //SoftwareLicense=20493


        // ---------------------------------------------------------------------------
        // AABR Screening-Result
        // ---------------------------------------------------------------------------
        AbrScreeningTestResult = 0x8201,       //AbrScreeningTestResult=33281

        /// <summary>
        /// The AABR screening fields share low bytes with the TEOAE fields 0x8103–0x8111 and the
        /// ECochG fields 0x8902–0x8912: progress is xx03, the graph scale xx06, frames xx08, the
        /// calibration group xx0A–xx0D, and the sampling rate xx0E in AABR and TEOAE.
        /// AbrScreeningFrames 0x8208, TeoaeScreeningFrames 0x8108 and ECochGFrames 0x8908 differ
        /// only in the high byte.
        /// </summary>
        AbrScreeningVersion = 0x8202,       //AbrScreeningVersion=33282
        AbrScreeningProgress = 0x8203,       //AbrScreeningProgress=33283
        AbrScreeningEeg = 0x8204,       //AbrScreeningEeg=33284
        AbrScreeningAbr = 0x8205,       //AbrScreeningAbr=33285
        AbrScreeningGraphScale = 0x8206,       //AbrScreeningGraphScale=33286
        AbrScreeningGraph = 0x8207,       //AbrScreeningGraph=33287
        AbrScreeningFrames = 0x8208,       //AbrScreeningFrames=33288
        AbrScreeningEnergy = 0x8209,       //AbrScreeningEnergy=33289

        AbrScreeningCalibrationFrames = 0x820A,       //AbrScreeningCalibrationFrames=33290
        AbrScreeningCalibrationValues = 0x820B,       //AbrScreeningCalibrationValues=33291
        AbrScreeningCalibrationGraphScale = 0x820C,       //AbrScreeningCalibrationGraphScale=33292
        AbrScreeningCalibrationGraph = 0x820D,       //AbrScreeningCalibrationGraph=33293
        AbrScreeningFrequencySamplingRate = 0x820E,       //AbrScreeningFrequencySamplingRate=33294
        AbrScreeningImpedances = 0x820F,       //AbrScreeningImpedances=33295

        AbrScreeningNotchAmplifier = 0x8210,       //AbrScreeningNotchAmplifier=33296
        AbrScreeningVariableNotchFrequency = 0x8211,       //AbrScreeningVariableNotchFrequency=33297
        AbrScreeningStimulusLevel = 0x8212,       //AbrScreeningStimulusLevel=33298


        /// <summary>
        /// AbrScreeningPresetLevel 0x82A1 has no alias, while the config-name and category values
        /// just above are also DPOAE screening names.
        /// </summary>
        AbrScreeningPresetConfigName = 0x82F2,       //AbrScreeningPresetConfigName=33522
        AbrScreeningPresetCategory = 0x82F1,       //AbrScreeningPresetCategory=33521
        AbrScreeningPresetLevel = 0x82A1,       //AbrScreeningPresetLevel=33441


        // ---------------------------------------------------------------------------
        // DPOAE-Screening-Result
        // ---------------------------------------------------------------------------

        DpoaeScreeningTestResult = 0x8301,       //DpoaeScreeningTestResult=33537
        /// <summary>
        /// DPOAE screening values start at 0x8301, skip 0x8302, then run 0x8303–0x8315 through
        /// DpoaeScreeningL2.
        /// </summary>
        DpoaeScreeningNumberOfTests = 0x8303,       //DpoaeScreeningNumberOfTests=33539
        /// <summary>
        /// DpoaeScreeningFrequencySamplingRate is 0x8304, not an xx0E slot as in the TEOAE and AABR
        /// sections, so the shared low-byte layout does not extend to DPOAE.
        /// </summary>
        DpoaeScreeningFrequencySamplingRate = 0x8304,       //DpoaeScreeningFrequencySamplingRate=33540

        DpoaeScreeningCalibrationFrames = 0x8305,       //DpoaeScreeningCalibrationFrames=33541
        DpoaeScreeningCalibrationValues = 0x8306,       //DpoaeScreeningCalibrationValues=33542
        DpoaeScreeningCalibrationGraphScale = 0x8307,       //DpoaeScreeningCalibrationGraphScale=33543
        DpoaeScreeningCalibrationGraph = 0x8308,       //DpoaeScreeningCalibrationGraph=33544
        /// <summary>
        /// The list members 0x8309–0x8313 run in declaration order, e.g. DpoaeScreeningNoiseList =
        /// 0x8309 + 6 = 0x830F.
        /// </summary>
        DpoaeScreeningFrequency1List = 0x8309,       //DpoaeScreeningFrequency1List=33545
        DpoaeScreeningFrequency2List = 0x830A,       //DpoaeScreeningFrequency2List=33546
        DpoaeScreeningFrequency1NormalizedList = 0x830B,       //DpoaeScreeningFrequency1NormalizedList=33547
        DpoaeScreeningFrequency2NormalizedList = 0x830C,       //DpoaeScreeningFrequency2NormalizedList=33548
        DpoaeScreeningSingleResultList = 0x830D,       //DpoaeScreeningSingleResultList=33549
        DpoaeScreeningDpoaeList = 0x830E,       //DpoaeScreeningDpoaeList=33550
        DpoaeScreeningNoiseList = 0x830F,       //DpoaeScreeningNoiseList=33551
        DpoaeScreeningFrameCounterList = 0x8310,       //DpoaeScreeningFrameCounterList=33552
        DpoaeScreeningReList = 0x8311,       //DpoaeScreeningReList=33553
        DpoaeScreeningImList = 0x8312,       //DpoaeScreeningImList=33554
        DpoaeScreeningEnergyList = 0x8313,       //DpoaeScreeningEnergyList=33555


        DpoaeScreeningL1= 0x8314,       //DpoaeScreeningL1 =33556
        DpoaeScreeningL2= 0x8315,       //DpoaeScreeningL2 =33557


        /// <summary>
        /// DpoaeScreeningPresetConfigName and DpoaeScreeningPresetCategory reuse 0x82F2 and 0x82F1
        /// from the AABR section, which lie in the 0x82xx range rather than the 0x83xx range around
        /// them, so a lookup keyed by value finds one entry for the AABR name and the DPOAE name.
        /// </summary>
        DpoaeScreeningPresetConfigName = 0x82F2,      //DpoaeScreeningPresetConfigName=33522
        DpoaeScreeningPresetCategory = 0x82F1,      //DpoaeScreeningPresetCategory=33521
        /// <summary>
        /// The DPOAE-specific preset values run 0x83A1–0x83A9 with no member at 0x83A6.
        /// </summary>
        DpoaeScreeningPresetL1 = 0x83A1,      //DpoaeScreeningPresetL1=33697
        DpoaeScreeningPresetL2 = 0x83A2,      //DpoaeScreeningPresetL2=33698
        DpoaeScreeningPresetFrequencies = 0x83A3,      //DpoaeScreeningPresetFrequencies=33699
        DpoaeScreeningPresetFrequencyOrders = 0x83A4,      //DpoaeScreeningPresetFrequencyOrders=33700
        DpoaeScreeningPresetCriterion = 0x83A5,      //DpoaeScreeningPresetCriterion=33701

        DpoaeScreeningPresetCriticalFrequencyValues = 0x83A7,      //DpoaeScreeningPresetCriticalFrequencyValues=33703
        DpoaeScreeningPresetMinimumFrequencyLevels = 0x83A8,      //DpoaeScreeningPresetMinimumFrequencyLevels=33704
        DpoaeScreeningPresetNoiseBandWidth = 0x83A9,      //DpoaeScreeningPresetNoiseBandWidth=33705

        // ---------------------------------------------------------------------------
        // TEOAE-Screening-Result
        // ---------------------------------------------------------------------------

        TeoaeScreeningTestResult = 0x8101,       //TeoaeScreeningTestResult=33025

        /// <summary>
        /// No TeoaeScreening member uses 0x8102; TeoaeDiagnosticVersion below holds it. Every other
        /// value from 0x8101 to 0x8111 here is also a TeoaeDiagnostic value.
        /// </summary>
        TeoaeScreeningProgress = 0x8103,       //TeoaeScreeningProgress=33027
        TeoaeScreeningNoise = 0x8104,       //TeoaeScreeningNoise=33028
        TeoaeScreeningTeoae = 0x8105,       //TeoaeScreeningTeoae=33029
        TeoaeScreeningGraphScale = 0x8106,       //TeoaeScreeningGraphScale=33030
        TeoaeScreeningGraph = 0x8107,       //TeoaeScreeningGraph=33031
        TeoaeScreeningFrames = 0x8108,       //TeoaeScreeningFrames=33032
        TeoaeScreeningEnergy = 0x8109,       //TeoaeScreeningEnergy=33033

        TeoaeScreeningCalibrationFrames = 0x810A,       //TeoaeScreeningCalibrationFrames=33034
        TeoaeScreeningCalibrationValues = 0x810B,       //TeoaeScreeningCalibrationValues=33035
        TeoaeScreeningCalibrationGraphScale = 0x810C,       //TeoaeScreeningCalibrationGraphScale=33036
        TeoaeScreeningCalibrationGraph = 0x810D,       //TeoaeScreeningCalibrationGraph=33037
        TeoaeScreeningFrequencySamplingRate = 0x810E,       //TeoaeScreeningFrequencySamplingRate=33038
        /// <summary>
        /// PeakIndex 0x810F, Artifact 0x8110 and Stability 0x8111 end the screening run; the same
        /// three values are TeoaeDiagnosticPeakIndex, TeoaeDiagnosticArtefact and
        /// TeoaeDiagnosticStability.
        /// </summary>
        TeoaeScreeningPeakIndex = 0x810F,       //TeoaeScreeningPeakIndex=33039
        TeoaeScreeningArtifact = 0x8110,       //TeoaeScreeningArtifact=33040
        TeoaeScreeningStability = 0x8111,       //TeoaeScreeningStability=33041

        // ---------------------------------------------------------------------------
        // General Test Result Data
        // ---------------------------------------------------------------------------

        TestModuleVersionNumber = 0x8001,			//TestModuleVersionNumber=32769
        /// <summary>
        /// General test values fill 0x8001–0x800F except 0x8002 and 0x800D; 0x8008 is
        /// InstrumentSerialNumberTest from the Instruments section, and 0x800C is declared before
        /// 0x800B.
        /// </summary>
        TestedEar = 0x8003,       //TestedEar=32771

        AdditionalTestPatientId = 0x8004,   //AdditionalTestPatientId=32772
        ProbeType = 0x8005,       //ProbeType=32773

        ProbeSerialNumber = 0x8006,       //ProbeSerialNumber=32774
        TestTimeStamp = 0x8007,       //TestTimeStamp=32775


        ProbeTestCounter = 0x8009,       //ProbeTestCounter=32777
        /// <summary>
        /// The two probe calibration dates sit in the 0x50xx instrument range, at 0x5010 and
        /// 0x5020, not in the 0x80xx range of the surrounding fields.
        /// </summary>
        ProbeCalibrationDate = 0x5010,       //ProbeCalibrationDate=20496
        ProbeNextCalibrationDate = 0x5020,       //ProbeNextCalibrationDate=20512


        TestDuration = 0x800A,       //TestDuration=32778
        ProbeStatus = 0x800C,       //ProbeStatus=32780

        TestName = 0x800B,       //TestName=32779


        LocationId = 0x800e,       //LocationId=32782
        FacilityId = 0x800f,       //FacilityId=32783

        /// <summary>
        /// The transducer values run 0x5030–0x5034, also in the 0x50xx range.
        /// </summary>
        TransducerTypes = 0x5030,       //TransducerTypes=20528
        TransducerLastServiceDates = 0x5031,       //TransducerLastServiceDates=20529
        TransducerNextServiceDates = 0x5032,       //TransducerNextServiceDates=20530
        TransducerSerialNumbers = 0x5033,       //TransducerSerialNumbers=20531
        TransducerTestCounters = 0x5034,       //TransducerTestCounters=20532

        /// <summary>
        /// The tracking values use all nine of 0xD101–0xD109 but are declared out of order:
        /// TrackingRole 0xD106 and TrackingRoleText 0xD109 come first, and 0xD108 is declared
        /// before 0xD107.
        /// </summary>
        TrackingRole = 0xD106,       //TrackingRole=53510

        TrackingRoleText = 0xD109,       //TrackingRoleText=53513

        TrackingAttendance          =  0xD101,       //TrackingAttendance=53505
        TrackingReassessment        =  0xD102,       //TrackingReassessment=53506
        TrackingResultBothEars      =  0xD103,       //TrackingResultBothEars=53507
        TrackingLeftEarIcdCode      =  0xD104,       //TrackingLeftEarIcdCode=53508
        TrackingRightEarIcdCode     =  0xD108,       //TrackingRightEarIcdCode = 53512
        TrackingComment             =  0xD107,       //TrackingComment=53511
        TrackingTestReferences      =  0xD105,       //TrackingTestReferences=53509


        // ---------------------------------------------------------------------------
        // AABR Quick Test Data
        // ---------------------------------------------------------------------------

        AbrQuickTestResult = 0x8201,           //AbrQuickTestResult=33281

        /// <summary>
        /// AbrQuickTestResult above reuses AbrScreeningTestResult's 0x8201, and
        /// AbrQuickEegAmplitude reuses AbrScreeningEeg's 0x8204, so one field number carries both
        /// the screening and the quick-test name.
        /// </summary>
        AbrQuickEegAmplitude = 0x8204,           //AbrQuickEegAmplitude=33284

        /// <summary>
        /// AbrQuickWaveN = 0x827F + N for N from 1 to 16, e.g. AbrQuickWave16 = 0x827F + 16 =
        /// 0x828F.
        /// </summary>
        AbrQuickWave1 = 0x8280,		//AbrQuickWave1=33408
        AbrQuickWave2 = 0x8281,		//AbrQuickWave2=33409
        AbrQuickWave3 = 0x8282,		//AbrQuickWave3=33410
        AbrQuickWave4 = 0x8283,		//AbrQuickWave4=33411
        AbrQuickWave5 = 0x8284,		//AbrQuickWave5=33412
        AbrQuickWave6 = 0x8285,		//AbrQuickWave6=33413
        AbrQuickWave7 = 0x8286,		//AbrQuickWave7=33414
        AbrQuickWave8 = 0x8287,		//AbrQuickWave8=33415
        AbrQuickWave9 = 0x8288,		//AbrQuickWave9=33416
        AbrQuickWave10 = 0x8289,		//AbrQuickWave10=33417
        AbrQuickWave11 = 0x828a,		//AbrQuickWave11=33418
        AbrQuickWave12 = 0x828b,		//AbrQuickWave12=33419
        AbrQuickWave13 = 0x828c,		//AbrQuickWave13=33420
        AbrQuickWave14 = 0x828d,		//AbrQuickWave14=33421
        AbrQuickWave15 = 0x828e,		//AbrQuickWave15=33422
        AbrQuickWave16 = 0x828f,		//AbrQuickWave16=33423

        /// <summary>
        /// For a trace index N, AbrWaveCrN = AbrWaveLabelN + 0x10 and AbrQuickWaveN = AbrWaveLabelN
        /// + 0x60, e.g. for N = 5: 0x8224, 0x8234 and 0x8284; the labels and Cr values together
        /// fill 0x8220–0x823F.
        /// </summary>
        AbrWaveCr1 = 0x8230,		//AbrWaveCr1=33328
        AbrWaveCr2 = 0x8231,		//AbrWaveCr2=33329
        AbrWaveCr3 = 0x8232,		//AbrWaveCr3=33330
        AbrWaveCr4 = 0x8233,		//AbrWaveCr4=33331
        AbrWaveCr5 = 0x8234,		//AbrWaveCr5=33332
        AbrWaveCr6 = 0x8235,		//AbrWaveCr6=33333
        AbrWaveCr7 = 0x8236,		//AbrWaveCr7=33334
        AbrWaveCr8 = 0x8237,		//AbrWaveCr8=33335
        AbrWaveCr9 = 0x8238,		//AbrWaveCr9=33336
        AbrWaveCr10 = 0x8239,		//AbrWaveCr10=33337
        AbrWaveCr11 = 0x823A,		//AbrWaveCr11=33338
        AbrWaveCr12 = 0x823B,		//AbrWaveCr12=33339
        AbrWaveCr13 = 0x823C,		//AbrWaveCr13=33340
        AbrWaveCr14 = 0x823D,		//AbrWaveCr14=33341
        AbrWaveCr15 = 0x823E,		//AbrWaveCr15=33342
        AbrWaveCr16 = 0x823F,		//AbrWaveCr16=33343


        /// <summary>
        /// AbrEpromData and AbrQuickParameterSettings both equal 0x92E4, the sole 0x92xx number in
        /// the enum, so they are aliases.
        /// </summary>
        AbrEpromData = 0x92E4,     //AbrEpromData=37604

        /// <summary>
        /// AbrMainFrequency reuses 0x8211 from AbrScreeningVariableNotchFrequency, so both names
        /// are one value.
        /// </summary>
        AbrMainFrequency = 0x8211,           //AbrMainFrequency=33297
        /// <summary>
        /// AbrTransducerAttenuator reuses 0x850C from DpoaeDiagnosticCalibrationValues, a value in
        /// the DPOAE diagnostic range rather than the 0x82xx AABR range.
        /// </summary>
        AbrTransducerAttenuator = 0x850C,           //AbrTransducerAttenuator=34060

        /// <summary>
        /// The quick-test settings run 0x82B0–0x82BE in order, with no member at 0x82BB or 0x82BD.
        /// </summary>
        AbrQuickStimulusLevel = 0x82B0,			//AbrQuickStimulusLevel = 33456,
        AbrQuickNumberOfTraces = 0x82B1,			//AbrQuickNumberOfTraces = 33457,
        AbrQuickInterStimulusInterval = 0x82B2,			//AbrQuickInterStimulusInterval = 33458,
        AbrQuickPlotStart = 0x82B3,			//AbrQuickPlotStart = 33459,
        AbrQuickPlotEnd = 0x82B4,			//AbrQuickPlotEnd = 33460,
        AbrQuickStimulusType = 0x82B5,			//AbrQuickStimulusType = 33461,
        AbrQuickStimulusPolarity = 0x82B6,			//AbrQuickStimulusPolarity = 33462,
        AbrQuickMaxFramesPerTrace = 0x82B7,			//AbrQuickMaxFramesPerTrace = 33463,
        AbrQuickOptions = 0x82B8,			//AbrQuickOptions = 33464,
        AbrQuickDelay = 0x82B9,			//AbrQuickDelay = 33465,
        AbrQuickMaskingLevel = 0x82BA,			//AbrQuickMaskingLevel = 33466,
        AbrQuickNoiseStop = 0x82BC,			//AbrQuickNoiseStop = 33468,
        AbrQuickBurstConfig = 0x82BE,			//AbrQuickBurstConfig = 33470,

        /// <summary>
        /// These decimal literals continue the hex run: 33505 = 0x8200 + 225 = 0x82E1, and 33506,
        /// 33507 and 33509–33513 are 0x82E2, 0x82E3 and 0x82E5–0x82E9; 33508 (0x82E4) has no
        /// member, nor does 0x82E0 between AbrQuickTraceHide 0x82DF and 0x82E1. AbrQuickNormAreaId
        /// 0x82EA (33514) follows.
        /// </summary>
        AbrQuickNumberOfFrames = 33505,
        AbrQuickTrafficLightStatus = 33506,

        AbrQuickAbrCriterion = 33507,			 

        AbrQuickElectrodeImpedance1 = 33509,
        AbrQuickElectrodeImpedance2 = 33510,


        AbrQuickWeightSum = 33511,
        AbrQuickScalingFactorsForTraces = 33512,
        AbrQuickResidualNoiseInNv = 33513,
        AbrQuickNormAreaId = 0x82EA,			//AbrQuickNormAreaId=33514
        /// <summary>
        /// AbrQuickAgeGroup is defined from AbrQuickNormAreaId, so it follows that member's value;
        /// changing 0x82EA changes both, and ToString on that value may print either name.
        /// </summary>
        AbrQuickAgeGroup = AbrQuickNormAreaId,			// Historical  
        /// <summary>
        /// AbrQuickPresetName 0x82EB is the same value as DpoaePresetName in the DPOAE diagnostic
        /// section.
        /// </summary>
        AbrQuickPresetName = 0x82EB,           //AbrQuickPresetName=33515

		AbrQuickImpedanceEvents = 0x82EC,		//AbrQuickImpedanceEvents = 33516

		/// <summary>
		/// Same value as AbrEpromData but written as its own literal, unlike AbrQuickAgeGroup;
		/// editing one 0x92E4 literal without the other splits the two names.
		/// </summary>
		AbrQuickParameterSettings = 0x92E4,     	//AbrQuickParameterSettings=37604

		/// <summary>
		/// AbrRateModeLevel 0x8213 and AbrRejectVoltage 0x8214 continue directly after
		/// AbrScreeningStimulusLevel 0x8212.
		/// </summary>
		AbrRateModeLevel = 0x8213,           //AbrRateModeLevel=33299
        AbrRejectVoltage = 0x8214,           //AbrRejectVoltage=33300
        AbrRejectedFrames = 0x82EF,           //AbrRejectedFrames=33519

        /// <summary>
        /// The Jewett value fields step by two, 0x82C1, 0x82C3, 0x82C5, leaving 0x82C2 and 0x82C4
        /// without a member, and AbrQuickJewettSn10 sits at 0x82CA.
        /// </summary>
        AbrQuickJewett1Values = 0x82C1,     //	AbrQuickJewett1Values = 33473,
        AbrQuickJewett2Values = 0x82C3,		//	AbrQuickJewett2Values = 33475,
        AbrQuickJewett3Values = 0x82C5,		//	AbrQuickJewett3Values = 33477,

        AbrQuickJewettSn10 = 0x82CA,			//	AbrQuickJewettSn10 = 33482,

        /// <summary>
        /// Each valid-flags member is its value member + 0x10: AbrQuickJewett2Values 0x82C3 + 0x10
        /// = 0x82D3 = AbrQuickJewett2ValidFlags, and Sn10 0x82CA maps to 0x82DA likewise.
        /// </summary>
        AbrQuickJewett1ValidFlags = 0x82D1,			//	AbrQuickJewett1ValidFlags = 33489,
        AbrQuickJewett2ValidFlags = 0x82D3,			//  AbrQuickJewett2ValidFlags = 33491
        AbrQuickJewett3ValidFlags = 0x82D5,			//	AbrQuickJewett3ValidFlags = 33493,

        AbrQuickJewettSn10ValidFlags = 0x82DA,				//	AbrQuickJewettSn10ValidFlags = 33498,

        AbrWaveLabel1 = 0x8220,		//	AbrWaveLabel1 = 33312
        AbrWaveLabel2 = 0x8221,		//	AbrWaveLabel2 = 33313,
        AbrWaveLabel3 = 0x8222,		//	AbrWaveLabel3 = 33314,
        AbrWaveLabel4 = 0x8223,		//	AbrWaveLabel4 = 33315,
        AbrWaveLabel5 = 0x8224,		//	AbrWaveLabel5 = 33316,
        AbrWaveLabel6 = 0x8225,		//	AbrWaveLabel6 = 33317,
        AbrWaveLabel7 = 0x8226,		//	AbrWaveLabel7 = 33318,
        AbrWaveLabel8 = 0x8227,		//	AbrWaveLabel8 = 33319,
        AbrWaveLabel9 = 0x8228,		//	AbrWaveLabel9 = 33320,
        AbrWaveLabel10 = 0x8229,		//	AbrWaveLabel10 = 33321,
        AbrWaveLabel11 = 0x822A,		//	AbrWaveLabel11 = 33322,
        AbrWaveLabel12 = 0x822B,		//	AbrWaveLabel12 = 33323,
        AbrWaveLabel13 = 0x822C,		//	AbrWaveLabel13 = 33324,
        AbrWaveLabel14 = 0x822D,		//	AbrWaveLabel14 = 33325,
        AbrWaveLabel15 = 0x822E,		//	AbrWaveLabel15 = 33326,
        AbrWaveLabel16 = 0x822F,		//	AbrWaveLabel16 = 33327

        /// <summary>
        /// 0x82D6 and 0x82D7 fall between the valid-flags values 0x82D5 and 0x82DA.
        /// </summary>
        AbrQuickJewett5AutomaticPosition = 0x82D6,		//AbrQuickJewett5AutomaticPosition = 33494
        AbrQuickJewett5AutomaticValue = 0x82D7,		//AbrQuickJewett5AutomaticValue = 33495

        AbrQuickTraceHide = 0x82DF,    //AbrQuickTraceHide=33503

        /// <summary>
        /// EAbrInterstimulusLevel 0x82ED follows AbrQuickImpedanceEvents 0x82EC; 0x82EE has no
        /// member before AbrRejectedFrames 0x82EF.
        /// </summary>
        EAbrInterstimulusLevel = 0x82ED,		//EAbrInterstimulusLevel=33517

        // ---------------------------------------------------------------------------
        // ASSR Test Result
        // ---------------------------------------------------------------------------

        AssrResult = 0x81A0,       //AssrResult=33184

        /// <summary>
        /// ASSR values run 0x81A0–0x81A8, then AssrMode at 0x81AA; 0x81A9 has no member.
        /// </summary>
        AssrSettings = 0x81A1,       //AssrSettings=33185
        AssrPoints = 0x81A2,       //AssrPoints=33186
        AssrThresholdFrequencies = 0x81A3,       //AssrThresholdFrequencies=33187
        AssrThresholdValuesLeft = 0x81A4,       //AssrThresholdValuesLeft=33188

        AssrThresholdValuesRight = 0x81A5,       //AssrThresholdValuesRight=33189
        AssrThresholdTpyeLeft = 0x81A6,       //AssrThresholdTpyeLeft=33190
        AssrThresholdTypeRight = 0x81A7,       //AssrThresholdTypeRight=33191
        AssrOvertones = 0x81A8,       //AssrOvertones=33192
        AssrMode = 0x81AA,       //AssrMode=33194

        // ---------------------------------------------------------------------------
        // ECcochG Test Result
        // ---------------------------------------------------------------------------

        ECochGResult = 0x8901,       //ECochGResult=35073
        /// <summary>
        /// ECochGResult above and each ECochG value through 0x8912 equal the AbrScreening value
        /// with the same low byte plus 0x0700, e.g. ECochGStimLevel 0x8912 =
        /// AbrScreeningStimulusLevel 0x8212 + 0x0700; ECochGEcg and ECochGWaveForm take the slots
        /// of AbrScreeningAbr and AbrScreeningGraph.
        /// </summary>
        ECochGVersion = 0x8902,       //ECochGVersion=35074
        ECochGProgress = 0x8903,       //ECochGProgress=35075
        ECochGEeg = 0x8904,       //ECochGEeg=35076
        ECochGEcg = 0x8905,       //ECochGEcg=35077
        ECochGGraphScale = 0x8906,       //ECochGGraphScale=35078
        ECochGWaveForm = 0x8907,       //ECochGWaveForm=35079
        ECochGFrames = 0x8908,       //ECochGFrames=35080
        ECochGEnergy = 0x8909,       //ECochGEnergy=35081
        ECochGCalFrames = 0x890a,       //ECochGCalFrames=35082
        ECochGCalValue = 0x890b,       //ECochGCalValue=35083
        ECochGCalGraphScale = 0x890c,       //ECochGCalGraphScale=35084
        ECochGCalGraph = 0x890d,       //ECochGCalGraph=35085
        /// <summary>
        /// 0x890E has no member, unlike the AABR and TEOAE sampling-rate slots at xx0E.
        /// </summary>
        ECochGImpedance = 0x890f,       //ECochGImpedance=35087
        ECochGNotchAmp = 0x8910,       //ECochGNotchAmp=35088
        ECochGVNotchFreq = 0x8911,       //ECochGVNotchFreq=35089
        ECochGStimLevel = 0x8912,       //ECochGStimLevel=35090
        /// <summary>
        /// From ECochGIsi 0x8913 the values run in order to 0x891D; the marker pair then sits at
        /// 0x8930–0x8931.
        /// </summary>
        ECochGIsi = 0x8913,       //ECochGIsi=35091
        ECochGPlotStart = 0x8914,       //ECochGPlotStart=35092
        ECochGPlotEnd = 0x8915,       //ECochGPlotEnd=35093
        EcochGPresetName = 0x8916,       //EcochGPresetName=35094
        ECochGImpEvents = 0x8917,       //ECochGImpEvents=35095
        ECochGOptions = 0x8918,       //ECochGOptions=35096
        ECochGStimType = 0x8919,       //ECochGStimType=35097
        ECochGStimPolarity = 0x891a,       //ECochGStimPolarity=35098
        ECochGMaxFrames = 0x891b,       //ECochGMaxFrames=35099
        ECochGEeprom = 0x891c,       //ECochGEeprom=35100

        ECochGResidualNoiseInNv = 0x891d,       //ECochGResidualNoiseInNv=35101

        ECochGMarkersPos = 0x8930,       //ECochGMarkersPos=35120
        ECochGMarkersValidFlags = 0x8931,       //ECochGMarkersValidFlags=35121


        // ---------------------------------------------------------------------------
        // DPOAE (Diag Test) Test Result
        // ---------------------------------------------------------------------------

        DpoaePresetName = 0x82EB,        //DpoaePresetName=33515

        /// <summary>
        /// The DPOAE diagnostic setup values are declared out of order and spread over
        /// 0x8523–0x8531: 0x8523, 0x8526, 0x8528, 0x8530, then 0x8525 and 0x8531, with
        /// OaeLeakCheckStatus from the instrument range between them.
        /// </summary>
        DpoaeSettings = 0x8523,        //DpoaeSettings=34083

        DpdiagEepromSetting = 0x8526,        //DpdiagEepromSetting=34086

        DpoaeQuickOverallCriterion = 0x8528,        //DpoaeQuickOverallCriterion=34088

        DpoaeSingleCriterion = 0x8530,        //DpoaeSingleCriterion=34096

        /// <summary>
        /// OaeLeakCheckStatus 0x5025 lies in the 0x50xx instrument range, next to
        /// InstrumentCurrentUserId 0x5026, not in the 0x85xx range of this section.
        /// </summary>
        OaeLeakCheckStatus = 0x5025,        //OaeLeakCheckStatus=20517

        DpoaeRecalibrations = 0x8525,        //DpoaeRecalibrations=34085
        DpoaeCalibrationResult = 0x8531,        //DpoaeCalibrationResult=34097



        /// <summary>
        /// The diagnostic result values cover 0x8500 to 0x8534, with no member at 0x8520, 0x8524,
        /// 0x8527 or 0x8529–0x852F.
        /// </summary>
        DpoaeDiagnosticTestResult = 0x8500,        //DpoaeDiagnosticTestResult=34048
        DpoaeDiagnosticVersion = 0x8501,        //DpoaeDiagnosticVersion=34049
        DpoaeDiagnosticMode = 0x8502,        //DpoaeDiagnosticMode=34050
        DpoaeDiagnosticNumberOfFrequencies = 0x8503,        //DpoaeDiagnosticNumberOfFrequencies=34051
        DpoaeDiagnosticNumberOfPoints = 0x8504,        //DpoaeDiagnosticNumberOfPoints=34052
        DpoaeDiagnosticF2Array = 0x8505,        //DpoaeDiagnosticF2Array=34053

        DpoaeDiagnosticEstimatedThresholdTypeCodes = 0x8506,        //DpoaeDiagnosticEstimatedThresholdTypeCodes=34054
        DpoaeDiagnosticEstimatedThresholdValues = 0x8507,        //DpoaeDiagnosticEstimatedThresholdValues=34055
        DpoaeDiagnosticEstimatedThresholdL2Min = 0x8508,        //DpoaeDiagnosticEstimatedThresholdL2Min=34056

        /// <summary>
        /// Obsolete with false makes references to this name compile with a warning, while the
        /// value 0x8509 still appears in Enum.GetValues, passes Enum.IsDefined and results from a
        /// cast of 0x8509, so removing the member would change what those calls report. The same
        /// holds for each Obsolete member below that passes false.
        /// </summary>
        [System.Obsolete("Not deliverd by VANTORA firmware anymore since revision 3163", false)]
        DpoaeDiagnosticQuickModeSingleResults = 0x8509,    //DpoaeDiagnosticQuickModeSingleResults=34057


        DpoaeDiagnosticFrequencySamplingRate = 0x850a,        //DpoaeDiagnosticFrequencySamplingRate=34058

        DpoaeDiagnosticCalibrationFrames = 0x850b,        //DpoaeDiagnosticCalibrationFrames=34059
        DpoaeDiagnosticCalibrationValues = 0x850c,        //DpoaeDiagnosticCalibrationValues=34060
        DpoaeDiagnosticCalibrationGraphScale = 0x850d,        //DpoaeDiagnosticCalibrationGraphScale=34061
        DpoaeDiagnosticCalibrationGraph = 0x850e,        //DpoaeDiagnosticCalibrationGraph=34062

        [System.Obsolete("Not deliverd by VANTORA firmware anymore since 04/13 (revision < 5511)", false)]
        DpoaeDiagnosticFrequency1List = 0x850f,        //DpoaeDiagnosticFrequency1List=34063

        /// <summary>
        /// DpoaeDiagnosticFrequency2List 0x8510 carries no Obsolete attribute, while Frequency1List
        /// 0x850F above does.
        /// </summary>
        DpoaeDiagnosticFrequency2List = 0x8510,        //DpoaeDiagnosticFrequency2List=34064

        [System.Obsolete("Not deliverd by VANTORA firmware anymore since 04/13 (revision < 5511)", false)]
        DpoaeDiagnosticFrequency1NormalizedList = 0x8511,        //DpoaeDiagnosticFrequency1NormalizedList=34065

        [System.Obsolete("Not deliverd by VANTORA firmware anymore since 04/13 (revision < 5511)", false)]
        DpoaeDiagnosticFrequency2NormalizedList = 0x8512,        //DpoaeDiagnosticFrequency2NormalizedList=34066

        /// <summary>
        /// The nominal-level pair 0x8513–0x8514 carries no Obsolete attribute, unlike the
        /// neighbouring list members 0x8511–0x8512 and 0x8515–0x8518, so referencing them compiles
        /// without a warning.
        /// </summary>
        DpoaeDiagnosticFrequency1NominalLevels = 0x8513,        //DpoaeDiagnosticFrequency1NominalLevels=34067
        DpoaeDiagnosticFrequency2NominalLevels = 0x8514,        //DpoaeDiagnosticFrequency2NominalLevels=34068

        [System.Obsolete("Not deliverd by VANTORA firmware anymore since 04/13 (revision < 5511)", false)]
        DpoaeDiagnosticFrequency1Dspmults = 0x8515,        //DpoaeDiagnosticFrequency1Dspmults=34069

        [System.Obsolete("Not deliverd by VANTORA firmware anymore since 04/13 (revision < 5511)", false)]
        DpoaeDiagnosticFrequency2Dspmults = 0x8516,        //DpoaeDiagnosticFrequency2Dspmults=34070

        [System.Obsolete("Not deliverd by VANTORA firmware anymore since 04/13 (revision < 5511)", false)]
        DpoaeDiagnosticFrequency1Atts = 0x8517,        //DpoaeDiagnosticFrequency1Atts=34071

        [System.Obsolete("Not deliverd by VANTORA firmware anymore since 04/13 (revision < 5511)", false)]
        DpoaeDiagnosticFrequency2Atts = 0x8518,        //DpoaeDiagnosticFrequency2Atts=34072

        /// <summary>
        /// The single-result, DPOAE, noise and frame-counter lists 0x8519–0x851C carry no Obsolete
        /// attribute; 0x851D–0x851F below do.
        /// </summary>
        DpoaeDiagnosticSingleResultList = 0x8519,        //DpoaeDiagnosticSingleResultList=34073

        DpoaeDiagnosticDpoaeList = 0x851a,        //DpoaeDiagnosticDpoaeList=34074
        DpoaeDiagnosticNoiseList = 0x851b,        //DpoaeDiagnosticNoiseList=34075
        DpoaeDiagnosticFrameCounterList = 0x851c,        //DpoaeDiagnosticFrameCounterList=34076

        [System.Obsolete("Not deliverd by VANTORA firmware anymore since 04/13 (revision < 5511)", false)]
        DpoaeDiagnosticReList = 0x851d,        //DpoaeDiagnosticReList=34077

        [System.Obsolete("Not deliverd by VANTORA firmware anymore since 04/13 (revision < 5511)", false)]
        DpoaeDiagnosticImList = 0x851e,        //DpoaeDiagnosticImList=34078

        [System.Obsolete("Not deliverd by VANTORA firmware anymore since 04/13 (revision < 5511)", false)]
        DpoaeDiagnosticEnergyList = 0x851f,        //DpoaeDiagnosticEnergyList=34079

        /// <summary>
        /// Obsolete with true turns any reference to this name in source into a compile error, yet
        /// the member still exists at run time: Enum.GetValues and Enum.IsDefined include 0x87E6,
        /// and a cast of 0x87E6 yields it, so no new member can take 0x87E6 without becoming its
        /// alias. The value lies outside the 0x85xx diagnostic run, in the 0x87xx range shared with
        /// LIPP and MIRE.
        /// </summary>
        [System.Obsolete("Not deliverd by VANTORA firmware. Invalid UFN!", true)]
        DpoaeDiagnosticEnergyListInvalid = 0x87E6,        //DpoaeDiagnosticEnergyListInvalid=34790

        /// <summary>
        /// DpaoeFmModeFrequency 0x8521 and DpoaeDiagnosticF2F1Ratio 0x8522 come right after the
        /// 0x8520 gap.
        /// </summary>
        DpaoeFmModeFrequency = 0x8521,        //DpaoeFmModeFrequency=34081
        DpoaeDiagnosticF2F1Ratio = 0x8522,        //DpoaeDiagnosticF2F1Ratio=34082

        DpoaeDiagnosticLdpMin = 0x8532,        //DpoaeDiagnosticLdpMin=34098
        DpoaeDiagnosticTmin = 0x8533,        //DpoaeDiagnosticTmin=34099
        DpoaeDiagnosticTmax = 0x8534,        //DpoaeDiagnosticTmax=34100


        // ---------------------------------------------------------------------------
        // MAGIC Screen Test Result
        // ---------------------------------------------------------------------------

        MagicScreenTestResult = 0x8400,       //MagicScreenTestResult=33792

        /// <summary>
        /// The MAGIC values fill 0x8400–0x841B without gaps in declaration order; the nine level
        /// members sit at 0x8404–0x840C, one per frequency named.
        /// </summary>
        MagicScreenVersion = 0x8401,       //MagicScreenVersion=33793
        MagicScreenAudiogramFrequenciesList = 0x8402,       //MagicScreenAudiogramFrequenciesList=33794
        MagicScreenAudiogramThresholds = 0x8403,       //MagicScreenAudiogramThresholds=33795
        MagicScreenLevels125Hz = 0x8404,       //MagicScreenLevels125Hz=33796
        MagicScreenLevels250Hz = 0x8405,       //MagicScreenLevels250Hz=33797
        MagicScreenLevels500Hz = 0x8406,       //MagicScreenLevels500Hz=33798
        MagicScreenLevels1kHz = 0x8407,       //MagicScreenLevels1kHz=33799
        MagicScreenLevels2kHz = 0x8408,       //MagicScreenLevels2kHz=33800
        MagicScreenLevels3kHz = 0x8409,       //MagicScreenLevels3kHz=33801
        MagicScreenLevels4kHz = 0x840A,       //MagicScreenLevels4kHz=33802
        MagicScreenLevels6kHz = 0x840B,       //MagicScreenLevels6kHz=33803
        MagicScreenLevels8kHz = 0x840C,       //MagicScreenLevels8kHz=33804
        MagicScreenResponseTimeList = 0x840D,       //MagicScreenResponseTimeList=33805
        MagicScreenButtonsPressed = 0x840E,       //MagicScreenButtonsPressed=33806
        MagicScreenMeasurementDuration = 0x840F,       //MagicScreenMeasurementDuration=33807
        MagicScreenMeasurementNumber = 0x8410,       //MagicScreenMeasurementNumber=33808
        MagicScreenMuteCounterList = 0x8411,       //MagicScreenMuteCounterList=33809
        MagicScreenPreceedingNo = 0x8412,       //MagicScreenPreceedingNo=33810
        MagicScreenBmStimulusType = 0x8413,       //MagicScreenBmStimulusType=33811
        MagicScreenFrequenciesList = 0x8414,       //MagicScreenFrequenciesList=33812
        MagicScreenScreeningLevel = 0x8415,       //MagicScreenScreeningLevel=33813
        MagicScreenAudioHistory = 0x8416,       //MagicScreenAudioHistory=33814
        MagicScreenMuteHistory = 0x8417,       //MagicScreenMuteHistory=33815
        MagicAudioSymbols = 0x8418,       //MagicAudioSymbols=33816
        MagicScreenConnectedTransducer = 0x8419,       //MagicScreenConnectedTransducer=33817
        MagicScreenFlashSettings = 0x841A,       //MagicScreenFlashSettings=33818
        MagicScreenNumberOfTestsListsElement= 0x841B,       //MagicScreenNumberOfTestsListsElement=33819

        // ---------------------------------------------------------------------------
        // MATCH Test Result
        // ---------------------------------------------------------------------------

        MatchTestResult = 0x08e00,       //MatchTestResult=36352

        /// <summary>
        /// MatchTestResult above is written 0x08e00, which equals 0x8E00, since the leading zero
        /// changes nothing; the MATCH values then fill 0x8E01–0x8E10 in order.
        /// </summary>
        MatchLevelList = 0x8e01,       //MatchLevelList=36353
        MatchTestItemList = 0x8e02,       //MatchTestItemList=36354
        MatchAlternativesList = 0x8e03,       //MatchAlternativesList=36355
        MatchClickItemList = 0x8e04,       //MatchClickItemList=36356
        MatchTotalItems = 0x8e05,       //MatchTotalItems=36357
        MatchCorrectItems = 0x8e06,       //MatchCorrectItems=36358
        MatchThreshold = 0x8e07,       //MatchThreshold=36359
        MatchThresholdStandardDeviation = 0x8e08,       //MatchThresholdStandardDeviation=36360
        MatchReactionTimeList = 0x8e09,       //MatchReactionTimeList=36361
        MatchTestTime = 0x8e0a,       //MatchTestTime=36362
        MatchVersion = 0x8e0b,       //MatchVersion=36363
        MatchLanguageId = 0x8e0c,       //MatchLanguageId=36364
        MatchTestMode = 0x8e0d,       //MatchTestMode=36365
        MatchTestNoiseMode = 0x8e0e,       //MatchTestNoiseMode=36366
        MatchTestAdaptiveMinLevel = 0x8e0f,       //MatchTestAdaptiveMinLevel=36367
        MatchTestAdaptiveMaxLevel = 0x8e10,       //MatchTestAdaptiveMaxLevel=36368

        // ---------------------------------------------------------------------------
        // MAUS Test Result
        // ---------------------------------------------------------------------------

        MausTestResult = 0x88B1,       //MausTestResult=34993
        /// <summary>
        /// MausVersion 0x88B0 is declared after MausTestResult 0x88B1, so value order puts the
        /// version first.
        /// </summary>
        MausVersion = 0x88B0,       //MausVersion=34992
        MausAgeRef = 0x88B2,       //MausAgeRef=34994
        MausPointList = 0x88B3,       //MausPointList=34995

        // ---------------------------------------------------------------------------
        // UST Test Result
        // ---------------------------------------------------------------------------

        UstMode = 0x88C1,       //UstMode=35009
        /// <summary>
        /// UST values span 0x88C0–0x88C4, 0x88CF, 0x88D0–0x88D6 and 0x88F0 but are declared out of
        /// that order; they share the 0x88xx high byte with SUN 0x8800–0x880F and MAUS
        /// 0x88B0–0x88B3.
        /// </summary>
        UstVoiceHearingLevel = 0x88C2,       //UstVoiceHearingLeve=35010
        UstWordUnderstandingLevel = 0x88C3,       //UstWordUnderstandingLevel=35011

        UstFixedLevelModeNrTestedLevels = 0x88D0,       //UstFixedLevelModeNrTestedLevels=35024
        UstFixedLevelModeSpeechLevel = 0x88D1,       //UstFixedLevelModeSpeechLevel=35025
        UstFixedLevelModeNoiseLevelList = 0x88D2,       //UstFixedLevelModeNoiseLevelList=35026
        UstFixedLevelModeNrCorrectItems = 0x88D3,       //UstFixedLevelModeNrCorrectItems=35027
        UstFixedLevelModeNrTotalItems = 0x88D4,       //UstFixedLevelModeNrTotalItems=35028
        UstFixedLevelModeThreshold = 0x88D5,       //UstFixedLevelModeThreshold=35029

        /// <summary>
        /// UstSpeechCalType 0x8030 lies in the 0x80xx general test range, not with the other UST
        /// values.
        /// </summary>
        UstSpeechCalType = 0x8030, //UstSpeechCalType=32816

        UstModulVersion = 0x88C0,       //UstModulVersion=35008
        UstMaskingMode = 0x88C4,       //UstMaskingMode=35012
        UstSymbols = 0x88D6,       //UstSymbols=35030

        UstTestType = 0x88CF,       //UstTestType=35023
        UstTestCategory = 0x88F0,       //UstTestCategory=35056
        // ---------------------------------------------------------------------------
        // SUN (Speech in Noise) Test Result
        // ---------------------------------------------------------------------------


        SunVersion = 0x8800,       //SpeechInNoiseTestResult=34816
        /// <summary>
        /// SUN values run 0x8800–0x880F without 0x8807. The trailing comments give each value in
        /// decimal under a SpeechInNoise name, while the enum names are the Sun ones, with
        /// SunVersion at 0x8800 and SunTestResult at 0x8801.
        /// </summary>
        SunTestResult = 0x8801,       //SpeechInNoiseTestResult=34817
        SunScore = 0x8802,       //SpeechInNoiseScore=34818
        SunTotalNr = 0x8803,       //SpeechInNoiseTotalNr=34819
        SunNoiseRms = 0x8804,       //SpeechInNoiseNoiseRms=34820
        SunProgressList = 0x8805,       //SpeechInNoiseProgressList=34821
        SunTestLevel = 0x8806,       //SpeechInNoiseTestLevel=34822
        SunLanguageId = 0x8808,       //SpeechInNoiseLanguageId=34824
        SunCharacterSetId = 0x8809,       //SpeechInNoiseCharacterSetId=34825
        SunSignalNoiseRatioList = 0x880A,       //SpeechInNoiseSignalNoiseRatioList=34826
        SunTrainingItems = 0x880B,       //SpeechInNoiseTrainingItems=34827
        SunUseOldBroadBandNoise = 0x880C,       //SpeechInNoiseUseOldBroadBandNoise=34828
        SunTestDuration = 0x880D,       //SpeechInNoiseTestDuration=34829
        SunLevelMode = 0x880E,       //SpeechInNoiseLevelMode=34830
        SunNotUnderstood = 0x880F,       //SpeechInNoiseNotUnderstood=34831

        // ---------------------------------------------------------------------------
        // TEOAE (Diag Test) Test Result
        // ---------------------------------------------------------------------------

        TeoaeDiagnosticTestResult = 0x8101,       //TeAoeDiagnosticTestResult=33025

        /// <summary>
        /// Every TeoaeDiagnostic value from 0x8101 to 0x8111 except this one, 0x8102, repeats a
        /// TeoaeScreening value, so a field number in that range cannot tell screening from
        /// diagnostic data by itself, and a switch cannot list, say, TeoaeScreeningNoise and
        /// TeoaeDiagnosticNoise (both 0x8104) as separate cases. Editing one section's value
        /// without the other breaks the pairing.
        /// </summary>
        TeoaeDiagnosticVersion = 0x8102,       //TeAoeDiagnosticVersion=33026
        TeoaeDiagnosticProgress = 0x8103,       //TeAoeDiagnosticProgress=33027
        TeoaeDiagnosticNoise = 0x8104,       //TeAoeDiagnosticNoise=33028
        TeoaeDiagnosticTeoae = 0x8105,       //TeAoeDiagnosticTeoae=33029
        TeoaeDiagnosticGraphListScaleList = 0x8106,       //TeAoeDiagnosticGraphListScaleList=33030
        TeoaeDiagnosticGraphList = 0x8107,       //TeAoeDiagnosticGraphList=33031
        TeoaeDiagnosticFrames = 0x8108,       //TeAoeDiagnosticFrames=33032
        TeoaeDiagnosticEnergy = 0x8109,       //TeAoeDiagnosticEnergy=33033

        TeoaeDiagnosticCalibrationFrames = 0x810A,       //TeAoeDiagnosticCalibrationFrames=33034
        TeoaeDiagnosticCalibrationValues = 0x810B,       //TeAoeDiagnosticCalibrationValues=33035
        TeoaeDiagnosticCalibrationGraphListScale = 0x810C,       //TeAoeDiagnosticCalibrationGraphListScale=33036
        TeoaeDiagnosticCalibrationGraphList = 0x810D,       //TeAoeDiagnosticCalibrationGraphList=33037
        TeoaeDiagnosticFrequencySamplingRate = 0x810E,       //TeAoeDiagnosticFrequencySamplingRate=33038
        TeoaeDiagnosticPeakIndex = 0x810F,       //TeAoeDiagnosticPeakIndex=33039
        TeoaeDiagnosticArtefact = 0x8110,       //TeAoeDiagnosticArtefact=33040
        TeoaeDiagnosticStability = 0x8111,       //TeAoeDiagnosticStability=33041

        /// <summary>
        /// Values above 0x8111 have no TeoaeScreening twin: FFT bins 0x8120–0x8121, the Ilo group
        /// 0x8123–0x8127 with no member at 0x8122, and the stimulus fields 0x8135–0x8136.
        /// </summary>
        TeoaeDiagnosticFftBinsSignal = 0x8120,       //TeoaeDiagnosticFftBinsSignal=33056
        TeoaeDiagnosticFftBinsNoise = 0x8121,       //TeoaeDiagnosticFftBinsNoise=33057

        TeoaeDiagnosticIloTeoaeOverallCrit = 0x8123,				//TeoaeDiagnosticIloTeoaeOverallCrit = 33059,
        TeoaeDiagnosticIloBinsNoise = 0x8124,							//TeoaeDiagnosticIloBinsNoise = 33060,
        TeoaeDiagnosticIloBinsSignal = 0x8125,						//TeoaeDiagnosticIloBinsSignal = 33061,
        TeoaeDiagnosticIloBinSnr = 0x8126,								//TeoaeDiagnosticIloBinSnr = 33062,
        TeoaeDiagnosticIloBinFreq = 0x8127,								//TeoaeDiagnosticIloBinFreq = 33063,

        TeoaeDiagnosticStimulusLevel = 0x8135,						//TeoaeDiagnosticStimulusLevel = 33077,
        TeoaeDiagnosticStimulusType = 0x8136,							//TeoaeDiagnosticStimulusType = 33078,

        // ---------------------------------------------------------------------------
        // PTA Test Result
        // ---------------------------------------------------------------------------

        PtaTestResult = 0x8600,       //PtaTestResult=34304

        /// <summary>
        /// PTA values fill 0x8600–0x860D without gaps in declaration order.
        /// </summary>
        PtaVersion = 0x8601,       //PtaVersion=34305
        PtaAudiogramFrequencyList = 0x8602,       //PtaAudiogramFrequencyList=34306
        PtaAudiogramThresholdList = 0x8603,       //PtaAudiogramThresholdList=34307
        PtaAudiogramThresholdResultList = 0x8604,       //PtaAudiogramThresholdResultList=34308

        PtaThresholdsBoneList = 0x8605,       //PtaThresholdsBoneList=34309
        PtaSymbolsBoneList = 0x8606,       //PtaSymbolsBoneList=34310
        PtaMaskingAirList = 0x8607,       //PtaMaskingAirList=34311
        PtaMaskingBoneList = 0x8608,       //PtaMaskingBoneList=34312
        PtaStimulusType = 0x8609,       //PtaStimulusType=34313
        PtaEepromSettings = 0x860a,       //PtaEepromSettings=34314
        PtaAirUclList = 0x860b,       //PtaAirUclList=34315
        PtaUclSymbolsList = 0x860c,       //PtaUclSymbolsList=34316

        PtaSelectedFrequency = 0x860d,       //PtaSelectedFrequency=34317

        // ---------------------------------------------------------------------------
        // TYMP (Trym Test) Test Result
        // ---------------------------------------------------------------------------

        TympECV = 0x8C05,       //TympECV=35845

        /// <summary>
        /// Tymp values fill 0x8C04–0x8C0E; TympTw holds the lowest, 0x8C04, yet is declared after
        /// 0x8C0D.
        /// </summary>
        TympPeakml = 0x8C06,       //TympPeakml=35846
        TympPeakdaPa = 0x8C07,       //TympPeakdaPa=35847
        TympTracedaPa = 0x8C08,       //TympTracedaPa=35848
        TympTraceRe = 0x8C09,       //TympTraceRe=35849
        TympTraceIm = 0x8C0A,       //TympTraceIm=35850
        TympTraceLen = 0x8C0B,       //TympTraceLen=35851
        TympSettings = 0x8C0C,       //TympSettings=35852
        TympConversionConstants = 0x8C0D,       //TympConversionConstants=35853

        TympTw = 0x8C04,			//TympTw=35844

        TympState = 0x8C0E,			//TympState=35854


        // ---------------------------------------------------------------------------
        // REFLEX Test Result
        // ---------------------------------------------------------------------------

        ReflexTraceMetadata = 0x8CB0,        //ReflexTraceMetadata=36016
        /// <summary>
        /// The reflex pair 0x8CB0–0x8CB1 shares the 0x8Cxx high byte with Tymp.
        /// </summary>
        ReflexTraceCurve = 0x8CB1,        //ReflexTraceCurve=36017

        // ---------------------------------------------------------------------------
        // MIRE (MICMAC) Test Result
        // ---------------------------------------------------------------------------
        MireFrequencies = 0x8750,             // MireFrequencies = 34640
        /// <summary>
        /// MIRE values 0x8750–0x8756 share the 0x87xx high byte with LIPP 0x8700–0x870C and with
        /// DpoaeDiagnosticEnergyListInvalid 0x87E6.
        /// </summary>
        MireMicValuesInner = 0x8751,          // MireMicValuesInner = 34641
        MireMicValuesOuter = 0x8752,          // MireMicValuesOuter = 34642
        MireSNR = 0x8753,                     // MireSNR = 34643
        MireResiduals = 0x8754,               // MireResiduals = 34644
        MireType = 0x8755,                    // MireType = 34645
        MireLevel = 0x8756,                   // MireLevel = 34646

        // ---------------------------------------------------------------------------
        // LIPP Test Result
        // ---------------------------------------------------------------------------

        LippTestMode = 0x8700,       //LippTestMode=34560
        /// <summary>
        /// LIPP values fill 0x8700–0x870C without gaps, in declaration order.
        /// </summary>
        LippVersion = 0x8701,       //LippVersion=34561
        LippThreshold = 0x8702, //LippThreshold=34562 
        LippProgress = 0x8703,       //LippProgress=34563
        LippEarMode = 0x8704,       //LippEarMode=34564
        LippTestLevel = 0x8705,       //LippTestLevel=34565
        LippTestAlt = 0x8706,       //LippTestAlt=34566
        LippTestFreq = 0x8707,       //LippTestFreq=34567
        LippTestResult = 0x8708,       //LippTestResult=34568
        LippThresh2 = 0x8709,       //LippThresh2=34569
        LippTrials = 0x870A,       //LippTrials=34570
        LippCorrect = 0x870B,       //LippCorrect=34571
        LippReversals = 0x870C,       //LippReversals=34572

        // ---------------------------------------------------------------------------
        // File System 
        // ---------------------------------------------------------------------------

        FileNameId = 0xC101,      //FileNameId=49409 Upload Filename 
        /// <summary>
        /// File system values cover 0xC101–0xC104 but are declared in the order 0xC101, 0xC104,
        /// 0xC102, 0xC103.
        /// </summary>
        FileSizeId = 0xC104,      //FileSizeId=49412 Upload File Size
        TotalDiscSpaceId = 0xC102,          // Upload/Download TotalDiscSpaceId=49410
        FreeDiscSpaceId = 0xC103,			// Upload/Download FreeDiscSpaceId=49411

        /// <summary>
        /// 0xFFFF is ushort.MaxValue, so no member can exceed EndOfFlash, and Enum.GetValues, which
        /// sorts by value, lists it last; an all-ones 16-bit number read from data maps to this
        /// name.
        /// </summary>
        EndOfFlash = 0xffff,         //EndOfFlash=65535

    }
}
