namespace QuareVel.JALROVEX.Model.TransducerInformation
{
    /// <summary>
    /// Some codes have two names, such as 0x8815 for EpDp_AlphaOae and DpoaeAlpha, and 0x8816 for
    /// EpTy_100188US and DpoaeTymp. Converting either value to a string returns only one of its
    /// names, so compare by value, never by name.
    /// </summary>
    public enum ProbeType
    {
        Bone                                           = 0x0B71,
        BoneWithKey                                    = 0x0B72,
        PatKey                                         = 0x0B73,
        B81                                            = 0x0B81,
        B81WithKey                                     = 0x0B82,
        Bast                                           = 0x8600,
        Bast2                                          = 0x8601,
        PathEcc                                        = 0x8602,
        /// <summary>
        /// The twelve loopback codes are consecutive from 0x8911 to 0x891C, so Loopback n equals
        /// 0x8910 + n; for example, Loopback10 is 0x891A.
        /// </summary>
        Loopback1                                      = 0x8911,
        Loopback2                                      = 0x8912,
        Loopback3                                      = 0x8913,
        Loopback4                                      = 0x8914,
        Loopback5                                      = 0x8915,
        Loopback6                                      = 0x8916,
        Loopback7                                      = 0x8917,
        Loopback8                                      = 0x8918,
        Loopback9                                      = 0x8919,
        Loopback10                                     = 0x891A,
        Loopback11                                     = 0x891B,
        Loopback12                                     = 0x891C,
        Hda200                                         = 0xA200,
        Er3A                                           = 0xA23A,
        OtoInsert                                      = 0xA23B,
        Er3C                                           = 0xA23D,
        Ip30                                           = 0xA23E,
        GbeEarphone                                    = 0xA24A,
        Er3CMono                                       = 0xA24B,
        Ip30Mono                                       = 0xA24C,
        Hda280                                         = 0xA280,
        LineOut                                        = 0xA2F0,
        GalvanicallyIsolatedFreeFieldSpeaker           = 0xA2FE,
        FreeField                                      = 0xA2FF,
        Hda300                                         = 0xA300,
        Piep                                           = 0xA333,
        Piepm                                          = 0xA334,
        ComCable                                       = 0xC0CA,
        LabelPrinter                                   = 0xC0CB,
        TriggerCable                                   = 0xCEC2,
        TalkThrough                                    = 0xCEC3,
        Pd81                                           = 0xD081,
        Pd81_2022                                      = 0xD082,
        MaicoDD45                                      = 0xD090,
        Tdh39                                          = 0xD091,
        Me70                                           = 0xD092,
        /// <summary>
        /// The hex digits are written in mixed case here, but that has no effect on the values.
        /// </summary>
        Hd201                                          = 0xd201,
        MaicoDD45Uncorrected                           = 0xdd46,
        MaicoDD65                                      = 0xdd65,
        MaicoDD65v2                                    = 0xdd67,
        DD45Contra                                     = 0xdd66,
        DD450                                          = 0xD450,
        PortEmpty                                      = 0xEBBE,
        ECochGCable                                    = 0xECCA,
        ECochGCableMiniClips                           = 0xECCB,
        ECochGCableCrocoClips                          = 0xECCC,
        /// <summary>
        /// The short cable has the higher code.
        /// </summary>
        A7iElectrodeCableShort                         = 0xA704,
        A7iElectrodeCableLong                          = 0xA703,
        AccuScreen2Teoae                               = 0xFE05,
        AccuScreen2Dpoae                               = 0xFE07,
        AccuScreen2Coupler                             = 0xFE13,
        AccuScreen2Loopback                            = 0xFE64,
        /// <summary>
        /// The OAE probe codes in the 0x87xx and 0x88xx ranges are not ordered by age group; for
        /// example, 0x8813 is VIP while 0x8814 is Child2.
        /// </summary>
        TeoaeNewBorn                                   = 0x8711,
        TeoaeChild                                     = 0x8712,
        TeoaeChild2                                    = 0x8713,
        DpoaeNewBorn                                   = 0x8811,
        DpoaeChild                                     = 0x8812,
        DpoaeChild2                                    = 0x8814,
        EpDp_AlphaOae                                  = 0x8815,
        DpoaeAlpha                                     = 0x8815,
        DpoaeVIP                                       = 0x8813,
        DpoaeVIP2                                      = 0x8817,
        EpTy_100188US                                  = 0x8816,
        DpoaeTymp                                      = 0x8816,
        DpoaeTymp2                                     = 0x8818,
        EpLt_101021_101022                             = 0x8819,
        EpLt_101028                                    = 0x8820,
        EpLt_101023                                    = 0x8821,
        EP10_01_ClearTube_1m                           = 0x1000, // free value: its firmware code is not in the repository
        EP10_01_ClearTube_2m                           = 0x1001, // free value: its firmware code is not in the repository
        EP10_01_ClearTube_3m                           = 0x1002, // free value: its firmware code is not in the repository
        EP10_TE_1m                                     = 0x1003, // free value: its firmware code is not in the repository
        EP10_TE_2m                                     = 0x1004, // free value: its firmware code is not in the repository
        EP10_TE_3m                                     = 0x1005, // free value: its firmware code is not in the repository
        EP10_TE_T1m                                    = 0x1006, // free value: its firmware code is not in the repository
        EP10_DP_1m                                     = 0x1007, // free value: its firmware code is not in the repository
        EP10_DP_2m                                     = 0x1008, // free value: its firmware code is not in the repository
        EP10_TY                                        = 0x1009, // free value: its firmware code is not in the repository
        EP10_TN                                        = 0x100A, // free value: its firmware code is not in the repository
        MIC                                            = 0x100B, // free value: its firmware code is not in the repository
        EP10_LP                                        = 0x100C, // free value: its firmware code is not in the repository
        CM_01                                          = 0x100D, // free value: its firmware code is not in the repository
        CM_02                                          = 0x100E, // free value: its firmware code is not in the repository
        CustomProbe_LT_41                              = 0x100F, // free value: its firmware code is not in the repository
        CustomProbe_LT_NEW_LT                          = 0x1010, // free value: its firmware code is not in the repository
        EP20                                           = 0x1011, // free value: its firmware code is not in the repository
        BC_01                                          = 0x1012, // free value: its firmware code is not in the repository
        BC_03                                          = 0x1013, // free value: its firmware code is not in the repository
        BC_RE                                          = 0x1014, // free value: its firmware code is not in the repository
        BC_MM_RE                                       = 0x1015, // free value: its firmware code is not in the repository
        IP_01                                          = 0x1016, // free value: its firmware code is not in the repository
        IP_03                                          = 0x1017, // free value: its firmware code is not in the repository
        IP_051                                         = 0x1018, // free value: its firmware code is not in the repository
        IP_04                                          = 0x1019, // free value: its firmware code is not in the repository
        IP_042                                         = 0x101A, // free value: its firmware code is not in the repository
        IP_02                                          = 0x101B, // free value: its firmware code is not in the repository
        IP_041                                         = 0x101C, // free value: its firmware code is not in the repository
        IP_05                                          = 0x101D, // free value: its firmware code is not in the repository
        IP_052                                         = 0x101E, // free value: its firmware code is not in the repository
        ECC                                            = 0x101F, // free value: its firmware code is not in the repository
        ECC_2                                          = 0x1020, // free value: its firmware code is not in the repository
        ECC_01                                         = 0x1021, // free value: its firmware code is not in the repository
        HP_Custom                                      = 0x1022, // free value: its firmware code is not in the repository
        HP_Generic                                     = 0x1023, // free value: its firmware code is not in the repository
        HP_MX41_AR                                     = 0x1024, // free value: its firmware code is not in the repository
        HP_MX50_TDH_49P_EarTone3A                      = 0x1025, // free value: its firmware code is not in the repository
        HP_MX50_TDH_49_EarTone3A                       = 0x1026, // free value: its firmware code is not in the repository
        HP_DD45_EarTone3A                              = 0x1027, // free value: its firmware code is not in the repository
        HP_MX51_DT48_EarTone3A                         = 0x1028, // free value: its firmware code is not in the repository
        HP_IDA320                                      = 0x1029, // free value: its firmware code is not in the repository
        HP_MX50_DT48_EarTone3A                         = 0x102A, // free value: its firmware code is not in the repository
        HP_IMG_K81                                     = 0x102B, // free value: its firmware code is not in the repository
        HP_Custom_02                                   = 0x102C, // free value: its firmware code is not in the repository
        HP_MX50_TDH_39_EarTone3A                       = 0x102D, // free value: its firmware code is not in the repository
        HP_MX51_TDH_39P_EarTone3A                      = 0x102E, // free value: its firmware code is not in the repository
        HP_Custom_01                                   = 0x102F, // free value: its firmware code is not in the repository
        FF_200                                         = 0x1030, // free value: its firmware code is not in the repository
        FF_150                                         = 0x1031, // free value: its firmware code is not in the repository
        NR                                             = 0x1032, // free value: its firmware code is not in the repository
        TIC                                            = 0x1033, // free value: its firmware code is not in the repository
        LB_01                                          = 0x1034, // free value: its firmware code is not in the repository
        LB_01A                                         = 0x1035, // free value: its firmware code is not in the repository
        LB_01B                                         = 0x1036, // free value: its firmware code is not in the repository
        LB_02                                          = 0x1037, // free value: its firmware code is not in the repository
        LB_02A                                         = 0x1038, // free value: its firmware code is not in the repository
        LB_02B                                         = 0x1039, // free value: its firmware code is not in the repository
        LB_03                                          = 0x103A, // free value: its firmware code is not in the repository
        LB_04                                          = 0x103B, // free value: its firmware code is not in the repository
        LB_04A                                         = 0x103C, // free value: its firmware code is not in the repository
        LB_05                                          = 0x103D, // free value: its firmware code is not in the repository
        LB_05A                                         = 0x103E, // free value: its firmware code is not in the repository
        LB_A7i                                         = 0x103F, // free value: its firmware code is not in the repository
        Photo_Breath_01                                = 0x1040, // free value: its firmware code is not in the repository
        SE                                             = 0x1041, // free value: its firmware code is not in the repository
        LP_01                                          = 0x1042, // free value: its firmware code is not in the repository
        NT                                             = 0x1043, // free value: its firmware code is not in the repository
        LN                                             = 0x1044, // free value: its firmware code is not in the repository
        CustomProbe_EC_2941                            = 0x1045, // free value: its firmware code is not in the repository
        QuasiSinusControl_TriggerBox_QST_01            = 0x1046, // free value: its firmware code is not in the repository
        QuasiSinusControl_TriggerBox_REQST_01          = 0x1047, // free value: its firmware code is not in the repository
        ABR_A                                          = 0x1048, // free value: its firmware code is not in the repository
        ABR_Analog_Device_ABR_L_01                     = 0x1049, // free value: its firmware code is not in the repository
        PROBETYPE_TEFON_72_M74060                      = 0x104A, // free value: its firmware code is not in the repository
        PROBETYPE_TEFON_72_M74060_SN_HIGHER_1000       = 0x104B, // free value: its firmware code is not in the repository
        PROBETYPE_TEFON_72_M74060_FR                   = 0x104C, // free value: its firmware code is not in the repository
        PROBETYPE_TEFON_72_M74060_PT                   = 0x104D, // free value: its firmware code is not in the repository
        PROBETYPE_TEFON_72_M74060_ES                   = 0x104E, // free value: its firmware code is not in the repository
        PROBETYPE_TEFON_72_M74060_IT                   = 0x104F, // free value: its firmware code is not in the repository
        PROBETYPE_TEFON_72_M74060_NO                   = 0x1050, // free value: its firmware code is not in the repository
        PROBETYPE_TEFON_72_M74060_SE                   = 0x1051, // free value: its firmware code is not in the repository
        PROBETYPE_TEFON_72_M74060_DA                   = 0x1052, // free value: its firmware code is not in the repository
        PROBETYPE_TEFON_72_M74060_NL                   = 0x1053, // free value: its firmware code is not in the repository
        PROBETYPE_TEFON_72_M74060_TR                   = 0x1054, // free value: its firmware code is not in the repository
        PROBETYPE_TEFON_72_M74060_PL                   = 0x1055, // free value: its firmware code is not in the repository
        PROBETYPE_TEFON_72_M74060_HN_US                = 0x1056, // free value: its firmware code is not in the repository
        PROBETYPE_AMPLIVOX_412_HEARSCAN_MD72           = 0x1057, // free value: its firmware code is not in the repository
        PROBETYPE_AMPLIVOX_412_HEARSCAN_MD72_SN_HIGHER_1000 = 0x1058, // free value: its firmware code is not in the repository
        PROBETYPE_AMPLIVOXVIRTUOSO_HEARSCAN_412        = 0x1059, // free value: its firmware code is not in the repository
        PROBETYPE_HEARSCAN412                          = 0x105A, // free value: its firmware code is not in the repository
        PROBETYPE2_MIZ_HEARSCAN_TRANSDUCER             = 0x105B, // free value: its firmware code is not in the repository
        PROBETYPE_TEFON_72_M74160                      = 0x105C, // free value: its firmware code is not in the repository
        PROBETYPE_TEFON_72_M74160_FR                   = 0x105D, // free value: its firmware code is not in the repository
        PROBETYPE_TEFON_72_M74160B_XLF                 = 0x105E, // free value: its firmware code is not in the repository
        PROBETYPE_TEFON_72_M74160B                     = 0x105F, // free value: its firmware code is not in the repository
        PROBETYPE_DEFAULT                              = 0x1060, // free value: its firmware code is not in the repository
        PROBETYPE_BC71                                 = 0x1061, // free value: its firmware code is not in the repository
        PROBETYPE_TEFON_72                             = 0x1062, // free value: its firmware code is not in the repository
        PROBETYPE_TEFON_72_M74060_US                   = 0x1063, // free value: its firmware code is not in the repository
        PROBETYPE_TEFON_72_M74060_FR_IR_CH             = 0x1064, // free value: its firmware code is not in the repository
        PROBETYPE_TEFON_72_M74060_HN                   = 0x1065, // free value: its firmware code is not in the repository
        PROBETYPE_TEFON_72_SN_LOWER_1392               = 0x1066, // free value: its firmware code is not in the repository
        PROBETYPE_AMPLIVOXVIRTUOSO_407                 = 0x1067, // free value: its firmware code is not in the repository
        PROBETYPE_MIZHEARBC_411                        = 0x1068, // free value: its firmware code is not in the repository
        PROBETYPE_AMPLIVOXVIRTUOSO_MIZ_BC411           = 0x1069, // free value: its firmware code is not in the repository
        PROBETYPE_AMPLIVOXVIRTUOSO_MIZ_BC411_IT        = 0x106A, // free value: its firmware code is not in the repository
        PROBETYPE_AMPLIVOXVIRTUOSO_MIZ_BC411_FR        = 0x106B, // free value: its firmware code is not in the repository
        PROBETYPE_AMPLIVOXVIRTUOSO_MIZ_BC411_GR        = 0x106C, // free value: its firmware code is not in the repository
        PROBETYPE_AMPLIVOX_MIZ_BC411_JA                = 0x106D, // free value: its firmware code is not in the repository
        PROBETYPE_AMPLIVOX_411_2014                    = 0x106E, // free value: its firmware code is not in the repository
        PROBETYPE_MULTIVOX_411                         = 0x106F, // free value: its firmware code is not in the repository
        PROBETYPE_AMPLIVOXVIRTUOSO_CZ_BC411            = 0x1070, // free value: its firmware code is not in the repository
        PROBETYPE_AMPLIVOXVIRTUOSO_SN_BC411            = 0x1071, // free value: its firmware code is not in the repository
        PROBETYPE_AMPLIVOXVIRTUOSO_BC_411_LESS_EQUAL_1391 = 0x1072, // free value: its firmware code is not in the repository
        PROBETYPE_AMPLIVOXVIRTUOSO_MIZ_BC411_TR        = 0x1073, // free value: its firmware code is not in the repository
        PROBETYPE_AMPLIVOXVIRTUOSO_MIZ_BC411_MX        = 0x1074, // free value: its firmware code is not in the repository
        PROBETYPE_AMPLIVOX_MIZ_BC411_NL                = 0x1075, // free value: its firmware code is not in the repository
        PROBETYPE_AMPLIVOXVIRTUOSO_AICOM_411           = 0x1076, // free value: its firmware code is not in the repository
        PROBETYPE_AMPLIVOX_PIEZO_AICOM_411             = 0x1077, // free value: its firmware code is not in the repository
        PROBETYPE_TEFON_A575                           = 0x1078, // free value: its firmware code is not in the repository
        PROBETYPE2_AICOM_PT575                         = 0x1079, // free value: its firmware code is not in the repository
        PROBETYPE_TEFON_72_M74060_SN_EDU               = 0x107A, // free value: its firmware code is not in the repository
        PROBETYPE_TEFON_72_M74060_DA_SN_EDU            = 0x107B, // free value: its firmware code is not in the repository
        PROBETYPE_TEFON_72_M74060_ES_SN_EDU            = 0x107C, // free value: its firmware code is not in the repository
        PROBETYPE_TEFON_72_M74060_FR_SN_EDU            = 0x107D, // free value: its firmware code is not in the repository
        PROBETYPE_TEFON_72_M74060_IT_SN_EDU            = 0x107E, // free value: its firmware code is not in the repository
        PROBETYPE_TEFON_72_M74060_NL_SN_EDU            = 0x107F, // free value: its firmware code is not in the repository
        PROBETYPE_TEFON_72_M74060_NO_SN_EDU            = 0x1080, // free value: its firmware code is not in the repository
        PROBETYPE_TEFON_72_M74060_PL_SN_EDU            = 0x1081, // free value: its firmware code is not in the repository
        PROBETYPE_TEFON_72_M74060_PT_SN_EDU            = 0x1082, // free value: its firmware code is not in the repository
        PROBETYPE_TEFON_72_M74060_SE_SN_EDU            = 0x1083, // free value: its firmware code is not in the repository
        PROBETYPE_TEFON_72_M74060_TR_SN_EDU            = 0x1084, // free value: its firmware code is not in the repository
    }
}
