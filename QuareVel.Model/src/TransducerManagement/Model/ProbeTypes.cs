namespace QuareVel.TransducerManagement.Model
{
    /// <summary>
    /// Represents well known probe/connection types for devices.
    /// </summary>
    public enum ProbeTypes : int
    {
        /// <summary>
        /// Plattform 2: PAT Datei Typ: 11K
        /// </summary>
        Bone = 0xb71,
        /// <summary>
        /// Plattform 2: PAT Datei Typ: 11K
        /// </summary>
        BoneWithKey = 0xb72,
        /// <summary>
        /// Plattform 2: PAT Datei Typ: 11T
        /// </summary>
        PatKey = 0xb73,
        /// <summary>
        /// Plattform 2: PAT Datei Typ: 11T
        /// </summary>
        B81 = 0xb81,
        /// <summary>
        /// Plattform 2: PAT Datei Typ: 11T
        /// </summary>
        B81WithKey = 0xb82,
        /// <summary>
        /// no PAT-File for P2
        /// </summary>
        TyMa = 0x71da,
        /// <summary>
        /// Plattform 2: PAT Datei Typ: 13P
        /// </summary>
        Bast = 0x8600,
        /// <summary>
        /// Plattform 2: PAT Datei Typ: 13P
        /// </summary>
        Bast2 = 0x8601,
        /// <summary>
        /// Plattform 2: PAT Datei Typ: 13P
        /// </summary>
        PathEcc = 0x8602,
        /// <summary>
        /// Plattform 2: PAT Datei Typ: 13P
        /// </summary>
        PathEccHp = 0x8603,
        /// <summary>
        /// Plattform 2: PAT Datei Typ: 13E
        /// </summary>
        TeoaeNewBorn = 0x8711,
        /// <summary>
        /// Plattform 2: PAT Datei Typ: 13E
        /// </summary>
        TeoaeChild = 0x8712,
        /// <summary>
        /// Plattform 2: PAT Datei Typ: 13E
        /// </summary>
        TeoaeChild2 = 0x8713,
        /// <summary>
        /// Plattform 2: PAT Datei Typ: 13V
        /// </summary>
        DpoaeNewBorn = 0x8811,
        /// <summary>
        /// Plattform 2: PAT Datei Typ: 13V
        /// </summary>
        DpoaeChild = 0x8812,
        /// <summary>
        /// Plattform 2: PAT Datei Typ: 13V
        /// </summary>
        DpoaeVIP = 0x8813,
        /// <summary>
        /// Plattform 2: PAT Datei Typ: 13V
        /// </summary>
        DpoaeChild2 = 0x8814,
        /// <summary>
        /// Plattform 2: PAT Datei Typ: 13V
        /// </summary>
        DpoaeAlpha = 0x8815,
        /// <summary>
        /// Plattform 2: PAT Datei Typ: 13V
        /// </summary>
        DpoaeTymp = 0x8816,
        /// <summary>
        /// Plattform 2: PAT Datei Typ: 13V
        /// </summary>
        DpoaeVIP2 = 0x8817,
        /// <summary>
        /// Plattform 2: PAT Datei Typ: 13V
        /// </summary>
        DpoaeTymp2 = 0x8818,
        /// <summary>
        /// Plattform 2: PAT Datei Typ: 13V
        /// </summary>
        DpoaeEpLt = 0x8819,
        /// <summary>
        /// Plattform 2: PAT Datei Typ: 13V
        /// </summary>
        DpoaeEpLtQs = 0x8820,
        /// <summary>
        /// Plattform 2: PAT Datei Typ: 13V
        /// </summary>
        DpoaeEpLtQs2 = 0x8821,
        /// <summary>
        /// DD-200
        /// Plattform 2: PAT Datei Typ: 11T, 11S
        /// </summary>
        Hda200 = 0xa200,
        /// <summary>
        /// DD-280
        /// Plattform 2: PAT Datei Typ: 11T, 11S
        /// </summary>
        Hda280 = 0xa280,
        /// <summary>
        /// DD-300
        /// Plattform 2: PAT Datei Typ: 11T, 11S
        /// </summary>
        Hda300 = 0xa300,
        /// <summary>
        /// ER-3A
        /// Plattform 2: PAT Datei Typ: 11T, 12T
        /// </summary>
        Er3A = 0xa23a,
        /// <summary>
        /// ER-3A with OtoInsert sleeves
        /// Plattform 2: PAT Datei Typ: 13T
        /// </summary>
        OtoInsert = 0xa23b,
        /// <summary>
        /// ER-3C
        /// no PAT-File for P2
        /// </summary>
        Er3C = 0xa23d,
        /// <summary>
        /// Insert Head Phone IP-30
        /// Plattform 2: PAT Datei Typ: 11T, 12T
        /// </summary>
        Ip30 = 0xa23e,
        /// <summary>
        /// ELECTROACOUSTICAL CO., LTD
        /// Plattform 2: PAT Datei Typ: 11T, 12T
        /// </summary>
        GbeEarphone = 0xa24a,
        /// <summary>
        /// ER-3C Mono
        /// no PAT-File for P2
        /// </summary>
        Er3CMono = 0xa24b,
        /// <summary>
        /// Insert Head Phone IP-30 Mono
        /// Plattform 2: PAT Datei Typ: 11T, 12T
        /// </summary>
        Ip30Mono = 0xa24c,
        /// <summary>
        /// Line out directly on Transducer
        /// Plattform 2: PAT Datei Typ: 12L
        /// </summary>
        LineOut = 0xa2f0,
        /// <summary>
        /// Line out on Transducer with galvanical isolation
        /// Plattform 2: PAT Datei Typ: 12L
        /// </summary>
        LineOutGi = 0xa2f1,
        /// <summary>
        /// Free Field Speaker/Transducer.
        /// Plattform 2: PAT Datei Typ: 12S
        /// </summary>
        GalvanicallyIsolatedFreeFieldSpeaker = 0xa2fE,
        /// <summary>
        /// Free Field Speaker/Transducer (B-1880?)
        /// Plattform 2: PAT Datei Typ: 12S
        /// </summary>
        FreeField = 0xa2fF,
        /// <summary>
        /// Piep fuer TMes
        /// </summary>
        Piep = 0xa333,
        /// <summary>
        /// Piepm fuer TMes
        /// </summary>
        Piepm = 0xa334,
        /// <summary>
        /// PiepHf fuer TMes
        /// </summary>
        PiepHf = 0xa335,
        /// <summary>
        /// PiepPTB fuer TMes
        /// </summary>
        PiepPtb = 0xa336,
        /// <summary>
        /// PiepPTB-2 fuer TMes
        /// </summary>
        PiepPtb2 = 0xa337,
        /// <summary>
        /// ComCable (USB-cable)
        /// Plattform 2: PAT Datei Typ: XML
        /// </summary>
        ComCable = 0xc0CA,
        /// <summary>
        /// is the mitten label printer, 3 loud beeps signal proper calibration
        /// </summary>
        LabelPrinter = 0xc0cb,
        /// <summary>
        /// Trigger cable
        /// </summary>
        TriggerCable = 0xcec2,
        /// <summary>
        /// Trigger cable (identified as Port B)
        /// </summary>
        TriggerCablePB = 0xcec4,
        /// <summary>
        /// Trigger cable (TalkThrough version)
        /// </summary>
        TalkThrough = 0xcec3,
        /// <summary>
        /// DD-81 (The response mode key sticky not yet checked. Has no broken response mode key)
        /// Plattform 2: PAT Datei Typ: 11T, 12T
        /// </summary>
        Pd81 = 0xd081,
        /// <summary>
        /// DD-81 (new model in 2011)
        /// Plattform 2: PAT Datei Typ: 11T, 12T
        /// </summary>
        Pd81New = 0xd082,
        /// <summary>
        /// Maico DD45
        /// Plattform 2: PAT Datei Typ: 11T, 12T
        /// </summary>
        MaicoDD45 = 0xd090,
        /// <summary>
        /// no PAT-File for P2
        /// </summary>
        Tdh39 = 0xd091,
        /// <summary>
        /// no PAT-File for P2
        /// </summary>
        Me70 = 0xd092,
        /// <summary>
        /// Maico DD45 uncorrected
        /// no PAT-File for P2
        /// </summary>
        MaicoDD45Uncorrected = 0xdd46,
        /// <summary>
        /// Maico DD45 NEW v4.0
        /// no PAT-File for P2
        /// </summary>
        MaicoDD65 = 0xdd65,
        /// <summary>
        /// MAICO DD45 with HPA, AC440 contralateral
        /// Plattform 2: PAT Datei Typ: 11T
        /// </summary>
        DD45Contra = 0xdd66,
        /// <summary>
        /// DD-65 with Lim/Comp for Dutch language. To be used with all bone conductors except ecoustics.com ones.
        /// no PAT-File for P2
        /// </summary>
        DD65v2 = 0xdd67,
        /// <summary>
        /// no PAT-File for P2
        /// </summary>
        DD450 = 0xd450,
        /// <summary>
        /// Device has been started with empty probe port
        /// no PAT-File for P2
        /// </summary>
        PortEmpty = 0xebbe,
        /// <summary>
        /// E-Cochleography cable with two clips (signal + ground) for connection to a transducer or electrode = ECochG
        /// Plattform 2: PAT Datei Typ: XML
        /// </summary>
        ECochGCable = 0xecca,
        /// <summary>
        /// Speziellen Kabel für die elektrische ABR-Messungen: zweipoliges Kabel gendet mit 2 Clips
        /// no PAT-File for P2
        /// </summary>
        QsAbrClips = 0xeccb,
        /// <summary>
        /// Speziellen Kabel für die elektrische ABR-Messungen: zweipoliges Kabel gendet mit 2 Krokodilklemmen
        /// no PAT-File for P2
        /// </summary>
        QsAbrCroco = 0xeccc,
        /// <summary>
        /// TEOAE für AccuScreen2
        /// </summary>
        AccuScreen2Teoae = 0xFE05,
        /// <summary>
        /// DPOAE für AccuScreen2
        /// </summary>
        AccuScreen2Dpoae = 0xFE07,
        /// <summary>
        /// HDA-200 & ER-3C for AccuScreen2
        /// </summary>
        AccuScreen2Coupler = 0xfe13,
        /// <summary>
        /// TEOAE Loop-Back für AccuScreen2
        /// </summary>
        AccuScreen2Loopback = 0xfe64,
    }
}
