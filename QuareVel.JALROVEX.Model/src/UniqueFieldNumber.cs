/*
 * Defines a 16-bit enumeration of numeric field identifiers, grouped roughly by value range:
 * record header fields near 0x6000, patient, mother and caregiver data in 0x71xx, localization and
 * comment text in 0x74xx, users, permissions, facilities and tracking setup, instrument settings
 * in 0x50xx, and result and setup fields for many test kinds in 0x80xx–0x8Fxx. Every member is
 * given an explicit hexadecimal value, so the order of declaration never changes a number. Several
 * names share one value, which makes them equal when compared. Members marked obsolete with the
 * error flag cannot be named in code, but their numbers can still be produced by casting.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;


namespace QuareVel.JALROVEX.Model
{ 
    /// <summary>
    /// The ushort base type limits every value to 0x0000–0xFFFF. Casting a raw number that no
    /// member carries still succeeds and gives an unnamed value whose ToString is the decimal
    /// number: (UniqueFieldNumber)0x1234 formats as "4660". Where the input is untrusted,
    /// Enum.IsDefined tells named values from unnamed ones.
    /// </summary>
    public enum UniqueFieldNumber : ushort
    {
        /// <summary>
        /// Zero is default(UniqueFieldNumber), so an unassigned field, a freshly allocated array
        /// element or a cast of 0 all read back as Empty.
        /// </summary>
        Empty                               = 0x0000,
        /// <summary>
        /// Lies well below the 0x6000 header block. It is the lowest nonzero value in the enum,
        /// apart from the count MaxLocalizations further down.
        /// </summary>
        DeviceReadyInformation              = 0x2460,
        /// <summary>
        /// Header fields run consecutively from 0x6000 to 0x6009 in the order declared, and
        /// SdkVersionNumber at 0x600A closes the run.
        /// </summary>
        Sync                                = 0x6000,
        RecordIdentifier                    = 0x6001,
        DataBlockLength                     = 0x6002,
        ObsolationState                     = 0x6003,
        CheckSum                            = 0x6004,
        PrimaryRecordId                     = 0x6005,
        ReferenceId                         = 0x6006,
        UserId                              = 0x6007,
        FirmwareVersion                     = 0x6008,
        CreationDate                        = 0x6009,
        /// <summary>
        /// Declared among the header fields, but its value falls in the 0x80xx common test range,
        /// between TestTimeStamp 0x8007 and ProbeTestCounter 0x8009. Because every value is
        /// explicit, placing a name in another group changes nothing numerically.
        /// </summary>
        InstrumentSerialNumberTest          = 0x8008,
        SdkVersionNumber                    = 0x600A, // 24586

        //Patient
        PatientRecordNumber                 = 0x7101, // 28929
        /// <summary>
        /// Patient fields count up from 0x7101. No member carries 0x7104, so that number cast to
        /// this type has no name.
        /// </summary>
        PatientDateOfBirth                  = 0x7102, // 28930
        /// <summary>
        /// Forename is 0x7103 and Surname is 0x7105, so the two name parts are not adjacent
        /// numbers.
        /// </summary>
        PatientForename                     = 0x7103, // 28931
        PatientSurname                      = 0x7105, // 28933
        PatientGender                       = 0x7106, // 28934
        PatientHeight                       = 0x7107, // 28935
        PatientWeight                       = 0x7108, // 28936
        PatientBirthLocation                = 0x7109, // 28937 
        /// <summary>
        /// Obsolete with error set to true makes any reference to this name in source a compile
        /// error. Reflection, Enum.Parse of the name string and a cast of 0x710A still produce the
        /// member at run time.
        /// </summary>
        [Obsolete("Not Supported", true)]
        PatientLanguageCode                 = 0x710A, // 28938
        [Obsolete("Not Supported", true)]
        PatientNationality                  = 0x710B, // 28939
        /// <summary>
        /// Title, initial and alias (0x710C–0x710E) remain usable names between the obsolete
        /// nationality and social security entries.
        /// </summary>
        PatientTitle                        = 0x710C, // 28940
        PatientInitial                      = 0x710D, // 28941
        PatientAlsoKnownAs                  = 0x710E, // 28942
        [Obsolete("Not Supported", true)]
        PatientSocialSecurityNumber         = 0x710F, // 28943
        [Obsolete("Not Supported", true)]
        PatientEMail1            = 0x7110, // 28944
        [Obsolete("Not Supported", true)]
        PatientEMail2                       = 0x7111, // 28945
        [Obsolete("Not Supported", true)]
        PatientCreated                      = 0x7112, // 28946
        [Obsolete("Not Supported", true)]
        PatientModified                     = 0x7113, // 28947
        /// <summary>
        /// Only the first address line stays usable; PatientAddress2 at 0x7115 is error-obsolete,
        /// so a second line cannot be named in code.
        /// </summary>
        PatientAddress1                     = 0x7114, // 28948
        [Obsolete("Not Supported", true)]
        PatientAddress2          = 0x7115, // 28949
        /// <summary>
        /// Zip code, city and state run from 0x7116 to 0x7118. The country at 0x7119 next to them
        /// is error-obsolete.
        /// </summary>
        PatientZipCode                      = 0x7116, // 28950
        PatientCity                         = 0x7117, // 28951
        PatientState                        = 0x7118, // 28952
        [Obsolete("Not Supported", true)]
        PatientCountry                      = 0x7119, // 28953
        /// <summary>
        /// Hex digit case does not matter to the compiler: 0x711a and 0x711A are the same number.
        /// </summary>
        PatientPhone                        = 0x711a, // 28954
        PatientCellPhone                    = 0x711b, // 28955
        [Obsolete("Not Supported", true)]
        PatientFax                          = 0x711c, // 28956
        /// <summary>
        /// This usable e-mail field at 0x711d is separate from the two error-obsolete e-mail
        /// entries at 0x7110 and 0x7111, so the three names never alias each other.
        /// </summary>
        PatientEMail                        = 0x711d, // 28957,
        [Obsolete("Not Supported", true)]
        PatientHeightUnit                   = 0x711e, // 28958
        [Obsolete("Not Supported", true)]
        PatientWeightUnit                   = 0x711f, // 28959
        /// <summary>
        /// NicuState and ConsentState continue the patient run at 0x7120 and 0x7121, directly after
        /// the error-obsolete unit fields.
        /// </summary>
        NicuState                           = 0x7120, // 28960
        ConsentState                        = 0x7121, // 28961

        /// <summary>
        /// Declared before 0x7122 although its value is higher. A member written without an
        /// initializer would take the previous declared member's value plus one, so a bare name
        /// added right after this line would become 0x714D.
        /// </summary>
        PatientProtocol                     = 0x714C, // 29004

        // Risk questionaire
        PatientStreetAddtion                = 0x7122, // 28962
        
        /// <summary>
        /// Mother and caregiver names occupy 0x7123–0x7126 as two forename/surname pairs, with the
        /// forename one below the surname each time.
        /// </summary>
        MotherForename                      = 0x7123, // 28963
        MotherSurname                       = 0x7124, // 28964
        CaregiverForename                   = 0x7125, // 28965
        CaregiverSurname                    = 0x7126, // 28966,
        [Obsolete("Not Supported", true)]
        UFN_PAT_PAEDIATRICIAN               = 0x7127, // 28967,
        [Obsolete("Not Supported", true)]
        UFN_PAT_PAEDIATRICIAN_ID            = 0x7128, // 28968

        /// <summary>
        /// The free-text slots follow the rule 0x71D0 + n for n from 0 to 7. For example, n = 2
        /// gives 0x71D2, which is UFN_PAT_FREE_TEXT2. Slots 4–7 are error-obsolete, so only slots
        /// 0–3 can be written by name.
        /// </summary>
        UFN_PAT_FREE_TEXT0                  = 0x71D0, // 29136
        UFN_PAT_FREE_TEXT1                  = 0x71D1, // 29137
        UFN_PAT_FREE_TEXT2                  = 0x71D2, // 29138
        UFN_PAT_FREE_TEXT3                  = 0x71D3, // 29139
        [Obsolete("Not Supported", true)]
        UFN_PAT_FREE_TEXT4                  = 0x71D4, // 29140
        [Obsolete("Not Supported", true)]
        UFN_PAT_FREE_TEXT5                  = 0x71D5, // 29141
        [Obsolete("Not Supported", true)]
        UFN_PAT_FREE_TEXT6                  = 0x71D6, // 29142
        [Obsolete("Not Supported", true)]
        UFN_PAT_FREE_TEXT7                  = 0x71D7, // 29143

        /// <summary>
        /// Error-obsolete, so 0x7133 is reachable only through a cast.
        /// </summary>
        [Obsolete("Not Supported", true)]
        UFN_PAT_SITE_ID = 0x7133, // 28979,

        /// <summary>
        /// The risk summary at 0x7134 sits between the patient run and the mother address fields
        /// that begin at 0x7137.
        /// </summary>
        RiskIndicatorSummary                = 0x7134, // 28980,
        [Obsolete("Not Supported", true)]
        UFN_PAT_RISC_FACTORS_ID             = 0x7135, // 28981,
        HospitalId                          = 0x7136, // 28982,
        MotherStreet                        = 0x7137, // 28983,
        MotherZip                           = 0x7138, // 28984,
        MotherCity                          = 0x7139, // 28985
        MotherPhone                         = 0x713A, // 28986
        /// <summary>
        /// Declared before ScreeningConsent 0x713B but numerically above TrackingConsent 0x713D.
        /// The source order here does not follow the values.
        /// </summary>
        MotherDateOfBirth                   = 0x713E, // 28990
        ScreeningConsent                    = 0x713B, // 28987,
        UFN_PAT_CONSENT_TRANSFER            = 0x713C, // 28988,
        TrackingConsent                     = 0x713D, // 28989,

        // NICU fields
        UFN_PAT_GESTATIONAL_AGE             = 0x713F, // 28991,
        /// <summary>
        /// Continues the patient run at 0x7140, directly above the gestational age value 0x713F.
        /// </summary>
        UFN_PAT_RACE                        = 0x7140, // 28992,
        /// <summary>
        /// UFN_PAT_TURK_CONSENT and UFN_PAT_TIME_OF_BIRTH both carry 0x7141. They compare equal, a
        /// switch that lists both as case labels fails to compile as a duplicate case, and ToString
        /// or Enum.GetName on the value may return either name.
        /// </summary>
        UFN_PAT_TURK_CONSENT                = 0x7141, // 28993,
        /// <summary>
        /// Obsolete without the error flag only produces a compiler warning, so existing references
        /// to UFN_PAT_TIME_OF_BIRTH still build.
        /// </summary>
        [Obsolete(null, false)]
        UFN_PAT_TIME_OF_BIRTH               = 0x7141, // 28993,
        /// <summary>
        /// Referral fields run consecutively from 0x7142 to 0x7147.
        /// </summary>
        UFN_PAT_MOTHER_ID                   = 0x7142, // 28994,
        UFN_PAT_AUDIOLOGY_REFERRAL          = 0x7143, // 28995,
        UFN_PAT_REFERRAL_TO                 = 0x7144, // 28996,
        UFN_PAT_REFERRAL_FROM               = 0x7145, // 28997,
        UFN_PAT_REFERRAL_DATE               = 0x7146, // 28998,
        UFN_PAT_REFERRAL_PHONE              = 0x7147, // 28999,

        /// <summary>
        /// The patient, mother and caregiver common ids are consecutive at 0x7148–0x714A, just
        /// below PatientProtocol 0x714C.
        /// </summary>
        UFN_PAT_COMMON_ID                   = 0x7148, // 29000
        UFN_MOTHER_COMMON_ID                = 0x7149, // 29001
        UFN_CAREGIVER_COMMON_ID             = 0x714A, // 29002

        /// <summary>
        /// 0x71FF is the highest value in the 0x71xx patient range.
        /// </summary>
        IsTrackingPatient = 0x71FF, // 29183

        /// <summary>
        /// Error-obsolete with a null message, so the compile error has no custom text. The values
        /// 0x71F0–0x71F2 stay castable.
        /// </summary>
        [Obsolete(null, true)]
        UFN_PAT_RACE_N_FIELDS               = 0x71F0, // 29168
        [Obsolete(null, true)]
        UFN_PAT_RACE_CODES                  = 0x71F1, // 29169
        [Obsolete(null, true)]
        UFN_PAT_RACE_LABELS                 = 0x71F2, // 29170

        /// <summary>
        /// 0x71FB sits inside the 0x71Fx sub-range next to the obsolete race list fields and below
        /// IsTrackingPatient.
        /// </summary>
        UFN_PAT_GUID = 0x71FB, // 29179,

        // Test common
        CommonTestResult                    = 0x8080, // 32896,

        // Localization
        Localization01                      = 0x7431, // 29745,
        /// <summary>
        /// The localization slots follow LocalizationNN = 0x7430 + NN. For example, Localization10
        /// = 0x7430 + 10 = 0x743A, and Localization48 = 0x7460. The base 0x7430 is CommentText, so
        /// slot numbering starts one above it.
        /// </summary>
        Localization02                      = 0x7432, // 29746,
        Localization03                      = 0x7433, // 29747,
        Localization04                      = 0x7434, // 29748,
        Localization05                      = 0x7435, // 29749,
        Localization06                      = 0x7436, // 29750,
        Localization07                      = 0x7437, // 29751,
        Localization08                      = 0x7438, // 29752,
        Localization09                      = 0x7439, // 29753,
        /// <summary>
        /// From Localization10 on, the values switch to lowercase hex digits. Only the spelling
        /// changes, not the step of one per slot.
        /// </summary>
        Localization10                      = 0x743a, // 29754,
        Localization11                      = 0x743b, // 29755,
        Localization12                      = 0x743c, // 29756,
        Localization13                      = 0x743d, // 29757,
        Localization14                      = 0x743e, // 29758,
        Localization15                      = 0x743f, // 29759,
        Localization16                      = 0x7440, // 29760,
        Localization17                      = 0x7441, // 29761,
        Localization18                      = 0x7442, // 29762,
        Localization19                      = 0x7443, // 29763,
        Localization20                      = 0x7444, // 29764,
        Localization21                      = 0x7445, // 29765,
        Localization22                      = 0x7446, // 29766,
        Localization23                      = 0x7447, // 29767,
        Localization24                      = 0x7448, // 29768,
        Localization25                      = 0x7449, // 29769,
        Localization26                      = 0x744a, // 29770,
        Localization27                      = 0x744b, // 29771,
        Localization28                      = 0x744c, // 29772,
        Localization29                      = 0x744d, // 29773,
        Localization30                      = 0x744e, // 29774,
        Localization31                      = 0x744f, // 29775,
        Localization32                      = 0x7450, // 29776,
        Localization33                      = 0x7451, // 29777,
        Localization34                      = 0x7452, // 29778,
        Localization35                      = 0x7453, // 29779,
        Localization36                      = 0x7454, // 29780,
        Localization37                      = 0x7455, // 29781,
        Localization38                      = 0x7456, // 29782,
        Localization39                      = 0x7457, // 29783,
        Localization40                      = 0x7458, // 29784,
        Localization41                      = 0x7459, // 29785,
        Localization42                      = 0x745a, // 29786,
        Localization43                      = 0x745b, // 29787,
        Localization44                      = 0x745c, // 29788,
        Localization45                      = 0x745d, // 29789,
        Localization46                      = 0x745e, // 29790,
        Localization47                      = 0x745f, // 29791,
        Localization48                      = 0x7460, // 29792,
        
        /// <summary>
        /// This member is a count, 48 (0x0030), not a field number. It matches the 48 Localization
        /// members above. A loop over i from 1 to (int)MaxLocalizations that casts 0x7430 + i
        /// yields Localization01 to Localization48. Enum.GetValues also returns it alongside the
        /// real field numbers.
        /// </summary>
        MaxLocalizations = 48,
        
        // Risk indicators
        RiskIndicatorId                     = 0x7811, // 30737
        /// <summary>
        /// The risk indicator id and value are adjacent at 0x7811 and 0x7812.
        /// </summary>
        RiskIndicatorValue                  = 0x7812, // 30738
        
        // predefined and Free-Text comments
        CommentText                         = 0x7430, // 29744
        /// <summary>
        /// The predefined comment id at 0x7610 and the photo flag at 0x7613 leave 0x7611 and 0x7612
        /// without names.
        /// </summary>
        PredefinedCommentId                 = 0x7610, // 30224
        
        /// <summary>
        /// 0x7613 is three above PredefinedCommentId.
        /// </summary>
        FreeTextCommentHasPhoto             = 0x7613, // 30227

        // Server fields
        PatientTodoState                    = 0x7821, // 30753
        /// <summary>
        /// The two server to-do fields are adjacent at 0x7821 and 0x7822, after the 0x781x risk
        /// indicator pair.
        /// </summary>
        PatientToDoStateChangeReason        = 0x7822, // 30754

        // Users
        UserLoginName                       = 0xa000, // 40960
        /// <summary>
        /// User fields start at 0xa000. No members carry 0xa001, 0xa006, 0xa007 or 0xa00a.
        /// </summary>
        UserForename                        = 0xa002, // 40962
        UserSurname                         = 0xa003, // 40963
        UserPassword                        = 0xa004, // 40964
        /// <summary>
        /// Declared between 0xa004 and 0xa005 but numbered 0xa010. The block attempt fields 0xa011
        /// and 0xa012, declared much later, continue from it.
        /// </summary>
        UserPassword2                       = 0xa010, // 40976
        UserLanguage                        = 0xa005, // 40965
        UserFacilityId                      = 0xa008, // 40968
        UserProfileId                       = 0xa009, // 40969
        UserLoginId                         = 0xa00b, // 40971
        /// <summary>
        /// The salt at 0xa00c and the flags at 0xa00d come right after the login id at 0xa00b.
        /// </summary>
        UserPasswordSalt                    = 0xa00c, // 40972
        UserFlags                           = 0xa00d, // 40973
        /// <summary>
        /// Profile permissions follow ProfilePermissionN = 0x7900 + N for N from 1 to 33, with N =
        /// 33 giving 0x7921. They are declared with the user fields even though their values sit in
        /// 0x79xx rather than 0xa0xx.
        /// </summary>
        ProfilePermission1                  = 0x7901, // 30977
        ProfilePermission2                  = 0x7902, // 30978
        ProfilePermission3                  = 0x7903, // 30979
        ProfilePermission4                  = 0x7904, // 30980
        ProfilePermission5                  = 0x7905, // 30981
        ProfilePermission6                  = 0x7906, // 30982
        ProfilePermission7                  = 0x7907, // 30983
        ProfilePermission8                  = 0x7908, // 30984
        ProfilePermission9                  = 0x7909, // 30985
        /// <summary>
        /// The lowercase letters continue the same step: ProfilePermission10 is 0x790a.
        /// </summary>
        ProfilePermission10                 = 0x790a, // 30986
        ProfilePermission11                 = 0x790b, // 30987
        ProfilePermission12                 = 0x790c, // 30988
        ProfilePermission13                 = 0x790d, // 30989
        ProfilePermission14                 = 0x790e, // 30990
        ProfilePermission15                 = 0x790f, // 30991
        ProfilePermission16                 = 0x7910, // 30992
        ProfilePermission17                 = 0x7911, // 30993
        ProfilePermission18                 = 0x7912, // 30994
        ProfilePermission19                 = 0x7913, // 30995
        ProfilePermission20                 = 0x7914, // 30996
        ProfilePermission21                 = 0x7915, // 30997
        ProfilePermission22                 = 0x7916, // 30998
        ProfilePermission23                 = 0x7917, // 30999
        ProfilePermission24                 = 0x7918, // 31000
        ProfilePermission25                 = 0x7919, // 31001
        ProfilePermission26                 = 0x791a, // 31002
        ProfilePermission27                 = 0x791b, // 31003
        ProfilePermission28                 = 0x791c, // 31004
        ProfilePermission29                 = 0x791d, // 31005
        ProfilePermission30                 = 0x791e, // 31006
        ProfilePermission31                 = 0x791f, // 31007
        ProfilePermission32                 = 0x7920, // 31008
        ProfilePermission33                 = 0x7921, // 31009

        // Facilities
        FacilityCode                        = 0xa101, // 41217
        /// <summary>
        /// FacilityLocationN equals 0xa110 + N for N from 0 to 9. For example, FacilityLocation7 is
        /// 0xa117.
        /// </summary>
        FacilityName                        = 0xa102, // 41218
        FacilityLocation0                   = 0xa110, // 41232
        FacilityLocation1                   = 0xa111, // 41233
        FacilityLocation2                   = 0xa112, // 41234
        FacilityLocation3                   = 0xa113, // 41235
        FacilityLocation4                   = 0xa114, // 41236
        FacilityLocation5                   = 0xa115, // 41237
        FacilityLocation6                   = 0xa116, // 41238
        FacilityLocation7                   = 0xa117, // 41239
        FacilityLocation8                   = 0xa118, // 41240
        FacilityLocation9                   = 0xa119, // 41241

        /// <summary>
        /// LocationTypeName at 0xa202 stands apart from the 0xa1xx facility block.
        /// </summary>
        LocationTypeName                    = 0xa202, // 41474

        // Tracking
        TrackingRole1Number                 = 0xa060, // 41056
        /// <summary>
        /// TrackingRoleKNumber = 0xa05F + K and TrackingRoleKDescription = 0xa067 + K for K from 1
        /// to 4. A role's description is therefore its number plus 8: for role 3, 0xa062 and
        /// 0xa06a.
        /// </summary>
        TrackingRole2Number                 = 0xa061, // 41057
        TrackingRole3Number                 = 0xa062, // 41058
        TrackingRole4Number                 = 0xa063, // 41059

        TrackingRole1Description            = 0xa068, // 41064
        TrackingRole2Description            = 0xa069, // 41065
        TrackingRole3Description            = 0xa06a, // 41066
        TrackingRole4Description            = 0xa06b, // 41067

        NumberOfPatientFields               = 0xa051, // 41041
        /// <summary>
        /// The patient configuration fields 0xa051–0xa05a leave 0xa056, 0xa058 and 0xa059 without
        /// names.
        /// </summary>
        PatientFieldList                    = 0xa052, // 41042
        PatientConfigurationList            = 0xa053, // 41043
        NumberOfSortLists                   = 0xa054, // 41044
        SortListConfiguration               = 0xa055, // 41045
        PatientChecksumRemainder            = 0xa057, // 41047
        PatientIdCustomFormatString         = 0xa05a, // 41050

        /// <summary>
        /// The QR and bar enable flags at 0xa05e and 0xa05f lie directly below the tracking role
        /// numbers starting at 0xa060.
        /// </summary>
        UFN_QR_ENABLE                       = 0xa05e, // 41054

        UFN_BAR_ENABLE                      = 0xa05f, // 41055
        PowerTimeout                        = 0xa07d, // 41085
        DisplayTimeout                      = 0x5011, // 20497
        ToDoListRemoveRule                  = 0xa07f, // 41087
        
        // Instrument
        InstrumentDateTime                  = 0x5000,
        /// <summary>
        /// Instrument fields count up from 0x5000, but not strictly. BatteryCapacity is 0x5071,
        /// next to InstrumentIsTracking 0x5070 and UFN_BAT_AC_CONNECTED 0x507c, rather than in the
        /// 0x500x run.
        /// </summary>
        InstrumentType                      = 0x5001,
        InstrumentName                      = 0x5002,
        InstrumentMemoryInUse               = 0x5003,
        InstrumentTotalMemory               = 0x5004,
        InstrumentBatteryState              = 0x5005,
        InstrumentBatteryCapacity           = 0x5071,
        InstrumentFirmwareRevision          = 0x5006,
        InstrumentMessagePanelOpenIndicator = 0x5007,
        InstrumentCurrentLanguage           = 0x5008,
        InstrumentSerialNumber              = 0x5009,
        InstrumentHardwareVersion           = 0x500a,
        InstrumentLanguagePackName          = 0x500b,
        InstrumentFirmwareBuildNumber       = 0x500c,
        /// <summary>
        /// Shares 0x500d with SoftwareLicense below, so the two names are interchangeable in
        /// comparisons.
        /// </summary>
        InstrumentSoftwareLicense           = 0x500d,
        InstrumentTotalPatients             = 0x5013,
        InstrumentTotalTests                = 0x5014,
        /// <summary>
        /// The service dates at 0x500f and 0x5015 interleave with values used elsewhere:
        /// ProbeCalibrationDate 0x5010, DisplayTimeout 0x5011 and the totals at 0x5013 and 0x5014.
        /// </summary>
        InstrumentLastServiceDate           = 0x500f,
        InstrumentNextServiceDate           = 0x5015,
        InstrumentSiteId                    = 0x5016,
        InstrumentSiteName                  = 0x5017,
        InstrumentTrackingSystem            = 0x5018,
        InstrumentCurrentUserId             = 0x5026,
        ConfigPredefinedLanguages           = 0x502a,
        MainsFrequencyConfiguration         = 0x502c,
        /// <summary>
        /// The 0xa32x settings are declared with the instrument fields but use the 0xa3xx range,
        /// running from 0xa321 to 0xa328 and then 0xa32d and 0xa32e.
        /// </summary>
        UFN_QABR_IMP_HEAD_POS               = 0xa321,
        UFN_QABR_IMP_LIMITS                 = 0xa322,
        UFN_EEPROM_DISABLE_CARTOON          = 0xa323,
        UFN_EEPROM_SAVE_INCOMPLETE          = 0xa324,
        UFN_EEPROM_NAME_ORDER               = 0xa325,
        UFN_EEPROM_2_PATCONFIGS             = 0xa326,
        UFN_EEPROM_AMONYMOUS                = 0xa327,


        /// <summary>
        /// 0x656E lies outside both the 0x50xx and 0xa3xx ranges used by its neighbours.
        /// </summary>
        UFN_EEPROM_LANGUAGE                 = 0x656E,
        UFN_EEPROM_CAL_GUI                  = 0xa302,
        UFN_EEPROM_SM_MODULELIST            = 0xa328,

        /// <summary>
        /// Shares the 0xa33x sub-range with AlgoEnableQrResult 0xa331.
        /// </summary>
        UFN_ALLOW_SESSION                   = 0xa333,

        UFN_EEPROM_QR_FORMAT                = 0xa32d,
        UFN_EEPROM_BAR_FORMAT               = 0xa32e,
        UFN_LASTBEST_RESULT_RULE            = 0xa07e,

        InstrumentIsTracking                = 0x5070, // attention! this is different to "Is tracking patient"

        UFN_BAT_AC_CONNECTED                = 0x507c,

        InstrumentExtra1Unused              = 0x5019,
        InstrumentExtra2Unused              = 0x501a,
        /// <summary>
        /// The host information blob at 0x501b follows the two extra instrument entries at 0x5019
        /// and 0x501a.
        /// </summary>
        ApplicationHostInformationBlob      = 0x501b,

        /// <summary>
        /// The instrument status at 0x8888 and the PC fields 0x8889–0x888c form one consecutive
        /// run.
        /// </summary>
        InstrumentStatus                    = 0x8888,
              
        PcSoftwareVersion                   = 0x8889,
        PcSoftwareType                      = 0x888a,

        UFN_PC_BUSY_PERIOD_S                = 0x888b,
        UFN_PC_ENCRYPTION                   = 0x888c,
        
        /// <summary>
        /// The block settings at 0xa011 and 0xa012 continue the user numbering after UserPassword2
        /// 0xa010.
        /// </summary>
        UFN_USR_BLOCK_MINUTES               = 0xa011,
        UFN_USR_BLOCK_ATTEMPTS              = 0xa012,

        AlgoEnableQrResult                  = 0xa331,
        
        /// <summary>
        /// The license fields 0xd001–0xd003 sit just below the tracking result block at 0xd101.
        /// </summary>
        LicenseInstallationTimeStamp        = 0xd001,
        LicensedModules                     = 0xd002,
        SupportModules                      = 0xd003,

        /// <summary>
        /// Alias of InstrumentSoftwareLicense (0x500d). Formatting either member may print either
        /// name, so code that stores the name as text rather than the number cannot rely on which
        /// spelling appears.
        /// </summary>
        SoftwareLicense                     = 0x500d,

        // ======================================================================================
        // Screening quick test part
        // ----------------------------------------------------
        // screeningtest results 
        AbrScreeningTestResult              = 0x8201, // 33281
        /// <summary>
        /// Screening result fields run from 0x8201 to 0x8212 without gaps. AbrScreeningTestResult
        /// shares 0x8201 with AbrQuickTestResult.
        /// </summary>
        AbrScreeningVersion                 = 0x8202,
        AbrScreeningProgress                = 0x8203,
        /// <summary>
        /// Shares 0x8204 with AbrQuickEegAmplitude.
        /// </summary>
        AbrScreeningEeg                     = 0x8204,
        AbrScreeningAbr                     = 0x8205,
        AbrScreeningGraphScale              = 0x8206,
        AbrScreeningGraph                   = 0x8207,
        AbrScreeningFrames                  = 0x8208,
        AbrScreeningEnergy                  = 0x8209,

        AbrScreeningCalibrationFrames       = 0x820a,
        AbrScreeningCalibrationValues       = 0x820b,
        AbrScreeningCalibrationGraphScale   = 0x820c,
        AbrScreeningCalibrationGraph        = 0x820d,

        AbrScreeningFrequencySamplingRate   = 0x820e,

        AbrScreeningImpedances              = 0x820f,
        /// <summary>
        /// The notch amplifier at 0x8210 aliases AlgoAabrNotchAmplifier, and the variable notch
        /// frequency at 0x8211 aliases AbrMainFrequency, so each pair is indistinguishable once
        /// stored as a number.
        /// </summary>
        AbrScreeningNotchAmplifier          = 0x8210,
        AbrScreeningVariableNotchFrequency  = 0x8211,
        AbrScreeningStimulusLevel           = 0x8212,
        
        // ----------------------------------------------------
        // screeningtest setup

        // ----------------------------------------------------
        // ABR
        AbrScreeningPresetConfigName        = 0x82F2, // 33522
        /// <summary>
        /// The preset config name 0x82F2 and category 0x82F1 are each shared by three names, for
        /// the ABR, ASSR and DPOAE presets. A raw value therefore does not tell which test family
        /// it came from.
        /// </summary>
        AbrScreeningPresetCategory          = 0x82F1, // 33521

        /// <summary>
        /// The ABR preset settings run consecutively from 0x82a1 to 0x82a4.
        /// </summary>
        AbrScreeningPresetLevel             = 0x82a1, // 33441
        AbrScreeningPresetAutoStart         = 0x82a2, // 33442
        AbrScreeningPresetMainsFrequency    = 0x82a3, // 33443
        AbrScreeningPresetNoStimulusPause   = 0x82a4, // 33444

        // ----------------------------------------------------
        // ASSR
        AssrScreeningPresetConfigName       = 0x82F2, // 33522
        AssrScreeningPresetCategory         = 0x82F1, // 33521

        /// <summary>
        /// The ASSR preset fields jump from 0x81AB to 0x81B1–0x81B5, stepping around AssrEeg at
        /// 0x81b0.
        /// </summary>
        AssrScreeningPresetLevel            = 0x81AB, // 33195
        AssrScreeningPresetAutoStart        = 0x81B1, // 33201
        AssrScreeningPresetMainsFrequency   = 0x81B2, // 33202
        AssrScreeningPresetNoStimulusPause  = 0x81B3, // 33203
        AssrScreeningPresetCriterion        = 0x81B4, // 33204
        AssrScreeningMaxTestTime            = 0x81B5, // 33205
        
        
        // ----------------------------------------------------
        // DPOAE
        DpoaeScreeningTestResult            = 0x8301, // 33537
        
        /// <summary>
        /// DPOAE screening has no member at 0x8302. The number of tests is 0x8303, two above the
        /// result at 0x8301.
        /// </summary>
        DpoaeScreeningNumberOfTests         = 0x8303, // 33539
        DpoaeScreeningFrequencySamplingRate = 0x8304, // 33540

        DpoaeScreeningCalibrationFrames     = 0x8305,
        DpoaeScreeningCalibrationValues     = 0x8306,
        DpoaeScreeningCalibrationGraphScale = 0x8307,
        DpoaeScreeningCalibrationGraph      = 0x8308,

        // special for DPOAE!		
        DpoaeScreeningFrequency1List             = 0x8309,
        /// <summary>
        /// The DPOAE screening lists run from 0x8309 to 0x8313, followed by the two levels at
        /// 0x8314 and 0x8315.
        /// </summary>
        DpoaeScreeningFrequency2List             = 0x830A,
        DpoaeScreeningFrequency1NormalizedList   = 0x830B,
        DpoaeScreeningFrequency2NormalizedList   = 0x830C,

        DpoaeScreeningSingleResultList           = 0x830D,
        DpoaeScreeningDpoaeList                  = 0x830E,
        DpoaeScreeningNoiseList                  = 0x830F,
        DpoaeScreeningFrameCounterList           = 0x8310,
 
        DpoaeScreeningReList                     = 0x8311,
        DpoaeScreeningImList                     = 0x8312,
        DpoaeScreeningEnergyList                 = 0x8313,
        
        DpoaeScreeningL1                         = 0x8314,
        DpoaeScreeningL2                         = 0x8315,

        // ----------------------------------------------------
        // DPOAE setup
        DpoaeScreeningPresetConfigName           = 0x82F2, // 33522
        DpoaeScreeningPresetCategory             = 0x82F1, // 33521

        /// <summary>
        /// The DPOAE presets use 0x83a1–0x83aa. No member carries 0x83a6.
        /// </summary>
        DpoaeScreeningPresetL1                   = 0x83a1,	// 33697
        DpoaeScreeningPresetL2                   = 0x83a2,	// 33698

        DpoaeScreeningPresetFrequencies          = 0x83a3,  // 33699
        DpoaeScreeningPresetFrequencyOrders      = 0x83a4,  // 33700
        DpoaeScreeningPresetCriterion            = 0x83a5,  // 33701

        DpoaeScreeningPresetCriticalFrequencyValues = 0x83a7,	// 33703
        DpoaeScreeningPresetMinimumFrequencyLevels  = 0x83a8,	// 33704
        DpoaeScreeningPresetNoiseBandWidth          = 0x83a9,	// 33705
        DpoaeScreeningPresetRetestFrequencies       = 0x83aa,	// 33706
        

        // ----------------------------------------------------
        // TEOAE
        TeoaeScreeningTestResult                = 0x8101, // 33025
        /// <summary>
        /// Every TEOAE screening value from 0x8101 to 0x8111 is shared with the TeoaeDiagnostic
        /// member of the same position; only ProbeFit at 0x8130 is unique. The screening family has
        /// no counterpart to the diagnostic version field at 0x8102.
        /// </summary>
        TeoaeScreeningProgress                  = 0x8103, // 33027
        TeoaeScreeningNoise                     = 0x8104, // 33028
        TeoaeScreeningTeoae                     = 0x8105, // 33029
        TeoaeScreeningGraphScale                = 0x8106, // 33030
        TeoaeScreeningGraph                     = 0x8107, // 33031
        TeoaeScreeningFrames                    = 0x8108, // 33032
        TeoaeScreeningEnergy                    = 0x8109, // 33033

        TeoaeScreeningCalibrationFrames         = 0x810a, // 33034
        TeoaeScreeningCalibrationValues         = 0x810b, // 33035
        TeoaeScreeningCalibrationGraphScale     = 0x810c, // 33036
        TeoaeScreeningCalibrationGraph          = 0x810d, // 33037

        TeoaeScreeningFrequencySamplingRate     = 0x810e, // 33038

        TeoaeScreeningPeakIndex                 = 0x810f, // 33039
        TeoaeScreeningArtifact                  = 0x8110, // 33040
        TeoaeScreeningStability                 = 0x8111, // 33041
        TeoaeScreeningProbeFit                  = 0x8130, // 33072

        // ----------------------------------------------------
        // quick aabr test result
        AlgoAabrResult                          = 0x8F01, // 36609
        /// <summary>
        /// The algorithm result fields use 0x8F01, 0x8F07 and 0x8F09–0x8F11, with the binary result
        /// at 0x8F0c declared second.
        /// </summary>
        AlgoAabrBinaryResult                    = 0x8F0c, // 36620
        AlgoAabrLr                              = 0x8F07, // 36615
        AlgoAabrNSweep                          = 0x8F09, // 36617
        AlgoAabrAmbientInPercent                = 0x8F0a, // 36618
        AlgoAabrMyogenicInPercent               = 0x8F0b, // 36619
        AlgoAbrShift                            = 0x8F0f, // 36623

        AlgoAabrScreeningMethodAndLevel         = 0x8F0d, // 36621
        /// <summary>
        /// These three reuse values from other families: 0x8210 is AbrScreeningNotchAmplifier, and
        /// 0x82e5 and 0x82e6 are the AbrQuick electrode impedances.
        /// </summary>
        AlgoAabrNotchAmplifier                  = 0x8210, // 33296
        AlgoAabrImpedance1                      = 0x82e5, // 33509
        AlgoAabrImpedance2                      = 0x82e6, // 33510

        AlgoCableType                           = 0x8F10, // 36624
        AbrCurveData                            = 0x8F11, // 36625

        // ======================================================================================
        // common test ufns
        TestModuleVersionNumber         = 0x8001, // 32769
        /// <summary>
        /// Common test fields occupy 0x8001–0x8010 but are declared out of order, for example the
        /// sequence group id 0x800d before the probe type 0x8005.
        /// </summary>
        TestedEar                       = 0x8003, // 32771
        AdditionalTestPatientId         = 0x8004, // 32772

        SequenceGroupId                 = 0x800d, // 32781
        SequenceGroupType               = 0x8010, // 32784

        ProbeType                       = 0x8005, // 32773
        ProbeSerialNumber               = 0x8006, // 32774
        TestTimeStamp                   = 0x8007, // 32775
        ProbeTestCounter                = 0x8009, // 32777
        
        /// <summary>
        /// The probe dates at 0x5010 and 0x5020 use the instrument range even though they are
        /// listed with the test fields.
        /// </summary>
        ProbeCalibrationDate            = 0x5010, // 20496
        ProbeNextCalibrationDate        = 0x5020, // 20512
        TestDuration                    = 0x800a, // 32778

        ProbeStatus                     = 0x800c, // 32780
        TestName                        = 0x800b, // 32779
        LocationId                      = 0x800e, // 32782
        FacilityId                      = 0x800f, // 32783

        /// <summary>
        /// The transducer lists run consecutively from 0x5030 to 0x5034.
        /// </summary>
        TransducerTypes                 = 0x5030, // 20528
        TransducerLastServiceDates      = 0x5031, // 20529
        TransducerNextServiceDates      = 0x5032, // 20530
        TransducerSerialNumbers         = 0x5033, // 20531
        TransducerTestCounters          = 0x5034, // 20532
        // ---------------------------------------------------------------
        // Tracking    

        TrackingRole                    = 0xd106, // 53510
        /// <summary>
        /// The tracking fields use 0xd101–0xd109, with no member at 0xd10a or above. TrackingRole
        /// 0xd106 is declared first.
        /// </summary>
        TrackingRoleText                = 0xd109, // 53513
        TrackingAttendance              = 0xd101, // 53505
        TrackingReassessment            = 0xd102, // 53506
        TrackingResultBothEars          = 0xd103, // 53507
        TrackingLeftEarIcdCode          = 0xd104, // 53508
        TrackingRightEarIcdCode         = 0xd108, // 53512
        TrackingComment                 = 0xd107, // 53511
        TrackingTestReferences          = 0xd105, // 53509

        // ----------------------------------------------------
        // QuickAbr specific UFNs
        // status results

        AbrQuickTestResult              = 0x8201, // 33281

        /// <summary>
        /// Alias of AbrScreeningEeg (0x8204).
        /// </summary>
        AbrQuickEegAmplitude            = 0x8204, // 33284
        
        /// <summary>
        /// The three 16-entry wave series share one index n: label 0x821F + n, Cr 0x822F + n, and
        /// AbrQuickWave 0x827F + n. For n = 5 that gives 0x8224, 0x8234 and 0x8284, so the label
        /// and Cr of one wave differ by 0x10.
        /// </summary>
        AbrQuickWave1                   = 0x8280, // 33408
        AbrQuickWave2                   = 0x8281, // 33409
        AbrQuickWave3                   = 0x8282, // 33410
        AbrQuickWave4                   = 0x8283, // 33411
        AbrQuickWave5                   = 0x8284, // 33412
        AbrQuickWave6                   = 0x8285, // 33413
        AbrQuickWave7                   = 0x8286, // 33414
        AbrQuickWave8                   = 0x8287, // 33415
        AbrQuickWave9                   = 0x8288, // 33416
        AbrQuickWave10                  = 0x8289, // 33417
        AbrQuickWave11                  = 0x828a, // 33418
        AbrQuickWave12                  = 0x828b, // 33419
        AbrQuickWave13                  = 0x828c, // 33420
        AbrQuickWave14                  = 0x828d, // 33421
        AbrQuickWave15                  = 0x828e, // 33422
        AbrQuickWave16                  = 0x828f, // 33423

        AbrWaveCr1                      = 0x8230, // 33328
        AbrWaveCr2                      = 0x8231, // 33329
        AbrWaveCr3                      = 0x8232, // 33330
        AbrWaveCr4                      = 0x8233, // 33331
        AbrWaveCr5                      = 0x8234, // 33332
        AbrWaveCr6                      = 0x8235, // 33333
        AbrWaveCr7                      = 0x8236, // 33334
        AbrWaveCr8                      = 0x8237, // 33335
        AbrWaveCr9                      = 0x8238, // 33336
        AbrWaveCr10                     = 0x8239, // 33337
        AbrWaveCr11                     = 0x823a, // 33338
        AbrWaveCr12                     = 0x823b, // 33339
        AbrWaveCr13                     = 0x823c, // 33340
        AbrWaveCr14                     = 0x823d, // 33341
        AbrWaveCr15                     = 0x823e, // 33342
        AbrWaveCr16                     = 0x823f, // 33343
        // set/read protocol information/setup
        AbrEpromData                    = 0x92e4, // 37604
        AbrMainFrequency                = 0x8211, // 33297

        /// <summary>
        /// 0x850c is also DpoaeDiagnosticCalibrationValues, so this ABR name sits inside the DPOAE
        /// diagnostic number range.
        /// </summary>
        AbrTransducerAttenuator         = 0x850c, // 34060

        /// <summary>
        /// The AbrQuick settings use 0x82b0–0x82be. No members carry 0x82bb or 0x82bd.
        /// </summary>
        AbrQuickStimulusLevel           = 0x82b0, // 33456
        AbrQuickNumberOfTraces          = 0x82b1, // 33457
        AbrQuickInterStimulusInterval   = 0x82b2, // 33458
        AbrQuickPlotStart               = 0x82b3, // 33459
        AbrQuickPlotEnd                 = 0x82b4, // 33460
        AbrQuickStimulusType            = 0x82b5, // 33461
        AbrQuickStimulusPolarity        = 0x82b6, // 33462
        AbrQuickMaxFramesPerTrace       = 0x82b7, // 33463
        AbrQuickOptions                 = 0x82b8, // 33464
        AbrQuickDelay                   = 0x82b9, // 33465
        AbrQuickMaskingLevel            = 0x82ba, // 33466
        AbrQuickNoiseStop               = 0x82bc, // 33468
        AbrQuickBurstConfig             = 0x82be, // 33470

        AbrQuickNumberOfFrames          = 0x82e1, // 33505
        AbrQuickTrafficLightStatus      = 0x82e2, // 33506
        AbrQuickAbrCriterion            = 0x82e3, // 33507
        /// <summary>
        /// These impedances alias AlgoAabrImpedance1 and AlgoAabrImpedance2 at 0x82e5 and 0x82e6.
        /// </summary>
        AbrQuickElectrodeImpedance1     = 0x82e5, // 33509
        AbrQuickElectrodeImpedance2     = 0x82e6, // 33510
        AbrQuickWeightSum               = 0x82e7, // 33511
        AbrQuickScalingFactorsForTraces = 0x82e8, // 33512
        AbrQuickResidualNoiseInNv       = 0x82e9, // 33513
        /// <summary>
        /// AbrQuickNormAreaId and AbrQuickAgeGroup both carry 0x82ea, so setting one is the same as
        /// setting the other.
        /// </summary>
        AbrQuickNormAreaId              = 0x82ea, // 33514
        AbrQuickAgeGroup                = 0x82ea, // 33514
        /// <summary>
        /// Shares 0x82eb with DpoaePresetName.
        /// </summary>
        AbrQuickPresetName              = 0x82eb, // 33515
        AbrQuickImpedanceEvents         = 0x82ec, // 33516
        AbrQuickParameterSettings       = 0x92e4, // 37604
        /// <summary>
        /// The rate mode level at 0x8213 and the reject voltage at 0x8214 continue the run that
        /// ends with AbrScreeningStimulusLevel at 0x8212. AbrRejectedFrames sits at 0x82ef.
        /// </summary>
        AbrRateModeLevel                = 0x8213, // 33299
        AbrRejectVoltage                = 0x8214, // 33300
        AbrRejectedFrames               = 0x82ef, // 33519

        // jewettValues for online evaluation
        AbrQuickJewett1Values           = 0x82c1, // 33473
        /// <summary>
        /// The Jewett values take odd steps (0x82c1, 0x82c3, 0x82c5), and each valid-flag field is
        /// its value field plus 0x10. For example, 0x82c3 maps to 0x82d3, and Sn10 0x82ca maps to
        /// 0x82da.
        /// </summary>
        AbrQuickJewett2Values           = 0x82c3, // 33475
        AbrQuickJewett3Values           = 0x82c5, // 33477
        AbrQuickJewettSn10              = 0x82ca, // 33482
        
        AbrQuickJewett1ValidFlags       = 0x82d1, // 33489
        AbrQuickJewett2ValidFlags       = 0x82d3, // 33491
        AbrQuickJewett3ValidFlags       = 0x82d5, // 33493
        AbrQuickJewettSn10ValidFlags    = 0x82da, // 33498

        // wave labels
        AbrWaveLabel1                   = 0x8220, // 33312
        AbrWaveLabel2                   = 0x8221, // 33313
        AbrWaveLabel3                   = 0x8222, // 33314
        AbrWaveLabel4                   = 0x8223, // 33315
        AbrWaveLabel5                   = 0x8224, // 33316
        AbrWaveLabel6                   = 0x8225, // 33317
        AbrWaveLabel7                   = 0x8226, // 33318
        AbrWaveLabel8                   = 0x8227, // 33319
        AbrWaveLabel9                   = 0x8228, // 33320
        AbrWaveLabel10                  = 0x8229, // 33321
        AbrWaveLabel11                  = 0x822a, // 33322
        AbrWaveLabel12                  = 0x822b, // 33323
        AbrWaveLabel13                  = 0x822c, // 33324
        AbrWaveLabel14                  = 0x822d, // 33325
        AbrWaveLabel15                  = 0x822e, // 33326
        AbrWaveLabel16                  = 0x822f, // 33327

        /// <summary>
        /// The automatic Jewett 5 pair at 0x82d6 and 0x82d7 fits between the valid flags, while the
        /// trace-hide field at 0x82df closes the 0x82dx range.
        /// </summary>
        AbrQuickJewett5AutomaticPosition= 0x82d6, // 33494
        AbrQuickJewett5AutomaticValue   = 0x82d7, // 33495
        AbrQuickTraceHide               = 0x82df, // 33503  Trace1-16 hide

        // eAbr (edited Quick Abr)
        EAbrInterstimulusLevel            = 0x82ed, // 33517

        // ======================================================================================
        // AssrOnlineResultFile
        AssrResult                      = 0x81a0, // 33184
        /// <summary>
        /// The ASSR file fields use 0x81a0–0x81a8, then 0x81aa and 0x81b0, with the left and right
        /// threshold pairs adjacent.
        /// </summary>
        AssrSettings                    = 0x81a1, // 33185
        AssrPoints                      = 0x81a2, // 33186
        AssrThresholdFrequencies        = 0x81a3, // 33187
        AssrThresholdValuesLeft         = 0x81a4, // 33188
        AssrThresholdValuesRight        = 0x81a5, // 33189
        AssrThresholdTpyeLeft           = 0x81a6, // 33190
        AssrThresholdTypeRight          = 0x81a7, // 33191
        AssrOvertones                   = 0x81a8, // 33192
        AssrMode                        = 0x81aa, // 33194
        AssrEeg                         = 0x81b0, // 33200


        // ======================================================================================
        // ECOCHG specific UFNs 
        ECochGResult = 0x8901, // 35073
        /// <summary>
        /// ECochG values reuse the low byte of the AbrScreening series for matching roles: 0x8901
        /// result, 0x8904 EEG, 0x8910 notch and 0x8912 stimulus level line up with 0x8201, 0x8204,
        /// 0x8210 and 0x8212. No member carries 0x890e.
        /// </summary>
        ECochGVersion = 0x8902, // 35074
        ECochGProgress = 0x8903, // 35075
        ECochGEeg = 0x8904, // 35076
        ECochGEcg = 0x8905, // 35077
        ECochGGraphScale = 0x8906, // 35078
        ECochGWaveForm = 0x8907, // 35079
        ECochGFrames = 0x8908, // 35080
        ECochGEnergy = 0x8909, // 35081
        ECochGCalFrames = 0x890a, // 35082
        ECochGCalValue = 0x890b, // 35083
        ECochGCalGraphScale = 0x890c, // 35084
        ECochGCalGraph = 0x890d, // 35085
        ECochGImpedance = 0x890f, // 35087
        ECochGNotchAmp = 0x8910, // 35088
        ECochGVNotchFreq = 0x8911, // 35089
        ECochGStimLevel = 0x8912, // 35090

        /// <summary>
        /// The ECochG setup fields continue from 0x8913 to 0x891d, and the two marker fields sit
        /// apart at 0x8930 and 0x8931.
        /// </summary>
        ECochGIsi = 0x8913, // 35091
        ECochGPlotStart = 0x8914, // 35092
        ECochGPlotEnd = 0x8915, // 35093
        EcochGPresetName = 0x8916, // 35094
        ECochGImpEvents = 0x8917, // 35095
        ECochGOptions = 0x8918, // 35096
        ECochGStimType = 0x8919, // 35097
        ECochGStimPolarity = 0x891a, // 35098
        ECochGMaxFrames = 0x891b, // 35099
        ECochGEeprom = 0x891c, // 35100
        ECochGResidualNoiseInNv = 0x891d, // 35101
        ECochGMarkersPos = 0x8930, // 35120
        ECochGMarkersValidFlags = 0x8931, // 35121

        /// <summary>
        /// 0x8555 is placed among the ECochG fields but lies in the DPOAE diagnostic 0x85xx range.
        /// </summary>
        OaeAdaptiveNoiseCancelling = 0x8555, // 34133

        // ======================================================================================
        // DPOAE ufns
        DpoaePresetName = 0x82eb, // 33515
        /// <summary>
        /// DpoaePresetName aliases AbrQuickPresetName at 0x82eb, while DpoaeSettings uses 0x8523.
        /// </summary>
        DpoaeSettings = 0x8523, // 34083

        DpdiagEepromSetting = 0x8526, // 34086

        DpoaeQuickOverallCriterion = 0x8528, // 34088
        DpoaeSingleCriterion = 0x8530, // 34096

        /// <summary>
        /// The leak check status at 0x5025 is an instrument-range value listed with the DPOAE
        /// fields.
        /// </summary>
        OaeLeakCheckStatus = 0x5025, // 20517

        DpoaeRecalibrations = 0x8525, // 34085
        DpoaeCalibrationResult = 0x8531, // 34097
        /// <summary>
        /// The diagnostic header fields run consecutively from 0x8500 to 0x8508.
        /// </summary>
        DpoaeDiagnosticTestResult = 0x8500, // 34048
        DpoaeDiagnosticVersion = 0x8501, // 34049
        DpoaeDiagnosticMode = 0x8502, // 34050
        DpoaeDiagnosticNumberOfFrequencies = 0x8503, // 34051
        DpoaeDiagnosticNumberOfPoints = 0x8504, // 34052
        DpoaeDiagnosticF2Array = 0x8505, // 34053
        DpoaeDiagnosticEstimatedThresholdTypeCodes = 0x8506, // 34054
        DpoaeDiagnosticEstimatedThresholdValues = 0x8507, // 34055
        DpoaeDiagnosticEstimatedThresholdL2Min = 0x8508, // 34056

        /// <summary>
        /// Obsolete without the error flag, so references still compile and only produce a warning.
        /// </summary>
        [Obsolete("Not deliverd by Contoso firmware anymore since revision 3163")]
        DpoaeDiagnosticQuickModeSingleResults = 0x8509, // 34057

        DpoaeDiagnosticFrequencySamplingRate = 0x850a, // 34058

        /// <summary>
        /// The calibration fields run from 0x850b to 0x850e. The second one, 0x850c, is shared with
        /// AbrTransducerAttenuator.
        /// </summary>
        DpoaeDiagnosticCalibrationFrames = 0x850b, // 34059
        DpoaeDiagnosticCalibrationValues = 0x850c, // 34060
        DpoaeDiagnosticCalibrationGraphScale = 0x850d, // 34061
        DpoaeDiagnosticCalibrationGraph = 0x850e, // 34062

        [Obsolete("Not deliverd by Contoso firmware anymore since 04/13 (revision < 5511)")]
        DpoaeDiagnosticFrequency1List = 0x850f, // 34063

        DpoaeDiagnosticFrequency2List = 0x8510, // 34064

        [Obsolete("Not deliverd by Contoso firmware anymore since 04/13 (revision < 5511)")]
        DpoaeDiagnosticFrequency1NormalizedList = 0x8511, // 34065

        [Obsolete("Not deliverd by Contoso firmware anymore since 04/13 (revision < 5511)")]
        DpoaeDiagnosticFrequency2NormalizedList = 0x8512, // 34066


        /// <summary>
        /// The nominal level lists at 0x8513 and 0x8514 sit between warning-obsolete neighbours and
        /// carry no attribute themselves.
        /// </summary>
        DpoaeDiagnosticFrequency1NominalLevels = 0x8513, // 34067
        DpoaeDiagnosticFrequency2NominalLevels = 0x8514, // 34068

        [Obsolete("Not deliverd by Contoso firmware anymore since 04/13 (revision < 5511)")]
        DpoaeDiagnosticFrequency1Dspmults = 0x8515, // 34069

        [Obsolete("Not deliverd by Contoso firmware anymore since 04/13 (revision < 5511)")]
        DpoaeDiagnosticFrequency2Dspmults = 0x8516, // 34070

        [Obsolete("Not deliverd by Contoso firmware anymore since 04/13 (revision < 5511)")]
        DpoaeDiagnosticFrequency1Atts = 0x8517, // 34071

        [Obsolete("Not deliverd by Contoso firmware anymore since 04/13 (revision < 5511)")]
        DpoaeDiagnosticFrequency2Atts = 0x8518, // 34072

        /// <summary>
        /// The result lists run consecutively from 0x8519 to 0x851c.
        /// </summary>
        DpoaeDiagnosticSingleResultList = 0x8519, // 34073
        DpoaeDiagnosticDpoaeList = 0x851a, // 34074
        DpoaeDiagnosticNoiseList = 0x851b, // 34075
        DpoaeDiagnosticFrameCounterList = 0x851c, // 34076

        [Obsolete("Not deliverd by Contoso firmware anymore since 04/13 (revision < 5511)")]
        DpoaeDiagnosticReList = 0x851d, // 34077

        [Obsolete("Not deliverd by Contoso firmware anymore since 04/13 (revision < 5511)")]
        DpoaeDiagnosticImList = 0x851e, // 34078

        [Obsolete("Not deliverd by Contoso firmware anymore since 04/13 (revision < 5511)")]
        DpoaeDiagnosticEnergyList = 0x851f, // 34079

        /// <summary>
        /// The error flag makes this name unusable in code. Its value 0x85e6 lies far above the
        /// 0x85xx run around it.
        /// </summary>
        [Obsolete("Not deliverd by Contoso firmware. Invalid UFN!", true)]
        DpoaeDiagnosticEnergyListInvalid = 0x85e6, // 34790

        /// <summary>
        /// The FM mode frequency and the F2/F1 ratio take 0x8521 and 0x8522. The remaining
        /// diagnostic values resume at 0x8532–0x8534, after DpoaeSingleCriterion 0x8530 and
        /// DpoaeCalibrationResult 0x8531.
        /// </summary>
        DpaoeFmModeFrequency = 0x8521, // 34081
        DpoaeDiagnosticF2F1Ratio = 0x8522, // 34082
        DpoaeDiagnosticLdpMin = 0x8532, // 34098
        DpoaeDiagnosticTmin = 0x8533, // 34099
        DpoaeDiagnosticTmax = 0x8534, // // 34100

        // ======================================================================================
        // MAGICSCREEN
        // MagicScreenTestResult 
        MagicScreenTestResult                   = 0x8400, //33792
        /// <summary>
        /// The MagicScreen fields run consecutively from 0x8400 to 0x841B. The per-frequency level
        /// lists 0x8404–0x840C follow ascending test frequency, so 1 kHz is 0x8407.
        /// </summary>
        MagicScreenVersion                      = 0x8401, //33793
        MagicScreenAudiogramFrequenciesList     = 0x8402, //33794
        MagicScreenAudiogramThresholds          = 0x8403, //33795
        MagicScreenLevels125Hz                  = 0x8404, //33796
        MagicScreenLevels250Hz                  = 0x8405, //33797
        MagicScreenLevels500Hz                  = 0x8406, //33798
        MagicScreenLevels1kHz                   = 0x8407, //33799
        MagicScreenLevels2kHz                   = 0x8408, //33800
        MagicScreenLevels3kHz                   = 0x8409, //33801
        MagicScreenLevels4kHz                   = 0x840A, //33802
        MagicScreenLevels6kHz                   = 0x840B, //33803
        MagicScreenLevels8kHz                   = 0x840C, //33804
        MagicScreenResponseTimeList             = 0x840D, //33805
        MagicScreenButtonsPressed               = 0x840E, //33806
        MagicScreenMeasurementDuration          = 0x840F, //33807
        MagicScreenMeasurementNumber            = 0x8410, //33808
        MagicScreenMuteCounterList              = 0x8411, //33809
        MagicScreenPreceedingNo                 = 0x8412, //33810
        MagicScreenBmStimulusType               = 0x8413, //33811
        MagicScreenFrequenciesList              = 0x8414, //33812
        MagicScreenScreeningLevel               = 0x8415, //33813
        MagicScreenAudioHistory                 = 0x8416, //33814
        MagicScreenMuteHistory                  = 0x8417, //33815
        MagicAudioSymbols                       = 0x8418, //33816
        MagicScreenConnectedTransducer          = 0x8419, //33817
        MagicScreenFlashSettings                = 0x841A, //33818
        MagicScreenNumberOfTestsListsElement    = 0x841B, //33819
        
        // ======================================================================================
        // Match
        MatchTestResult = 0x8e00,//	36352	
        /// <summary>
        /// The Match fields run consecutively from 0x8e00 to 0x8e10.
        /// </summary>
        MatchLevelList = 0x8e01,//	36353	
        MatchTestItemList = 0x8e02,//	36354	
        MatchAlternativesList = 0x8e03,//	36355	
        MatchClickItemList = 0x8e04,//	36356	
        MatchTotalItems = 0x8e05,//	36357	
        MatchCorrectItems = 0x8e06,//	36358	
        MatchThreshold = 0x8e07,//	36359	
        MatchThresholdStandardDeviation = 0x8e08,//	36360	
        MatchReactionTimeList = 0x8e09,//	36361	
        MatchTestTime = 0x8e0a,//	36362	
        MatchVersion = 0x8e0b,//	36363	
        MatchLanguageId = 0x8e0c,//	36364	
        MatchTestMode = 0x8e0d,//	36365	
        MatchTestNoiseMode = 0x8e0e,//	36366	
        MatchTestAdaptiveMinLevel = 0x8e0f,//	36367	
        MatchTestAdaptiveMaxLevel = 0x8e10,//	36368	

        // ======================================================================================
        // MAUS Test Results
        MausTestResult = 0x88B1, //34993     
        /// <summary>
        /// The version is 0x88B0, one below MausTestResult, which is declared first.
        /// </summary>
        MausVersion = 0x88B0, //34992    
        MausAgeRef = 0x88B2, //34994    
        MausPointList = 0x88B3, //34995    

        // ======================================================================================
        // UST Test Results
        UstMode = 0x88C1, //35009,
        /// <summary>
        /// The UST fields use 0x88C0–0x88D6 plus the category at 0x88F0. UstSpeechCalType at 0x8030
        /// lies in the common test range.
        /// </summary>
        UstVoiceHearingLevel = 0x88C2, //35010,
        UstWordUnderstandingLevel = 0x88C3, //35011,
        UstFixedLevelModeNrTestedLevels = 0x88D0, //35024,
        UstFixedLevelModeSpeechLevel = 0x88D1, //35025,
        UstFixedLevelModeNoiseLevelList = 0x88D2, //35026,
        UstFixedLevelModeNrCorrectItems = 0x88D3, //35027,
        UstFixedLevelModeNrTotalItems = 0x88D4, //35028,
        UstFixedLevelModeThreshold = 0x88D5, //35029,
        UstSpeechCalType = 0x8030, //32816,
        UstModulVersion = 0x88C0, //35008,
        UstMaskingMode = 0x88C4, //35012,
        UstSymbols = 0x88D6, //35030,
        UstTestType = 0x88CF, //35023,
        UstTestCategory = 0x88F0, //35056,

        // ======================================================================================
        // SuN (Speech Understanding in Noise)
        // ----------------------------------------------------
        // SuN test results 
        SunVersion = 0x8800, //34816,
        /// <summary>
        /// The SuN fields use 0x8800–0x880F. No member carries 0x8807.
        /// </summary>
        SunTestResult = 0x8801, //34817,
        SunScore = 0x8802, //34818,
        SunTotalNr = 0x8803, //34819,
        SunNoiseRms = 0x8804, //34820,
        SunProgressList = 0x8805, //34821,
        SunTestLevel = 0x8806, //34822,
        SunLanguageId = 0x8808, //34824,
        SunCharacterSetId = 0x8809, //34825,
        SunSignalNoiseRatioList = 0x880A, //34826,
        SunTrainingItems = 0x880B, //34827,
        SunUseOldBroadBandNoise = 0x880C, //34828,
        SunTestDuration = 0x880D, //34829,
        SunLevelMode = 0x880E, //34830,
        SunNotUnderstood = 0x880F, //34831,

        // ======================================================================================
        // TEOAE diagnostic software specific UFNs
        // status results

        TeoaeDiagnosticTestResult = 0x8101, // 33025
        /// <summary>
        /// Of the diagnostic TEOAE fields up to 0x8111, only this version field at 0x8102 has no
        /// screening alias. All the others compare equal to their TeoaeScreening counterparts.
        /// </summary>
        TeoaeDiagnosticVersion = 0x8102, // 33026
        TeoaeDiagnosticProgress = 0x8103, // 33027
        TeoaeDiagnosticNoise = 0x8104, // 33028
        TeoaeDiagnosticTeoae = 0x8105, // 33029
        TeoaeDiagnosticGraphListScaleList = 0x8106, // 33030
        TeoaeDiagnosticGraphList = 0x8107, // 33031
        TeoaeDiagnosticFrames = 0x8108, // 33032
        TeoaeDiagnosticEnergy = 0x8109, // 33033

        TeoaeDiagnosticCalibrationFrames = 0x810a, // 33034
        TeoaeDiagnosticCalibrationValues = 0x810b, // 33035
        TeoaeDiagnosticCalibrationGraphListScale = 0x810c, // 33036
        TeoaeDiagnosticCalibrationGraphList = 0x810d, // 33037

        TeoaeDiagnosticFrequencySamplingRate = 0x810e, // 33038

        TeoaeDiagnosticPeakIndex = 0x810f, // 33039
        TeoaeDiagnosticArtefact = 0x8110, // 33040
        TeoaeDiagnosticStability = 0x8111, // 33041

        /// <summary>
        /// The FFT and bin fields use 0x8120–0x8127. No member carries 0x8122.
        /// </summary>
        TeoaeDiagnosticFftBinsSignal            = 0x8120, //33056
        TeoaeDiagnosticFftBinsNoise             = 0x8121, //33057
        TeoaeDiagnosticIloTeoaeOverallCrit      = 0x8123, //33059
        TeoaeDiagnosticIloBinsNoise             = 0x8124, //33060
        TeoaeDiagnosticIloBinsSignal            = 0x8125, //33061
        TeoaeDiagnosticIloBinSnr                = 0x8126, //33062
        TeoaeDiagnosticIloBinFreq               = 0x8127, //33063

        /// <summary>
        /// The stimulus level and type sit at 0x8135 and 0x8136, above TeoaeScreeningProbeFit
        /// 0x8130.
        /// </summary>
        TeoaeDiagnosticStimulusLevel = 0x8135, // 33077
        TeoaeDiagnosticStimulusType = 0x8136, // 33078

        // ===============================================================
        // PTA TEst UFNs
        PtaTestResult = 0x8600, // 34304
        /// <summary>
        /// The PTA fields run consecutively from 0x8600 to 0x860d.
        /// </summary>
        PtaVersion = 0x8601, // 34305
        PtaAudiogramFrequencyList = 0x8602, // 34306
        PtaAudiogramThresholdList = 0x8603, // 34307
        PtaAudiogramThresholdResultList = 0x8604, // 34308
        PtaThresholdsBoneList = 0x8605, // 34309
        PtaSymbolsBoneList = 0x8606, // 34310
        PtaMaskingAirList = 0x8607, // 34311
        PtaMaskingBoneList = 0x8608, // 34312
        PtaStimulusType = 0x8609, // 34313
        PtaEepromSettings = 0x860a, // 34314
        PtaAirUclList = 0x860b, // 34315
        PtaUclSymbolsList = 0x860c, // 34316
        PtaSelectedFrequency = 0x860d, // 34317


        // ===============================================================
        // Tympanometry TEsts
        TympECV = 0x8c05,
        /// <summary>
        /// The tympanometry values use 0x8c04–0x8c0E. TympTw at 0x8c04 is declared last, and the
        /// mixed hex letter case does not change any value.
        /// </summary>
        TympPeakml = 0x8c06,
        TympPeakdaPa = 0x8c07,
        TympTracedaPa = 0x8c08,
        TympTraceRe = 0x8c09,
        TympTraceIm = 0x8c0A,
        TympTraceLen = 0x8c0b,
        TympSettings = 0x8c0C,
        TympConversionConstants = 0x8c0D,
        TympTw = 0x8c04,
        TympState = 0x8c0E,
        
        // Acoustic Reflexes Test
        ReflexTraceMetadata = 0x8cB0,
        /// <summary>
        /// The reflex trace pair at 0x8cB0 and 0x8cB1 is well above the tympanometry run.
        /// </summary>
        ReflexTraceCurve = 0x8cB1,

        // ===============================================================
        // MIRE specific UFNS
        MireFrequencies = 0x8750, // 34640
        /// <summary>
        /// The MIRE fields run consecutively from 0x8750 to 0x8756.
        /// </summary>
        MireMicValuesInner = 0x8751, // 34641
        MireMicValuesOuter = 0x8752, // 34642
        MireSNR = 0x8753, // 34643
        MireResiduals = 0x8754, // 34644
        MireType = 0x8755,
        MireLevel = 0x8756,
        
        // ===============================================================
        // Langzeit-Diagnostik (clipps details)
        LippTestMode = 0x8700, //34560
        /// <summary>
        /// The Lipp fields run consecutively from 0x8700 to 0x870c.
        /// </summary>
        LippVersion = 0x8701, //34561
        LippThreshold = 0x8702, //34562
        LippProgress = 0x8703, //34563
        LippEarMode = 0x8704, //34564
        LippTestLevel = 0x8705, //34565
        LippTestAlt = 0x8706, //34566
        LippTestFreq = 0x8707, //34567
        LippTestResult = 0x8708, //34568
        LippThresh2 = 0x8709, //34569
        LippTrials = 0x870a, // 34570
        LippCorrect = 0x870b, // 34571
        LippReversals = 0x870c, // 34572


        // ===============================================================
        // last UFNs are reserved for internal(!) use
        FileNameId = 0xc101, // 49409
        /// <summary>
        /// FileNameId is 0xc101, but the remaining fields are declared out of numeric order: the
        /// size is 0xc104, while the disc space fields are 0xc102 and 0xc103.
        /// </summary>
        FileSizeId = 0xc104, // 49412
        TotalDiscSpaceId = 0xc102, // 49410
        FreeDiscSpaceId = 0xc103, // 49411

        /// <summary>
        /// 0xffff is ushort.MaxValue, so no member can be larger. Adding one to it at run time
        /// wraps to 0, which is Empty, in an unchecked context, and throws OverflowException in a
        /// checked one.
        /// </summary>
        EndOfFlash = 0xffff,   // 65535
    }
}
