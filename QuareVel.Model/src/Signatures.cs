/*
 * Holds the program's fixed identifiers in one static class: Guid ids for components, test types,
 * viewers, data exchange formats, devices, risk factors, reports, data stores, profiles,
 * permissions and maintenance jobs, plus the string keys under which settings, report parameters
 * and registry values are stored. Apart from one dictionary built during type initialisation, it
 * only holds values that other code reads, compares and stores. Members come in four forms that
 * behave differently: const strings copied into callers at build time, properties rebuilt on every
 * read, static readonly fields set once when the type initialises, and plain static fields that
 * can be reassigned. Several readonly fields copy an earlier field, so the order of declarations
 * matters.
 */
using System;
using System.Collections.Generic;

namespace QuareVel;

/// <summary>
/// Central table of fixed identifiers and setting names. Static readonly fields are set in the
/// order they appear, so any field that copies another field must come after it. If it came first,
/// it would read Guid.Empty or null.
/// </summary>
public static class Signatures
{
    /// <summary>
    /// These are const, not readonly. Their values are copied into the assemblies that use them, so
    /// a changed value only takes effect once those assemblies are rebuilt.
    /// </summary>
    public const string FollowUpWebScreeningReport = "3F1B43F2-0846-44F8-9272-03D8C6017D10";
    /// <summary>
    /// Because these are const strings, they can be case labels in a switch on a string and can be
    /// attribute arguments. The readonly Guid fields below can be neither. They compare as text,
    /// and == on strings is ordinal and case-sensitive. Guid.ToString() yields lowercase hex, so
    /// its result never equals one of these uppercase values. Compare with
    /// StringComparison.OrdinalIgnoreCase, or parse both sides to Guid and compare those.
    /// </summary>
    public const string FollowUpWebFollowUp1Report = "AB009708-8B79-4B99-87D7-78BD53DF4621";
    /// <summary>
    /// The four const values use the 36-character hyphenated form without braces. Both Guid.Parse
    /// and new Guid(string) accept that form, so a caller that needs a Guid can convert one without
    /// reformatting it.
    /// </summary>
    public const string FollowUpWebFollowUp2Report = "C1A62732-9EF8-4430-AD95-9ECDB204623B";
    public const string FollowUpWebDemographicsData = "F397A5A8-5624-4F02-A07D-3B8BC12CBF9F";

    /// <summary>
    /// Each read parses the string again and returns a new Guid. Guid compares by value, so
    /// equality checks and dictionary lookups still match across reads.
    /// </summary>
    public static Guid Tracking_ScreeningTestVerificationServiceByTestTypeId => Guid.Parse("8D50347B-AFB0-42CD-BF70-4BB6AF832694");
    /// <summary>
    /// These are properties and not constants, so they cannot be switch case labels. Code that
    /// branches on them needs if/else with == or Equals. A property body runs only when it is
    /// called, so a parse failure here would surface at that read and not during type
    /// initialisation.
    /// </summary>
    public static Guid Tracking_ScreeningTestVerificationServiceByTestDetailId => Guid.Parse("ACB95864-A43B-491E-AC7E-FBEB350E0612");
    public static Guid Tracking_MadsenScreeningTestDetectionServiceId => Guid.Parse("34363C29-9C19-4D3E-AB3B-5C486787E004");
    public static Guid Tracking_PathScreeningTestDetectionServiceId => Guid.Parse("8E89AA4B-C9B4-4965-AA32-7F1AD2DA5137");
    public static Guid Tracking_PathChileScreeningTestDetectionServiceId => Guid.Parse("05A8A4DD-7F08-4ED1-888C-62D93F2872C9");
    /// <summary>
    /// All seven Tracking_ ids above are built from different literals. A service id compared with
    /// == therefore matches at most one of them.
    /// </summary>
    public static Guid Tracking_DefaultScreeningScoringService => Guid.Parse("8BB501DF-3F63-45A7-83AD-90055830397B");
    public static Guid Tracking_TeoaeOnlyScreeningScoringService => Guid.Parse("C3FAA231-675C-455F-8C68-D29AA0772143");

    /// <summary>
    /// The id under which the factory default settings block is kept.
    /// </summary>
    public static readonly Guid FactoryDefaultSettings = new Guid("CD985F21-3BFB-4BD1-ABD6-4F6FC7CDFB7A");

    /// <summary>
    /// Identifies the encryption scheme as a key, separately from the scheme's algorithm.
    /// </summary>
    public static readonly Guid RsaEncryption = new Guid("C47F4C36-3F16-4136-8761-C10A971AF5FD");
    /// <summary>
    /// RsaEncryption and RijndaelEncryption hold different values, so a stored scheme id tells
    /// which of the two applies. Nothing in this class ties either id to keys or parameters.
    /// </summary>
    public static readonly Guid RijndaelEncryption = new Guid("BEF8A0C6-B037-4951-B208-42DC260E318E");

    /// <summary>
    /// Tracking system ids are readonly fields set once during type initialisation. Unlike the
    /// Tracking_ properties above, reading one returns the stored value with no parsing.
    /// </summary>
    public static readonly Guid TrackingSystemPathTrack = new Guid("D5B75CBC-063A-44DC-8D40-D1CE4220CFF2");
    /// <summary>
    /// The hex text mixes upper and lower case ("42be"). The Guid constructor reads hex without
    /// regard to case, so the result equals the all-uppercase spelling of the same digits. Two
    /// later fields copy this one, so editing this literal moves all three ids together.
    /// </summary>
    public static readonly Guid ComponentTrackingSystemEsp = new Guid("ABA643CC-82CB-42be-A0A5-A3966B927554");
    /// <summary>
    /// This is an alias, not a new id. It holds the same value as ComponentTrackingSystemEsp, so a
    /// lookup or switch on either one matches both. It must stay below that field, or it would be
    /// set to Guid.Empty.
    /// </summary>
    public static readonly Guid TrackingSystemPrisariaUk = ComponentTrackingSystemEsp;
    /// <summary>
    /// These three tracking system ids do not depend on the alias above. Each is built from its own
    /// literal, so their order among themselves has no effect.
    /// </summary>
    public static readonly Guid TrackingSystemHiTrack = new Guid("15A6E508-81EB-4C8A-B062-E931409136B8");
    public static readonly Guid TrackingSystemOz = new Guid("E9B96AC5-678A-4732-A89D-8C4A8318BA32");
    public static readonly Guid TrackingSystemAustraliaQueensland = new Guid("0A525A20-0F68-4D69-BBD0-07D11061073E");

    /// <summary>
    /// In this component block every id except ComponentOldMiraSystemConfiguration is built from
    /// its own literal. That one copies ComponentTrackingSystemEsp.
    /// </summary>
    public static readonly Guid ComponentCoreServices = new Guid("07BAF621-8AB9-41C9-9244-806B11B7B0AA");
    /// <summary>
    /// Lowercase hex groups such as "4a89" parse to the same Guid as uppercase ones. Case in these
    /// literals changes neither equality nor hash codes.
    /// </summary>
    public static readonly Guid ComponentSystemConfiguration = new Guid("2FD02C7C-E616-4a89-AAF0-E455C5928C74");
    public static readonly Guid ComponentPatientTestManagement = new Guid("0BF386E1-2DA1-423a-9D1E-658F24B753E4");
    public static readonly Guid ComponentPatientTestConfigurationManagement = new Guid("C011A52F-79EA-4FA9-8BE7-C823CE3EC94A");
    public static readonly Guid ComponentInstrumentManagement = new Guid("A4465EA9-02B7-4b12-A530-7946D4813552");
    public static readonly Guid ComponentSiteFacilityManagement = new Guid("4C8A53F4-F225-4F81-9744-E7DC52FF8B19");
    public static readonly Guid ComponentUserProfileManagement = new Guid("0135E402-053D-4696-B68B-F574A1096246");
    public static readonly Guid ComponentDataIntegrationService = new Guid("C29B7C89-31A2-4D23-A765-78A7110FB540");
    public static readonly Guid ComponentFollowUpWebApplication = new Guid("925E8DFA-C77E-4D46-B686-E683B74B973A");
    public static readonly Guid ComponentMiraPatientManagement = new Guid("A255A96F-5A7E-4CA9-8B67-DA37EFB8EFDF");
    public static readonly Guid ComponentAccuLinkPatientManagement = new Guid("6718D365-15E5-4788-9C59-CC8B60400DC0");
    public static readonly Guid ComponentMultipleTestViewer = new Guid("D1C72D61-1CD3-467e-9F41-0343B4AAFA76");
    public static readonly Guid ComponentPathTrackPatientManagement = new Guid("ED937DA9-994E-413C-8685-D3B5722D6EFC");
    /// <summary>
    /// This is also an alias of ComponentTrackingSystemEsp, so it equals TrackingSystemPrisariaUk too.
    /// Code cannot tell these three names apart by value.
    /// </summary>
    public static readonly Guid ComponentOldMiraSystemConfiguration = ComponentTrackingSystemEsp;
    public static readonly Guid ComponentPathSystemConfiguration = new Guid("B7ACE66E-BCD6-4D28-A29E-9EAC87C037E2");
    public static readonly Guid ComponentGdtDataExchange = new Guid("048E72C3-0DD3-4F55-B491-22296708624A");
    public static readonly Guid ComponentExcelDataExchange = new Guid("1F6F1F4B-D6E3-4848-AC4E-0DE0DBA6FB8B");
    public static readonly Guid ComponentMiraPatientEditing = new Guid("855E41AD-96FA-4B04-84B2-9AABA23B9296");
    public static readonly Guid ComponentRemoteSessionViewer = new Guid("C3C87433-2F21-4436-80B9-3046E5C672B7");
    public static readonly Guid ComponentDataExchange = new Guid("FD67AC7D-A334-4572-BBCE-374A5B1FC499");
    public static readonly Guid ComponentMiscellaneous = new Guid("71E40CB5-9787-4DD0-8358-D9AC74581C7E");

    /// <summary>
    /// Among the test component ids, only TestComponentTeoaeScreening has a dependant in this
    /// class: ViewerTeoaeScreening. The other ids here can be reordered freely.
    /// </summary>
    public static readonly Guid TestComponentAbrScreening = new Guid("F533F985-0A9A-4D89-ACD4-F76AE16CDFBA");
    public static readonly Guid TestComponentDpoaeScreening = new Guid("6402B7B3-1C6D-4CD2-B30B-E6415C9F2C91");
    /// <summary>
    /// ViewerTeoaeScreening copies this value. Changing this literal therefore changes the viewer
    /// id as well.
    /// </summary>
    public static readonly Guid TestComponentTeoaeScreening = new Guid("8A8448C4-E7EF-494d-BBB1-80EF8800A3BC");
    public static readonly Guid TestComponentAbrQuick = new Guid("58882AE6-290E-4D99-975D-80C8E54917A9");
    public static readonly Guid TestComponentDpoaeDiagnostic = new Guid("4BA4A28B-C628-47E6-B032-1ABDB39AD6AC");
    public static readonly Guid TestComponentDpoaeThreshold = new Guid("E88884C1-DD89-4298-9E22-7F8D902C12A6");
    public static readonly Guid TestComponentMagicAudio = new Guid("9653FA11-C25A-49CA-9B64-F4B890D986EE");
    public static readonly Guid TestComponentMagicScreen = new Guid("6E2454AE-4D7D-4A20-8B7F-FB6BE12833D8");
    public static readonly Guid TestComponentMatch = new Guid("50725845-721A-4AE9-BC6C-486B31B96DD6");
    public static readonly Guid TestComponentMaus = new Guid("B11E870F-4B06-40D8-9964-C00483F1C671");
    public static readonly Guid TestComponentPta = new Guid("5E6CECEE-8745-4958-9FA7-FA4821645E1C");
    public static readonly Guid TestComponentSun = new Guid("A161016C-B011-40D3-AFF9-9B3C6875B460");
    public static readonly Guid TestComponentTeoaeDiagnostic = new Guid("656A7904-2F13-445F-9248-4A994B5B0E11");
    public static readonly Guid TestComponentTeoaeQuick = new Guid("CFDEA94A-BA8E-4BAC-9EE4-2657A295B936");
    public static readonly Guid TestComponentAssr = new Guid("FA85DC9C-D7D5-4B1D-9A1F-19B5A6AB971A");
    public static readonly Guid TestComponentUst = new Guid("FBB90CC3-2254-4A89-8617-8CC818F9DCE9");
    public static readonly Guid TestComponentTymp = new Guid("AA55A997-C84F-4992-9C36-8884E1B4500B");
    public static readonly Guid TestComponentReflex = new Guid("FAF90398-0451-46D5-B4CF-AB59BD3D7835");
    public static readonly Guid TestComponentEtf = new Guid("1538C982-D0FC-4287-86C7-F836C71619DB");
    public static readonly Guid TestComponentMire = new Guid("7A0512C3-88DB-43D3-8FC8-B186CAA21B0C");
    public static readonly Guid TestComponentBasd = new Guid("D6835C6A-DF9D-47B4-ADA8-0F699A9B2E2B");

    /// <summary>
    /// Every viewer id except ViewerTeoaeScreening is built from its own literal. Their order
    /// within this block does not matter.
    /// </summary>
    public static readonly Guid ViewerAbrScreening = new Guid("3804B10A-F42D-4c84-AB63-31A27465323A");
    public static readonly Guid ViewerDpoaeScreening = new Guid("01F99DB8-63C5-496f-AB05-58882657C4F1");
    /// <summary>
    /// The viewer id is the TEOAE screening test component id itself, unlike the other viewers,
    /// which have their own values. It has to stay declared after TestComponentTeoaeScreening.
    /// </summary>
    public static readonly Guid ViewerTeoaeScreening = TestComponentTeoaeScreening;
    public static readonly Guid ViewerAbrQuick = new Guid("69DE950F-4F06-4F35-B02E-BB4E0808EF95");
    public static readonly Guid ViewerDpoaeDiagnostic = new Guid("B525CFB3-CA0D-484D-AB3F-09E5D2321269");
    public static readonly Guid ViewerDpoaeThreshold = new Guid("731939C2-2F96-4425-94F9-4B7159236167");
    public static readonly Guid ViewerMagicAudio = new Guid("600E60F5-A112-4117-8242-544CA482DA31");
    public static readonly Guid ViewerMagicScreen = new Guid("1A4CFC8B-378F-48AC-8AC4-1A8A71FD1339");
    public static readonly Guid ViewerMatch = new Guid("14E880E3-43F6-486C-A458-AD7AC7E9F839");
    public static readonly Guid ViewerMaus = new Guid("3B17DC2B-8A12-402C-A1EE-749C32AE4749");
    public static readonly Guid ViewerPta = new Guid("1EB48048-7D1C-43C3-99ED-0F35BCE0A0E5");
    public static readonly Guid ViewerSun = new Guid("E7C7EFF8-A685-41E9-92C5-04EF1A75D21A");
    public static readonly Guid ViewerTeoaeDiagnostic = new Guid("6C08AE25-DC33-4E9B-A373-7CDCFFDFE40F");
    public static readonly Guid ViewerTeoaeQuick = new Guid("0E9E92EC-BD3E-42B9-A0DB-CBEB937E464C");
    public static readonly Guid ViewerUstTest = new Guid("DEF0F50B-878F-4E19-AD6D-1A5F058C2EA8");
    public static readonly Guid ViewerTymp = new Guid("8FCE3F4D-A193-49C3-A03B-5E7E24AD7B73");
    public static readonly Guid ViewerReflex = new Guid("904E267A-614C-44FE-80CF-E134C371448B");
    public static readonly Guid ViewerEtf = new Guid("264289F5-79D3-4211-AE05-1485BA778EA2");
    public static readonly Guid ViewerMire = new Guid("EF57E619-E044-48A9-83ED-E89944B6961D");
    public static readonly Guid ViewerBasd = new Guid("7E7E87D0-1648-4345-84EF-569887E33E01");

    /// <summary>
    /// Each data exchange id here is its own literal. ConfigurationComponentIdAudioScDataExchange
    /// copies DataExchangeAudioSc, so that field must stay declared before the configuration block.
    /// </summary>
    public static readonly Guid DataExchangeFakeTrackingSystem = new Guid("AA4BEB46-143A-4E7C-9485-FCC968E5CB54");
    /// <summary>
    /// ConfigurationComponentIdAudioScDataExchange copies this value. The format id and that
    /// configuration key are therefore one and the same Guid.
    /// </summary>
    public static readonly Guid DataExchangeAudioSc = new Guid("27AE1880-BA91-419B-AC6A-F4DDB96C0E73");
    public static readonly Guid DataExchangeAudioClPlainText = new Guid("FF458C07-5A13-43AC-BBFA-A12888700B22");
    public static readonly Guid DataExchangeZalrorioAudble = new Guid("9BA595C4-F10D-4A36-8C3F-D28E51A2EC04");
    public static readonly Guid DataExchangeBavariaSolronor = new Guid("6B4D6899-F62A-4532-A2C0-969F66D5523C");
    /// <summary>
    /// The plain-text and encrypted variants are distinct ids. A stored id records which of the two
    /// formats applies.
    /// </summary>
    public static readonly Guid DataExchangeAudioClEncrypted = new Guid("384899EF-C967-49A4-B5A0-CB8784E3F5C0");
    
    /// <summary>
    /// This is a plain static field, not readonly, so any code can reassign it at run time. The
    /// same is true of the other non-readonly Guid and int fields below.
    /// </summary>
    public static Guid AudioScConfigurableRiskIndicatorMapId = new Guid("7CBE5D03-42D1-4276-8ABC-606E65B36073");
    public static Guid AudioScMuensterRiskIndicatorMapId = new Guid("266E0248-DA93-41E2-A2E9-2EEA4D4A1E0B");
    /// <summary>
    /// As initialised, the three risk indicator map ids are distinct. A map id therefore matches at
    /// most one of them.
    /// </summary>
    public static Guid AudioScStandardRiskINdicatorMapId = new Guid("EFDB3DBA-1DCB-4B7C-9470-EB3BA4955894");
    
    public static readonly Guid DataExchangePathTrackXimple = new Guid("351C9CEE-FE20-4FBE-887A-B600BFE9C9CF");
    public static readonly Guid DataExchangeAnnaXimple = new Guid("26A62772-CD8C-4065-8400-029098B892BD");
    /// <summary>
    /// The XML and CSV variants of this exchange have separate ids. A stored id names exactly one
    /// of the two file formats.
    /// </summary>
    public static readonly Guid DataExchangeHiTrackXml = new Guid("A169EA16-3A1B-4846-B1F5-49D911798E67");
    public static readonly Guid DataExchangeHiTrackCsv = new Guid("3F6223EA-A2B3-4DBC-A913-83D7A2BFE840");
    public static readonly Guid DataExchangeOz7 = new Guid("076BE5F3-5BC2-4E4F-B629-A31FED6F0840");
    public static readonly Guid DataExchangeEsp = new Guid("8701224E-8EDF-4B25-A929-9556C53A0A21");
    public static readonly Guid AccuLinkPathTrack = new Guid("188CCED2-7A6A-4520-A1B5-2E3B83F7AD07");
    public static readonly Guid DataExchangeGdt = new Guid("0F433325-18C7-485A-9BC6-5398B840CDEC");
    public static readonly Guid DataExchangeExcel = new Guid("E5B3A2B0-5CE3-46A4-9CD7-8DB4DACC87FE");
    public static readonly Guid DataExchangePathTrackLevel2 = new Guid("92EEBEEB-468C-45BB-974C-F9522FAAA88F");
    public static readonly Guid DataExchangeNhsHamburg = new Guid("F97B2EEE-8AC9-4401-B4FD-3B45188BF981");
    /// <summary>
    /// DataExchangeHearingCoach and ConfigurationComponentIdHearingCoachDataExchange are separate
    /// literals with different values. In the AudioSc pair, by contrast, the configuration key
    /// copies the format id.
    /// </summary>
    public static readonly Guid DataExchangeHearingCoach = new Guid("12F39ACB-94C9-4FD6-B1B5-DC19B2DB88A7");

    /// <summary>
    /// There are four measurement preset ids, each its own literal. A preset compared with ==
    /// matches one kind only.
    /// </summary>
    public static readonly Guid InstrumentMeasurementPresetDpoae = new Guid("B05D8CEA-0420-4A3B-B994-C101F71E0BF6");
    public static readonly Guid InstrumentMeasurementPresetAbr = new Guid("50DFC875-70D8-4ADD-BA32-347418F53133");
    public static readonly Guid InstrumentMeasurementPresetAssr = new Guid("C2C053B8-A603-4B97-8E70-ED7034A71348");
    public static readonly Guid InstrumentMeasurementPresetAeps = new Guid("20E251F8-C181-4B59-8DCA-1D6555BF5E9B");

    /// <summary>
    /// These three ids sit together, but none copies another, so each can change on its own.
    /// </summary>
    public static readonly Guid ComponentCoreType1077 = new Guid("9BCBB607-BD5C-497c-9E7E-FBF4D3E9A763");
    public static readonly Guid ComponentCorePathInstruments = new Guid("2178072C-96BA-4358-8B9C-1FAE63B45796");
    public static readonly Guid DataExchangeEchoScreen = new Guid("EC403176-5BE3-439B-B011-C25374DA74FB");

    /// <summary>
    /// Module ids are independent literals. The lowercase "48b0" does not affect the parsed value.
    /// </summary>
    public static readonly Guid ModulePrivateUserSettings = new Guid("5EE518CA-0897-48b0-8A05-8577B1F5882E");
    public static readonly Guid ModuleDataIntegrationRequestBrowser = new Guid("C44EAE4C-B3F5-4B77-BB1C-E7EEE7D41422");
    public static readonly Guid ModuleMiraPatientBrowser = new Guid("922568EB-C8F2-4B8D-8DAB-D0ED4105B409");
    public static readonly Guid ModuleMiraSystemConfigurationViewer = new Guid("F91F104F-B279-40F5-A43D-A34DD8949736");
    public static readonly Guid ModuleMiraGdtConfigurationViewer = new Guid("F3069925-D247-46B4-8C40-7AFEE41FA772");
    public static readonly Guid ModuleMiraPatientEditor = new Guid("65384F69-181B-4BE4-99C9-4FDE101EF295");
    public static readonly Guid ModuleMiraUserBrowser = new Guid("F96F5617-541B-4DBF-89D3-8F177A9AB9BE");
    public static readonly Guid ModuleRemoteSessionViewer = new Guid("3DEF2CAF-5552-4487-9160-688705983BFC");

    public static readonly Guid EchoScreen2Integrator = new Guid("DC170921-9D0B-41A8-9C20-AFD2BD06620A");
    public static readonly Guid QuareVelDataIntegrator = new Guid("3C0DD2FC-275F-4656-9B1B-3AC292574312");
    
    /// <summary>
    /// Six device generation ids are keys in InstrumentLanguagePackReplacements:
    /// QuareVelSentieroGeneration1, QuareVelSentieroGeneration2, QuareVelVeroGeneration1,
    /// QuareVelSentieroTympGeneration1, QuareVelCaliPro and QuareVelCaliProT. That dictionary is
    /// built from these fields during type initialisation, so all six must stay declared above it.
    /// </summary>
    public static readonly Guid GnoAccuScreenFeatureGeneration1 = new Guid("BAC087B8-331E-4CD3-8F6E-12A9C13E7E61");
    public static readonly Guid GnoAccuScreenBasicGeneration1 = new Guid("B8E5F3E8-F579-4f58-B3C6-72A082C05430");
    
    /// <summary>
    /// QuareVelCaliPro and QuareVelCaliProT are both dictionary keys, and the dictionary compares
    /// Guids by value. The two must therefore keep different values, or initialising the dictionary
    /// fails.
    /// </summary>
    public static readonly Guid QuareVelCaliPro = new Guid("44CBFBE4-6E0D-46C4-849F-0082A7EFBAC6");
    public static readonly Guid QuareVelCaliProT = new Guid("6BA5372F-BF1B-46BE-A314-459FB6E0DCEB");
    
    public static readonly Guid QuareVelSentieroGeneration1 = new Guid("89637017-7985-457a-B6E3-D03A09F635B1");
    public static readonly Guid QuareVelSentieroGeneration2 = new Guid("E5C84BC2-B0E8-47BE-90D9-393CF15BDFEE");
    /// <summary>
    /// QuareVelSentieroGeneration3 is not a key in InstrumentLanguagePackReplacements. TryGetValue
    /// on it returns false, and the indexer throws KeyNotFoundException. The same holds for every
    /// generation or modem id here that the dictionary does not list.
    /// </summary>
    public static readonly Guid QuareVelSentieroGeneration3 = new Guid("0A5948F0-2012-44F8-B070-9B82C96CE529");
    
    public static readonly Guid BiologicSentieroGeneration3 = new Guid("58F04B58-BCBF-462F-B185-EE61E818463B");
    /// <summary>
    /// QuareVelVeroGeneration1 and QuareVelSentieroTympGeneration1 are dictionary keys. None of the
    /// modem ids that follow is one.
    /// </summary>
    public static readonly Guid QuareVelVeroGeneration1 = new Guid("E0CC4106-9E7B-48FC-84FB-EF6AC139DFA7");
    public static readonly Guid QuareVelSentieroTympGeneration1 = new Guid("AEA75424-5C4E-4225-B1D6-17A03ACB801C");
    public static readonly Guid QuareVelWirelessAccuScreenModemTc65IGeneration1 = new Guid("DCAFA4C1-97BA-46C1-A968-E626584274FF");
    public static readonly Guid QuareVelWirelessAccuScreenModemEgs5Generation1 = new Guid("EE5AE213-332D-40A5-8FE0-DFBD5FAFBE53");
    public static readonly Guid QuareVelWirelessAccuScreenModemEhsxGeneration1 = new Guid("568FB9EB-6D78-4259-AB7A-5BA01ABFCE46");
    public static readonly Guid QuareVelWirelessAccuScreenModemEhsxGeneration2 = new Guid("E62B9254-E617-4BED-8DB1-3B263B3523F5");
    public static readonly Guid QuareVelWirelessModemELSxGeneration2 = new Guid("102B2BDB-32BE-4509-815D-C71D73494FEF");
    public static readonly Guid QuareVelWirelessModemPLSxGeneration2 = new Guid("A92AA249-763F-4B3D-B4CC-881E35CB86F6");
    
    /// <summary>
    /// These six ids each have their own literal, and none is used as a key in the language pack
    /// dictionary.
    /// </summary>
    public static readonly Guid ZalrorioEchoScreen2 = new Guid("B4BD4E11-904C-436F-B884-8C3B506CE874");
    public static readonly Guid ZalrorioEchoScreen3 = new Guid("1C86AEC0-5E1D-4254-9FF8-F68421C32436");
    public static readonly Guid ZalrorioAlgo7i = new Guid("8CA32BFE-2B5F-4640-BF5D-19EC2A18A89D");
    public static readonly Guid QuareVelAlgo7iGeneration1 = new Guid("2DE31AB8-6E81-48A2-9CE2-55FAFC6693B7");
    public static readonly Guid QuareVelQScreenGeneration1 = new Guid("9F445B3F-CC9E-4FD1-B3D6-4A7C78FD6806");
    public static readonly Guid ZalrorioAlgo3i = new Guid("6EB85DFA-A915-4A50-AA7D-47305F08686B");

    /// <summary>
    /// The ConfigurationComponentId entries that copy a Component or DataExchange field share that
    /// field's value. Changing the source value moves the configuration key as well. Each copy
    /// depends on its source being declared earlier in the file.
    /// </summary>
    public static readonly Guid ConfigurationComponentIdSystemConfiguration = ComponentPathSystemConfiguration;
    /// <summary>
    /// This copies ComponentPatientTestManagement. ComponentMiraPatientManagement and
    /// ComponentPathTrackPatientManagement hold other values and do not equal this key.
    /// </summary>
    public static readonly Guid ConfigurationComponentIdPatientManagement = ComponentPatientTestManagement;
    /// <summary>
    /// Unlike several neighbours, this has its own literal and does not equal
    /// ComponentDataIntegrationService. The data integration component id and its configuration key
    /// are two different Guids.
    /// </summary>
    public static readonly Guid ConfigurationComponentIdDataIntegration = new Guid("329ED77B-95E0-4B37-B9F7-753DF9B989E1");
    /// <summary>
    /// This copies ComponentInstrumentManagement. Editing that literal also moves the client and
    /// instrument management configuration key.
    /// </summary>
    public static readonly Guid ConfigurationComponentIdClientAndInstrumentManagement = ComponentInstrumentManagement;
    public static readonly Guid ConfigurationComponentIdUserProfileManagement = ComponentUserProfileManagement;
    /// <summary>
    /// This has its own literal, so it does not equal ComponentSiteFacilityManagement, even though
    /// the names correspond.
    /// </summary>
    public static readonly Guid ConfigurationComponentIdSiteFacilityManagement = new Guid("3C09F61E-4C2B-4c91-A753-90BED7D9EE41");
    public static readonly Guid ConfigurationComponentIdReporting = new Guid("A9969B53-854D-4050-AC4A-85C6E5B878AA");
    /// <summary>
    /// This has its own literal and is not equal to ComponentFollowUpWebApplication.
    /// </summary>
    public static readonly Guid ConfigurationComponentIdFollowUpWebManagement = new Guid("E98AC757-92DD-4E95-BD48-96A88F0502A0");
    /// <summary>
    /// This copies DataExchangeAudioSc, which is declared far above, so both names resolve to one
    /// Guid.
    /// </summary>
    public static readonly Guid ConfigurationComponentIdAudioScDataExchange = DataExchangeAudioSc;
    public static readonly Guid ConfigurationComponentIdHearingCoachDataExchange = new Guid("6F85EE77-69CB-4BED-9A1B-1492EDAEFE86");

    /// <summary>
    /// Setting names are used as stored keys. Changing a value loses access to the setting that is
    /// already saved.
    /// </summary>
    public static readonly string ConfigurationSettingApplicationLicense = "ApplicationLicense";
    /// <summary>
    /// DefaultSystemLanguage and DefaultSystemLanguages differ only by the final s. Passing one
    /// member where the other is meant reads or writes a different stored setting, and no error is
    /// raised.
    /// </summary>
    public static readonly string ConfigurationSettingSystemLanguage = "DefaultSystemLanguage";
    public static readonly string ConfigurationSettingSystemLanguages = "DefaultSystemLanguages";
    public static readonly string ConfigurationSettingClientLanguages = "DefaultClientLanguages";

    public static readonly string ConfigurationSettingCustomerName = "CustomerName";

    public static readonly string ConfigurationSettingListsPageItemsCount = "ListsPageItemsCount";

    /// <summary>
    /// The patient management setting keys below have no component prefix in their values.
    /// </summary>
    public static readonly string ConfigurationSettingPatientManagementPatientIdFormat = "PatientIdFormat";
    public static readonly string ConfigurationSettingPatientManagementPatientIdRegion = "PatientIdRegion";
    public static readonly string ConfigurationSettingPatientManagementDelayedTransmissionDays = "DelayedTransmissionDays";

    /// <summary>
    /// Each patient management key equals the member name with
    /// ConfigurationSettingPatientManagement removed. For example,
    /// ConfigurationSettingPatientManagementHospitalIdFieldConfiguration stores
    /// "HospitalIdFieldConfiguration". The rule holds through the mother and browser-list keys
    /// below.
    /// </summary>
    public static readonly string ConfigurationSettingPatientManagementPatientRecordNumberFieldConfiguration = "PatientRecordNumberFieldConfiguration";
    public static readonly string ConfigurationSettingPatientManagementHospitalIdFieldConfiguration = "HospitalIdFieldConfiguration";
    public static readonly string ConfigurationSettingPatientManagementPatientForenameFieldConfiguration = "PatientForenameFieldConfiguration";
    public static readonly string ConfigurationSettingPatientManagementPatientSurnameFieldConfiguration = "PatientSurnameFieldConfiguration";
    public static readonly string ConfigurationSettingPatientManagementPatientIndigenousStatusFieldConfiguration = "PatientIndigenousStatusFieldConfiguration";
    public static readonly string ConfigurationSettingPatientManagementPatientDateOfBirthFieldConfiguration = "PatientDateOfBirthFieldConfiguration";
    public static readonly string ConfigurationSettingPatientManagementPatientGenderFieldConfiguration = "PatientGenderFieldConfiguration";
    public static readonly string ConfigurationSettingPatientManagementPatientGestationalAgeFieldConfiguration = "PatientGestationalAgeFieldConfiguration";
    public static readonly string ConfigurationSettingPatientManagementPatientWeightFieldConfiguration = "PatientWeightFieldConfiguration";
    public static readonly string ConfigurationSettingPatientManagementRiskIndicatorFieldConfiguration = "RiskIndicatorFieldConfiguration";
    public static readonly string ConfigurationSettingPatientManagementScreeningConsentFieldConfiguration = "ScreeningConsentFieldConfiguration";
    public static readonly string ConfigurationSettingPatientManagementTrackingConsentFieldConfiguration = "TrackingConsentFieldConfiguration";
    public static readonly string ConfigurationSettingPatientManagementNicuFieldConfiguration = "NicuFieldConfiguration";
    public static readonly string ConfigurationSettingPatientManagementCaregiverForenameFieldConfiguration = "CaregiverForenameFieldConfiguration";
    public static readonly string ConfigurationSettingPatientManagementCaregiverSurnameFieldConfiguration = "CaregiverSurnameFieldConfiguration";

    /// <summary>
    /// The six mother keys run in alphabetical order of field: City, DateOfBirth, Forename, Phone,
    /// Surname, Zip. The order has no effect on the stored values.
    /// </summary>
    public static readonly string ConfigurationSettingPatientManagementMotherCityFieldConfiguration = "MotherCityFieldConfiguration";
    public static readonly string ConfigurationSettingPatientManagementMotherDateOfBirthFieldConfiguration = "MotherDateOfBirthFieldConfiguration";
    public static readonly string ConfigurationSettingPatientManagementMotherForenameFieldConfiguration = "MotherForenameFieldConfiguration";
    public static readonly string ConfigurationSettingPatientManagementMotherPhoneFieldConfiguration = "MotherPhoneFieldConfiguration";
    public static readonly string ConfigurationSettingPatientManagementMotherSurnameFieldConfiguration = "MotherSurnameFieldConfiguration";
    public static readonly string ConfigurationSettingPatientManagementMotherZipFieldConfiguration = "MotherZipFieldConfiguration";

    /// <summary>
    /// Three browser lists with two fields each give six keys, from List1Field1 to List3Field2.
    /// Each key names one field slot of one list.
    /// </summary>
    public static readonly string ConfigurationSettingPatientManagementPatientBrowserListConfigurationList1Field1 = "PatientBrowserListConfigurationList1Field1";
    public static readonly string ConfigurationSettingPatientManagementPatientBrowserListConfigurationList1Field2 = "PatientBrowserListConfigurationList1Field2";
    public static readonly string ConfigurationSettingPatientManagementPatientBrowserListConfigurationList2Field1 = "PatientBrowserListConfigurationList2Field1";
    public static readonly string ConfigurationSettingPatientManagementPatientBrowserListConfigurationList2Field2 = "PatientBrowserListConfigurationList2Field2";
    public static readonly string ConfigurationSettingPatientManagementPatientBrowserListConfigurationList3Field1 = "PatientBrowserListConfigurationList3Field1";
    public static readonly string ConfigurationSettingPatientManagementPatientBrowserListConfigurationList3Field2 = "PatientBrowserListConfigurationList3Field2";

    /// <summary>
    /// The member name and the stored value differ: the key written is "ApplicationRevision". A
    /// member can be renamed freely, but these string values are the keys that are persisted, so
    /// the values must not change.
    /// </summary>
    public static readonly string ConfigurationSettingsApplicationVersion = "ApplicationRevision";
    /// <summary>
    /// This string key "DatabaseVersion" is unrelated to the Guid field named DatabaseVersion
    /// further down. One is a setting key and the other is an id, and they have different types.
    /// </summary>
    public static readonly string ConfigurationSettingsDatabaseVersion = "DatabaseVersion";
    /// <summary>
    /// The Guid counterpart in the database version block is called DeveloperDatabaseVersion. Its
    /// first word differs from this key's "Development".
    /// </summary>
    public static readonly string ConfigurationSettingsDevelopmentDatabaseVersion = "DevelopmentDatabaseVersion";

    /// <summary>
    /// The member says UsermanagementOnClient, but the stored key is "UserManagementOnInstrument".
    /// Code that inspects stored settings must look for the value, not the member name.
    /// </summary>
    public static readonly string ConfigurationSettingUsermanagementOnClient = "UserManagementOnInstrument";
    /// <summary>
    /// These two entries are only key names. The login limit and the locking time are the values
    /// stored under them.
    /// </summary>
    public static readonly string ConfigurationSettingUserManagementMaximumFailedLogins = "MaximumFailedLogins";
    public static readonly string ConfigurationSettingUserManagmentUserAccountLockingTime = "UserAccountLockingTime";
    
    /// <summary>
    /// The key is the generic "IsActive". Uniqueness relies on its pairing with the site facility
    /// component id, not on the name itself.
    /// </summary>
    public static readonly string ConfigurationSettingSiteFacilityManagementActive = "IsActive";
    public static readonly string ConfigurationSettingSiteFacilityManagementSiteLookupServiceId = "SiteLookupServiceId";
    /// <summary>
    /// These are the values stored under the SiteLookupServiceId setting above.
    /// </summary>
    public static readonly Guid SiteLookupServiceByAvailableSitesId = Guid.Parse("E6FE1D72-0B2C-4FE0-9690-B8D185A1EC59");
    public static readonly Guid SiteLookupServiceByRegionId = Guid.Parse("DBD810B9-5F5F-4048-BE30-2F8A8BCB49AE");
    
    public static readonly string ConfigurationSettingClientAndInstrumentManagementInstrumentDisplayTimeout = "InstrumentDisplayTimeout";
    public static readonly string ConfigurationSettingClientAndInstrumentManagementInstrumentPowerTimeout = "InstrumentPowerTimeout";
    public static readonly string ConfigurationSettingClientAndInstrumentManagementSupportedLanguages = "SupportedLanguages";

    /// <summary>
    /// The member name ends in UpdateInterval, but the key written is "TrackingStatusInterval".
    /// </summary>
    public static readonly string ConfigurationSettingPatientManagementTrackingStatusUpdateInterval = "TrackingStatusInterval";
    public static readonly string ConfigurationSettingPatientManagementAbrScreeningStimulusLevel = "AbrScreeningStimulusLevel";
    /// <summary>
    /// This setting holds one of the Tracking_ service ids defined at the top of the class.
    /// </summary>
    public static readonly string ConfigurationSettingPatientManagementScreeningTestVerificationServiceId = "ScreeningTestVerificationServiceId";
    /// <summary>
    /// The member is named ...ScoringServiceId, while the stored key is
    /// "ScreeningTestScoringServiceId".
    /// </summary>
    public static readonly string ConfigurationSettingPatientManagementScoringServiceId = "ScreeningTestScoringServiceId";
    /// <summary>
    /// MadsenScreeningDetailDetectionServiceId and PathScreeningDetailDetectionServiceId are
    /// separate keys. Each can hold a different service id.
    /// </summary>
    public static readonly string ConfigurationSettingPatientManagementMadsenScreeningDetailDetectionServiceId = "MadsenScreeningDetailDetectionServiceId";
    public static readonly string ConfigurationSettingPatientManagementPathScreeningDetailDetectionServiceId = "PathScreeningDetailDetectionServiceId";

    /// <summary>
    /// The member names say SynchronizeClientConfiguration, but the three device keys are stored as
    /// "WirelessConfigSync" plus a device suffix. The three keys differ only in that suffix.
    /// </summary>
    public static readonly string ConfigurationSettingDataIntegerationDataIntegrationInterval = "DataIntegrationInterval";
    public static readonly string ConfigurationSettingDataIntegerationSynchronizeClientConfigurationAccuScreen = "WirelessConfigSyncAccuScreen";
    public static readonly string ConfigurationSettingDataIntegerationSynchronizeClientConfigurationSentiero = "WirelessConfigSyncSentiero";
    public static readonly string ConfigurationSettingDataIntegerationSynchronizeClientConfigurationEchoScreen = "WirelessConfigSyncEchoScreen";

    public static readonly string ConfigurationSettingLetterEditorType = "LetterEditorType";

    /// <summary>
    /// This is a property, not a field, so each read builds a new Guid with the same value. It
    /// compares equal to stored ids.
    /// </summary>
    public static Guid TelerikLetterEditorTypeId => new Guid("FA33201F-E9BF-496D-A32D-5606C3709C5C");
    public static Guid DevExpressLetterEditorTypeId => new Guid("13B504A7-2281-4978-9F74-BC9E5EA7B17A");

    /// <summary>
    /// The four role id keys follow the same split into screening, follow-up 1, follow-up 2 and
    /// telemedicine as the FactoryDefaultTrackingRole fields near the end of the class.
    /// </summary>
    public static readonly string ConfigurationSettingPathTrackRoleIdScreening = "PathTrackRoleIdScreening";
    public static readonly string ConfigurationSettingPathTrackRoleIdFollowUp1 = "PathTrackRoleIdFollowUp1";
    public static readonly string ConfigurationSettingPathTrackRoleIdFollowUp2 = "PathTrackRoleIdFollowUp2";
    public static readonly string ConfigurationSettingPathTrackRoleIdTelemedicine = "PathTrackRoleIdTelemedicine";

    public static readonly string ConfigurationSettingDataConfirmationSystemConfiguration = "DataConfirmationSystemConfiguration";
    public static readonly string ConfigurationSettingPatientDemographicsUiLayoutConfiguration = "PatientDemographicsUiLayoutConfiguration";
    /// <summary>
    /// The stored key deliberately keeps the "ConfigurationSetting" prefix inside the value.
    /// Renaming it would orphan settings that are already saved.
    /// </summary>
    public static readonly string ConfigurationSettingPatientListUiLayoutConfiguration = "ConfigurationSettingPatientListUiLayoutConfiguration";
    public static readonly string ConfigurationSettingMessageHubUiLayoutConfiguration = "ConfigurationSettingMessageHubUiLayoutConfiguration";
    public static readonly string ConfigurationSettingAuditTrailUiLayoutConfiguration = "ConfigurationSettingAuditTrailUiLayoutConfiguration";
    /// <summary>
    /// These two keys lack the ConfigurationSetting prefix in both member name and value. The
    /// stored key is exactly the member name.
    /// </summary>
    public static readonly string DataExchangeFavoriteSystemConfiguration = "DataExchangeFavoriteSystemConfiguration";
    public static readonly string MessagingNotificationSystemConfiguration = "MessagingNotificationSystemConfiguration";

    /// <summary>
    /// These properties return string literals. Literals are interned, so each read yields the same
    /// string instance, and == on strings compares contents in any case.
    /// </summary>
    public static string MiraApplicationName => "Mira";
    public static string MiraPrintTrayApplicationName => "Mira Print Tray";
    
    /// <summary>
    /// The leading dot is included, so this value can be appended straight to a base file name.
    /// </summary>
    public static string PathSupportFileSuffix => ".PathLogFile";
    /// <summary>
    /// The value is the same text as the member name. Renaming the member with a refactoring tool
    /// leaves the stored text unchanged unless the literal is edited too.
    /// </summary>
    public static string CriticalErrorMessage => "CriticalErrorMessage";
    /// <summary>
    /// This is a wildcard pattern for file searches, not a literal file name.
    /// </summary>
    public static string PathTrackArchiveFilePattern => "*.PTA";

    public static string DatabaseDeploymentScript => "DatabaseDeployScript";
    public static string ConnectionStringNameForUnitTests => "UnitTests";
    public static string DatabaseDeploymentParameterSeedData => "SeedData";
    /// <summary>
    /// The seed-data parameter is passed as the string "1", so a comparison against it has to be a
    /// string comparison.
    /// </summary>
    public static string DatabaseDeploymentParameterValueSeedDataYes => "1";

    /// <summary>
    /// These are feature names matched as plain strings, including the dots.
    /// </summary>
    public static string PathTrackFeatureEchoScreen2 => "DataExchange.Audble.EchoScreen2";
    /// <summary>
    /// Matching with == is ordinal and case-sensitive. The Algo3i feature name ends in a lowercase
    /// i although its member is named Algo3I, so text built as "Algo3I" will not match.
    /// </summary>
    public static string PathTrackFeatureEchoScreen3 => "DataExchange.Audble.EchoScreen3";
    public static string PathTrackFeatureAlgo3I => "DataExchange.Audble.Algo3i";
    public static string PathTrackFeatureAlgo5 => "DataExchange.Audble.Algo5";

    /// <summary>
    /// Two member names differ from their keys: ReportLogoStorageType is stored as
    /// "ReportLogoType", and ReportLogoImage as "ReportPicture".
    /// </summary>
    public static readonly string ConfigurationSettingReportMangementPaperFormat = "ReportPaperFormat";
    public static readonly string ConfigurationSettingReportMangementReportOutputType = "ReportOutputType";
    public static readonly string ConfigurationSettingReportMangementReportLogoStorageType = "ReportLogoType";
    public static readonly string ConfigurationSettingReportMangementReportLogoImage = "ReportPicture";

    // OBJECT SPECIFIC CONSTANTS

    // Site types
    public static readonly Guid SiteTypeHospital = new Guid("3587CB0A-4A0A-4189-BE23-1CCF785664D5");
    /// <summary>
    /// The three site type ids are distinct. A site's stored type matches at most one of Hospital,
    /// FollowUp and TrackingCenter.
    /// </summary>
    public static readonly Guid SiteTypeFollowUp = new Guid("B565D391-C155-4BB8-B754-9629F8008755");
    public static readonly Guid SiteTypeTrackingCenter = new Guid("BB88144F-CD6E-4C8B-8756-634E753C5872");

    // Site Selection
    public static readonly Guid SiteSelectionAllRegions = new Guid("3EAC93E6-1BB5-40E1-BDC8-EB85877B3323");

    // Location types
    public static readonly Guid LocationTypeDefaultInpatient = new Guid("25dfab68-aa4a-4913-a48b-22c480e94ff7");
    /// <summary>
    /// These lowercase literals give the same Guids as their uppercase spelling would. The three
    /// default location types are matched by value.
    /// </summary>
    public static readonly Guid LocationTypeDefaultOutPatient = new Guid("09cdc2ea-8238-4d4f-a31c-24a29d110d9b");
    public static readonly Guid LocationTypeDefaultHomeVisit = new Guid("0d6c6da9-3f72-4854-9175-bb0a8c80d63e");

    // Test types
    public static readonly Guid TestAbrScreeningWithoutDetails = new Guid("57B39060-9FA4-4E90-BE4A-A0B8C8EAC5B6");
    /// <summary>
    /// The WithoutDetails ids come in two sets of three, one for screening and one for follow-up.
    /// Each set covers ABR, DPOAE and TEOAE, and each id has its own literal.
    /// </summary>
    public static readonly Guid TestDpoaeScreeningWithoutDetails = new Guid("4927A368-A5BB-4BE6-A567-978BD9D29D2C");
    public static readonly Guid TestTeoaeScreeningWithoutDetails = new Guid("A63BA8E6-E218-436F-BECE-0AE4B491E09E");
    public static readonly Guid TestAbrScreeningFollowUpWithoutDetails = new Guid("926CFF31-D4B2-4094-A849-CB9E81F2B8C5");
    public static readonly Guid TestDpoaeScreeningFollowUpWithoutDetails = new Guid("27A40D61-F4E7-459C-8BCB-F2047032F357");
    public static readonly Guid TestTeoaeScreeningFollowUpWithoutDetails = new Guid("E3F8F3D2-96D7-4222-A69D-43A791BCDADD");
    /// <summary>
    /// Each test type here is a separate literal. Two fields naming the same measurement kind, such
    /// as TestAccuScreen2Abr and TestAccuScreenAbrScreening, are therefore different ids and never
    /// equal each other.
    /// </summary>
    public static readonly Guid TestAccuScreen2Teoae = new Guid("0542122A-B609-4ABF-9FA2-3ACF5354A6D2");
    public static readonly Guid TestAccuScreen2Dpoae = new Guid("7F3CDF77-95A5-4E59-BA6E-35E4EC50FDF3");
    public static readonly Guid TestAccuScreen2Abr = new Guid("E736B7AE-798E-4CA6-9F1E-F321F68DBEA7");
    public static readonly Guid TestAccuScreenTeoaeScreening = new Guid("12631FA2-9A33-4723-B768-D0FE5502B8CE");
    public static readonly Guid TestAccuScreenDpoaeScreening = new Guid("44DC6D54-7FC4-4cd4-B109-9A61F9712013");
    public static readonly Guid TestAccuScreenAbrScreening = new Guid("FA103F74-D1E2-4a38-AC09-7E585B2AC71E");
    public static readonly Guid TestAlgo3iAbrScreening = new Guid("C6AB1B8B-FA09-4540-A0A4-0D7F6F4694F0");
    public static readonly Guid TestAlgoAbrScreening = new Guid("7F924091-4060-4084-A69F-B23116F806CC");
    /// <summary>
    /// TestAudbleAlgo3IAbr and TestAudbleAlgo5Abr cover ABR only. The EchoScreen2 and EchoScreen3
    /// fields that follow each cover ABR, DPOAE and TEOAE.
    /// </summary>
    public static readonly Guid TestAudbleAlgo3IAbr = new Guid("2591929A-60AF-49F5-8F7A-8969C030E040");
    public static readonly Guid TestAudbleAlgo5Abr = new Guid("4C90F6B3-9173-4843-A8B0-94F39A5AC594");
    public static readonly Guid TestAudbleEchoScreen2Abr = new Guid("2A77D25A-347F-4C7E-AA44-51E82D0818C9");
    public static readonly Guid TestAudbleEchoScreen2Dpoae = new Guid("A28B1523-D2CB-4FCD-8433-06C4AB9ECA25");
    public static readonly Guid TestAudbleEchoScreen2Teoae = new Guid("6D3D0C72-B6F3-44B7-AB58-3FA76A57E482");
    public static readonly Guid TestAudbleEchoScreen3Abr = new Guid("2D6E451D-1901-496D-9C38-6ED4C2D222C0");
    public static readonly Guid TestAudbleEchoScreen3Dpoae = new Guid("ACC6F106-CFBA-42AE-A523-E96F3E4A8F2B");
    public static readonly Guid TestAudbleEchoScreen3Teoae = new Guid("D273D436-0E29-43F7-AB39-25F3BA03D39E");
    /// <summary>
    /// TestAbrQuick and TestComponentAbrQuick are different Guids. One names a test type and the
    /// other a component, so passing one where the other is expected matches nothing.
    /// </summary>
    public static readonly Guid TestAbrQuick = new Guid("9CE846EB-E840-4DA2-BDF6-D9DE27F2F7E1");
    public static readonly Guid TestTeoaeQuick = new Guid("A1E2F984-9D30-4662-8C2E-A7B40D53FBE8");
    public static readonly Guid TestTeoaeDiagnostic = new Guid("7097933E-3090-4BA1-884F-1A04BE754714");
    public static readonly Guid TestDpoaeDiagnostic = new Guid("95281E3D-B9B6-4589-A00D-271DBD772998");
    public static readonly Guid TestDpoaeThreshold = new Guid("94A608A1-5F87-4363-A363-A9888B514B2F");
    public static readonly Guid TestMagicAudio = new Guid("FADE41EA-03B8-4594-B945-372DF8247A34");
    public static readonly Guid TestMagicScreen = new Guid("EEF6FB4A-D46D-43D5-851C-6C716182E20C");
    public static readonly Guid TestMatch = new Guid("C8169B0B-3985-41D4-ACC1-46028C646106");
    public static readonly Guid TestMaus = new Guid("AF77F5FF-B50B-480B-B25D-51B08D7228F0");
    public static readonly Guid TestSun = new Guid("3DDB8E11-133E-46B5-8181-8C04A6C326EA");
    public static readonly Guid TestPta = new Guid("27089A0E-365A-4A20-80AC-BD77E1BE16AA");
    public static readonly Guid TestUst = new Guid("5AB66202-E877-4540-8822-218355E10B97");
    public static readonly Guid TestAssr = new Guid("D0E4069E-31D2-41B6-91C5-57B14C324F3C");
    public static readonly Guid TestAssrQuick = new Guid("6D4B916F-520F-43DE-B475-8640D45CC5C9");
    public static readonly Guid TestTymp = new Guid("050AD4AD-8A6F-4682-9DFC-C81F00B9D6F1");
    public static readonly Guid TestReflex = new Guid("8B39614F-20D5-49A0-963F-45CB98264075");
    public static readonly Guid TestEtf = new Guid("F856599E-D509-4C3C-A909-36C49B8A3969");
    public static readonly Guid TestMire = new Guid("1A1E9BE2-8ED3-4A6F-9F78-A6EFBEE25B71");
    public static readonly Guid TestBasd = new Guid("B23F5783-1D6F-4055-A2BD-470C99489992");
    
    /// <summary>
    /// Entity type ids tag records by kind. Each is its own literal, so no declaration order
    /// applies in this block.
    /// </summary>
    public static Guid EntityTypeAbrQuickJewettMarker  = new Guid("AFA4E05D-EC98-4CCA-B677-535FC2B40DB1");
    public static Guid EntityTypeAbrPreset = new Guid("5AA33768-3E43-4F44-910D-6EC3083D64F6");
    public static Guid EntityTypeDpoaePreset = new Guid("908F1E27-FFE4-4324-865E-B99609A23588");
    public static Guid EntityTypePredefinedComment = new Guid("94F21D63-F98D-48CD-A879-3B5DD64C3BAA");
    public static Guid EntityTypePredefinedCommentAssocation = new Guid("9861945B-5B18-478A-8D8C-BD319548A780");
    public static Guid EntityTypeFreeTextComment = new Guid("DB0AB3A4-402A-4BB8-830E-28D0AAA2FBD1");
    public static Guid EntityTypePatientRiskIndicatorAssociation = new Guid("380A9F1E-66EF-4982-A4C3-2CDAD863E0DD");
    public static Guid EntityTypePatient = new Guid("E15CDB2C-412D-4C06-B187-79E58B2D8D33");
    public static Guid EntityTypeEntityChange = new Guid("F14CA740-78A5-47F7-900C-391DA47E0C0B");
    public static Guid EntityTypeFacility = new Guid("84553C42-C359-4D76-A849-CCE3D2A4B833");
    public static Guid EntityTypeLocation = new Guid("1772944E-172E-4CED-B914-071E5ABFEA66");
    public static Guid EntityTypeAudiologyTestInformation = new Guid("452808A4-63F5-4998-ABD9-B1155691B0D6");

    // Risk Factors
    public static readonly Guid RiskFactorFamilyHistoryHearingLoss = new Guid("e466b627-6dea-4dd1-a4b8-999e4b6f662a");
    /// <summary>
    /// Risk factor literals mix lowercase and uppercase hex. Guid parsing ignores case, so equality
    /// is unaffected by how each one is written.
    /// </summary>
    public static readonly Guid RiskFactorLowBirthWeight = new Guid("35366ab0-c3a9-4075-82dd-bab53c59922e");
    public static readonly Guid RiskFactorCulturePositivePostnatalInfectionsAssociatedWithSensorineuralHearingLoss = new Guid("baf1285e-e872-44e6-a0c1-ed5bb32a19d7");
    public static readonly Guid RiskFactorOtotoxicMedication = new Guid("78a61bcd-c80e-4024-afa3-5f4aa3301b76");
    public static readonly Guid RiskFactorHyperbilirubinemia = new Guid("3509789c-cd6b-4e4d-8282-6e3693b58ddb");
    public static readonly Guid RiskFactorInUteroInfections = new Guid("318a84f4-8b2a-49ba-b33b-b7fcd4a63ddd");
    public static readonly Guid RiskFactorCraniofacialAnomalies = new Guid("e605f75a-a776-4440-901c-d88a843dc1e5");
    public static readonly Guid RiskFactorMechanicalVentilation = new Guid("7eb6344b-7f43-440d-87ee-e748d8af9442");
    public static readonly Guid RiskFactorAbnormalApgarScores = new Guid("d7484077-ae63-47f5-a45f-685640bc76fc");
    public static readonly Guid RiskFactorNicu = new Guid("525594AC-5BA3-4225-8FF3-7320788DA0D2");
    public static readonly Guid RiskFactorCaregiverConcern = new Guid("f2a643f9-c93a-4521-a506-fdf5b4b89c00");
    public static readonly Guid RiskFactorHeadTrauma = new Guid("5308060d-5857-436c-bb0c-a456fbb52172");
    public static readonly Guid RiskFactorEffusion = new Guid("7D3ED424-C20B-4121-ACAD-E886AC74F680");
    public static readonly Guid RiskFactorSyndromesAssociatedWithHearingLoss = new Guid("bf00fbed-7d7d-48db-8d8b-20c843fef22e");
    public static readonly Guid RiskFactorEcmo = new Guid("5cb1deb5-1490-45b7-920d-0197327b13d0");
    public static readonly Guid RiskFactorPhysicalFindings = new Guid("FDF7C281-A4EC-4bd6-928A-4098BAA9650D");
    /// <summary>
    /// RiskFactorNeonatalIntensiveCare has a different value from RiskFactorNicu above. Code that
    /// checks one of them does not see a patient tagged with the other.
    /// </summary>
    public static readonly Guid RiskFactorNeonatalIntensiveCare = new Guid("aaae0360-02ff-4a6f-853d-5422ab5805ee");
    public static readonly Guid RiskFactorNeurodegenerativeDisorders = new Guid("0A588A2D-575A-4cba-ABD4-6CF0A0BA4F63");
    public static readonly Guid RiskFactorChemotherapy = new Guid("C1B4886F-47C9-49b2-A4CE-98C1E6A14D02");
    public static readonly Guid RiskFactorSevereAsphyxiaAtBirth = new Guid("2CE17D36-4E13-4db4-B757-6C4F6F80B1C5");
    public static readonly Guid RiskFactorRecurrentOtitisMediaWithEffusionOme = new Guid("2e10f621-fd7f-40bb-8daa-8dd263131335");
    public static readonly Guid RiskFactorStigmataSyndromeAssociatedWithLoss = new Guid("48d6f2f8-e668-4496-a073-c2e065b8e1f3");
    public static readonly Guid RiskFactorPerinatalInfection = new Guid("db00dc7a-32bb-4157-aaba-a224d152aa8a");
    public static readonly Guid RiskFactorDefaultOrUndefined = new Guid("71259D59-BF8B-494A-9B84-DF095E91D4AC");
    public static readonly Guid RiskFactorIllOrDisabled = new Guid("6F86ACA5-588F-46E0-809B-3A77C27CFD5F");
    public static readonly Guid RiskFactorAnomalies = new Guid("81BAA9C2-E9AB-4DBA-A797-CBA4F506AEA6");
    public static readonly Guid RiskFactorHearingDefect = new Guid("5DF44E61-C3B6-40E8-B807-0B7AD2E8FF96");
    public static readonly Guid RiskFactorHighRiskPregnancy = new Guid("33AF44BA-9C68-446C-A60F-84F9542407FC");

    /// <summary>
    /// These ids select which report layout is used.
    /// </summary>
    public static readonly Guid SingleTestDetailReportSelector = new Guid("1023BCBC-B152-4371-8ABD-41CADD97651F");
    public static readonly Guid TestOverviewBasicReportSelector = new Guid("62D5D5E1-1FB1-43AA-A75E-A1812A0D1E64");
    public static readonly Guid SideBySideDetailReportSelector = new Guid("223CF259-C649-4884-BC48-A457A6579D0E");
    public static readonly Guid ImmittanceReportSelector = new Guid("18742315-2EE5-4957-B664-8C41A09159EC");
    
    public static readonly Guid PatientFollowUpReportSelector = new Guid("90A3E2B7-E1BD-4D5F-A1D3-E922A725A730");
    
    /// <summary>
    /// These report ids differ from the selector ids above even where the names correspond. For
    /// example, PatientHearingScreeningResultSideBySideReport does not equal
    /// SideBySideDetailReportSelector.
    /// </summary>
    public static readonly Guid PassHearingScreeningReport = new Guid("272B3296-1586-4387-A0F2-5DA64198E6E2");
    public static readonly Guid PatientHearingScreeningResultBasicReport = new Guid("B080A294-290A-4A35-9581-89DFFAD93A64");
    public static readonly Guid PatientHearingScreeningResultDetailReport = new Guid("BA664DAB-6C44-4B2B-BD36-9042C61D52EC");
    public static readonly Guid PatientHearingScreeningResultSideBySideReport = new Guid("E1178FDF-AC7D-4C23-968A-20C0FFC2983A");

    /// <summary>
    /// Names that report parameters are passed under. The producer and the report must use the same
    /// string.
    /// </summary>
    public static readonly string ReportParameterOutputFormat = "OutputFormat";
    /// <summary>
    /// Most parameter names equal the member name without the ReportParameter prefix;
    /// ReportParameterFileName, for instance, is passed as "FileName". The exceptions are noted
    /// where they occur below.
    /// </summary>
    public static readonly string ReportParameterReportFormat = "ReportFormat";
    public static readonly string ReportParameterReportInformation = "ReportInformation";
    public static readonly string ReportParameterFileName = "FileName";
    public static readonly string ReportParameterPatientStatusInformation = "PatientStatusInformation";
    public static readonly string ReportParameterPatientFullName = "PatientFullName";
    public static readonly string ReportParameterPatients = "Patients";
    public static readonly string ReportParameterPatient = "Patient";
    public static readonly string ReportParameterAudiologyTestInformation = "AudiologyTestInformation";
    public static readonly string ReportParameterAudiologyTestInformationList = "AudiologyTestInformationList";
    public static readonly string ReportParameterSelectedAudiologyTestDictionary = "SelectedAudiologyTestDictionary";
    public static readonly string ReportParameterTestDetailId = "TestDetailId";
    public static readonly string ReportParameterTestDetailInformation = "TestDetailInformation";
    public static readonly string ReportParameterAbrJewettMarker = "AbrJewettMarker";
    /// <summary>
    /// ReportParameterTestDetails is passed as "DetailTests", with the two words swapped. Producer
    /// and report should both use this member rather than text retyped from its name.
    /// </summary>
    public static readonly string ReportParameterTestDetails = "DetailTests";
    /// <summary>
    /// The free-text and predefined comment names insert "Detail" ("TestDetailFreeTextComments").
    /// ReportParameterTestDetailComments further down is "TestDetailComments". These are three
    /// different parameters.
    /// </summary>
    public static readonly string ReportParameterTestFreeTextComments = "TestDetailFreeTextComments";
    public static readonly string ReportParameterTestPredefinedComments = "TestDetailPredefinedComments";
    public static readonly string ReportParameterTestType = "TestType";
    /// <summary>
    /// This name, like ReportParameterHidePatientDemographics and ReportParameterIsPrinting below,
    /// stores its full member name as the value, prefix included.
    /// </summary>
    public static readonly string SideBySideReportParameterFlag = "SideBySideReportParameterFlag";
    public static readonly string ReportParameterAbrStimulusLevels = "AbrStimulusLevels";
    public static readonly string ReportParameterAbrNanoVoltScale = "AbrNanoVoltScale";    
    public static readonly string ReportParameterPrintPreviewComment = "PrintPreviewComment";
    public static readonly string ReportParameterPrintLegend = "PrintLegend";
    public static readonly string ReportParameterHidePatientDemographics = "ReportParameterHidePatientDemographics";
    public static readonly string ReportParameterIsPrinting = "ReportParameterIsPrinting";
    public static readonly string ReportParameterTestDetailComments = "TestDetailComments";

    /// <summary>
    /// Norm areas are picked by id, one per age group.
    /// </summary>
    public static readonly Guid AbrQuickNormAreaNewBorn = new Guid("9E4C87C5-5369-4856-9309-FB895AE55D4F");
    /// <summary>
    /// Child1 to Child3 leave out the word "Area" that the newborn entry has. All five norm ids are
    /// still distinct literals and are matched by value.
    /// </summary>
    public static readonly Guid AbrQuickNormChild1 = new Guid("04D00072-E88E-43A5-8626-00B1B4A52226");
    public static readonly Guid AbrQuickNormChild2 = new Guid("FADB637D-B835-4367-B1BF-250380826422");
    public static readonly Guid AbrQuickNormChild3 = new Guid("0602D736-0946-480E-AE2E-DD1082052863");
    public static readonly Guid AbrQuickNormAdult = new Guid("C9A69E71-516D-4A51-96C3-3562666E78C7");

    public static readonly Guid RecordPatientStatusInformation = new Guid("E1A77178-0E2D-4821-AA0F-8DBFD94FCDD4");
    /// <summary>
    /// A fixed patient id used for anonymous records.
    /// </summary>
    public static readonly Guid PatientAnonymous = new Guid("25A7D1E1-FC81-44DB-BAA3-EB70E0E82C50");
    
    public static readonly Guid PrintPatientReportCommandSignature = new Guid("7F2EB8B3-F15A-4EE6-80D1-A12E3C9426FF");

    /// <summary>
    /// Literal text used as a patient name value.
    /// </summary>
    public static readonly string SessionPatientNameValue = "session";

    // Database Version
    public static readonly Guid DatabaseVersion = new Guid("69ECEB09-7B87-4749-9AA8-6E047A278AFD");
    /// <summary>
    /// DeveloperDatabaseVersion and DatabaseVersion hold different Guids, so an id compared against
    /// one never matches the other.
    /// </summary>
    public static readonly Guid DeveloperDatabaseVersion = new Guid("536EA70C-9EAB-46A1-922C-25ACBF2E2292");

    // DataStore connection storages
    public static readonly Guid DataStoreConnectionInformationStorageTypeConfigurationFile = new Guid("0BBD7EB1-9A7A-42AD-BF33-DC5E525D09B7");
    /// <summary>
    /// There is one id for each place connection information can be kept: a configuration file, the
    /// Windows registry, or internal storage.
    /// </summary>
    public static readonly Guid DataStoreConnectionInformationStorageTypeWindowsRegistry = new Guid("9E48E7BB-D6AD-4930-B1A7-6E9D294081DB");
    public static readonly Guid DataStoreConnectionInformationStorageTypeInternalStorage = new Guid("94AD9924-8932-4CA0-A2FD-6A3BBDDF2847");

    // DataStore Types
    public static readonly Guid MicrosoftSqlServer = new Guid("1E5EF4E9-92DF-4AA9-BEFC-B32B0B95FB25");
    public static readonly Guid MicrosoftSqlCe35 = new Guid("186636D2-9291-49ED-8002-1CD29477D34C");
    public static readonly Guid VistaDb = new Guid("0FA0583E-1F43-425E-8B2C-7B7412DA5966");
    
    /// <summary>
    /// The logical data stores. Each can be mapped to one of the store types above.
    /// </summary>
    public static readonly Guid DataStorePatientAndTests = new Guid("B5733A6F-3281-44E1-9FAF-4274C975385D");
    public static readonly Guid DataStoreConfigurations = new Guid("A167953C-5EB4-497D-9C8F-B55F2656482A");
    public static readonly Guid DataStoreAuditTrail = new Guid("EBED9F87-179E-4571-8E2B-54BD8857C06C");
    public static readonly Guid DataStoreLogging = new Guid("E9721EE8-42A0-49D1-8536-E3DC84FBE06D");

    //Registry Values    
    public static readonly string MiraRegistryPath = @"SOFTWARE\QuareVel GmbH\Mira";
    /// <summary>
    /// The @ prefix keeps each backslash literal, so the text is a subkey path. It includes no
    /// hive, so the caller decides which root key to open it under.
    /// </summary>
    public static readonly string NoRaRegistryPath = @"SOFTWARE\QuareVel GmbH\NoRa";
    public static readonly string PathTrackRegistryPath = @"SOFTWARE\QuareVel GmbH\pathTrack";
    
    /// <summary>
    /// These are value names read under one of the registry paths above.
    /// </summary>
    public static readonly string RegistryKeyExportFolder = "ExportFolder";
    /// <summary>
    /// Windows compares registry value names without regard to case, so the casing of these strings
    /// does not affect lookups.
    /// </summary>
    public static readonly string RegistryKeySpoolFolder = "SpoolFolder";
    public static readonly string RegistryKeyTrackingSystem = "TrackingSystem";
    
    /// <summary>
    /// The rolling file appender has three value names of its own: append mode, number of
    /// size-based backups, and maximum file size. Each value name is prefixed with the appender's
    /// name.
    /// </summary>
    public static readonly string RegistryKeyLoggingAppenders = "LoggingAppenders";
    public static readonly string RegistryKeyConsoleLoggingAppender = "ConsoleLoggingAppender";
    public static readonly string RegistryKeyRollingFileLoggingAppender = "RollingFileLoggingAppender";
    public static readonly string RegistryKeyRollingFileLoggingAppenderAppendToFile = "RollingFileLoggingAppenderAppendToFile";
    public static readonly string RegistryKeyRollingFileLoggingAppenderMaxSizeRollBackups = "RollingFileLoggingAppenderMaxSizeRollBackups";
    public static readonly string RegistryKeyRollingFileLoggingAppenderMaximumFileSize = "RollingFileLoggingAppenderMaximumFileSize";

    //Application Settings
    //Multi Language Support
    public static readonly string ApplicationSettingMultiLanguageBaseKey = "MultiLanguageBase";
    public static readonly string ApplicationSettingMultiLanguageSupportKey = "MultiLanguageSupport";
    
    //Remote Instruments
    public static readonly string ApplicationSettingRemoteInstrumentsKey = "RemoteSessionHost";

    // User Profiles
    public static readonly Guid AdministratorUserId = new Guid("5CEA63CB-F36F-4325-BC39-FC96B3FBC38B");
    /// <summary>
    /// There are two fixed user ids. They differ from the profile ids below, so passing a user id
    /// where a profile id is wanted matches nothing.
    /// </summary>
    public static readonly Guid StandardUserId = new Guid("24E0BF29-6DDF-49fa-B8D0-F222A280A947");

    /// <summary>
    /// The three profile ids are independent literals, and none is a copy of another.
    /// </summary>
    public static readonly Guid AdministrativeProfileId = new Guid("29FEC285-F8BD-4eae-937A-888B8B8DC92B");
    public static readonly Guid StandardUserProfileId = new Guid("D9E01228-B83D-477d-BF7C-7006982DA8E4");
    public static readonly Guid StandardLocalAdminProfileId = new Guid("B811EB83-F226-4E21-B54C-78A365145613");

    // User Profile - HierarchyLevels
    public static readonly Guid AdminUserProfileHierarchyLevelId = new Guid("0A88CADE-DF61-4787-80F7-556CE6CCDE7C");
    /// <summary>
    /// There are four hierarchy level ids. Unlike the int role codes near the end, these are Guids
    /// with no numeric order, so ranking levels cannot come from their values.
    /// </summary>
    public static readonly Guid ScreenerUserProfileHierarchyLevelId = new Guid("357B48D0-8BE7-416A-9AFB-023F18EA6E2F");
    public static readonly Guid LocalAdminUserProfileHierarchyLevelId = new Guid("2F273890-CEC3-4364-8375-70D07008BE63");
    public static readonly Guid SeniorScreenerUserProfileHierarchyLevelId = new Guid("64CBB927-27DA-408D-A161-4E9F68E78976");

    // Configurations
    public static readonly Guid PatientFieldConfigBlockId = new Guid("F1E4DC0A-0714-4D57-A439-6BD6F6BECF78");
    public static readonly Guid InstrumentConfigBlockId = new Guid("1A57604E-F970-423C-969D-6AB32ABD528E");

    // User Permission Access
    public static readonly Guid InstrumentPermissionEditPatient = new Guid("b096ce4b-f0ef-425d-bfd8-2d3dd28e7881");
    /// <summary>
    /// Permission ids are matched by value, and lowercase literals parse the same as uppercase
    /// ones.
    /// </summary>
    public static readonly Guid InstrumentPermissionDeletePatient = new Guid("70408fad-0a8f-4373-a66d-be4c16e2ccaa");
    public static readonly Guid InstrumentPermissionExecuteQuickTests = new Guid("f19e159c-a77c-4d8b-805b-f8a8089ff5d4");
    public static readonly Guid InstrumentPermissionExecuteAllTestPresets = new Guid("b3ee7aad-5707-4645-a55f-ef16ce28dec1");
    /// <summary>
    /// These ids carry a different version digit from the ones above. Guid treats them as ordinary
    /// 128-bit values, so lookups are unaffected.
    /// </summary>
    public static readonly Guid InstrumentPermissionConfigureTestPresets = new Guid("9d504a7f-0fa9-388d-a53f-cbad0b60fe9c");
    public static readonly Guid InstrumentPermissionConfigureInstrument = new Guid("bfff8699-aa19-39bf-a365-8a968f6f3df1");
    public static readonly Guid InstrumentPermissionExecuteModemTransfer = new Guid("6c18eb6f-a11a-3e83-8e47-4a20ad635112");
    public static readonly Guid InstrumentPermissionEditPatientStatus = new Guid("69951040-c97f-35f4-b1ec-251f27149227");
    public static readonly Guid InstrumentPermissionDiagnosePatient = new Guid("e9c4aab2-e7d5-3079-7eaa-ad16d26fe406");

    //TrackingRoles    
    public static Guid FactoryDefaultTrackingRoleIdLevel1Test = new Guid("E16A69E7-DACD-4CF6-8EB7-7B54591F8D00");
    public static Guid FactoryDefaultTrackingRoleIdFollowUp1 = new Guid("9CF653CA-BE30-4F0C-B2B6-BFB8B529C270");
    public static Guid FactoryDefaultTrackingRoleIdFollowUp2 = new Guid("31ADC044-58E8-473A-84E2-86E21B7AC6B3");
    public static Guid FactoryDefaultTrackingRoleIdTelemedicine = new Guid("408C7F0E-E457-4CE2-9836-7BFC126B4EB9");
    
    /// <summary>
    /// The role codes step by 100, in order: screening, then follow-up 1, then follow-up 2, then
    /// telemedicine. Code that sorts by these numbers gets that sequence.
    /// </summary>
    public static int FactoryDefaultTrackingRoleScreening = 100;
    public static int FactoryDefaultTrackingRoleFollowUp1 = 200;
    public static int FactoryDefaultTrackingRoleFollowUp2 = 300;
    /// <summary>
    /// These plain int fields are not constants, so they cannot be switch case labels. Branching on
    /// them needs if/else.
    /// </summary>
    public static int FactoryDefaultTrackingRoleTelemedicine = 400;

    
    //PathLanguagePacks
    public static readonly string[] PathLanguagePackAllReplacements = new string[] { "EU1", "EU2", "L01", "L02", "L03", "L04", "L05", "L06", "LUS" };
    /// <summary>
    /// Built when the type is first used, from fields declared above it. A repeated key would make
    /// Add throw, and the type would then fail to initialise with a TypeInitializationException.
    /// Every entry points at the same array instance.
    /// </summary>
    public static Dictionary<Guid, string[]> InstrumentLanguagePackReplacements = new Dictionary<Guid, string[]>
    {
        { QuareVelSentieroGeneration1, PathLanguagePackAllReplacements },
        { QuareVelSentieroGeneration2, PathLanguagePackAllReplacements },
        { QuareVelVeroGeneration1, PathLanguagePackAllReplacements },
        { QuareVelSentieroTympGeneration1, PathLanguagePackAllReplacements },
        { QuareVelCaliPro, PathLanguagePackAllReplacements },
        { QuareVelCaliProT, PathLanguagePackAllReplacements }
    };

    //Data Serializer
    public static readonly Guid SerializerBson = new Guid("F2539778-F8BD-4165-BF2B-D31779337A87");
    /// <summary>
    /// There are ten serializer ids, each its own literal. None copies another, so their order does
    /// not matter.
    /// </summary>
    public static readonly Guid SerializerJsonCompressed = new Guid("41E02E54-ECDD-4DB9-B701-FA824228F977");
    public static readonly Guid SerializerJson = new Guid("C181DAB0-610C-411B-983E-B674E2623D57");
    public static readonly Guid SerializerPathFlashDataWithAudiologyTests = new Guid("C72FCD2E-628C-43E3-B19A-21DEC380755B");
    public static readonly Guid SerializerPathFlashDataWithTestDetails = new Guid("57C6D0AF-16B4-4701-8973-1D466D835D21");
    public static readonly Guid SerializerPathFlashDataWithRaw = new Guid("6974800D-90C0-4CEA-8A92-E4F5275525F9");
    public static readonly Guid SerializerAlgo3iDataWithAudiologyTests = new Guid("78FBFACD-7EAC-48E6-A5BE-B1D2E98A3E1A");
    public static readonly Guid SerializerAlgo3iDataWithTestDetails = new Guid("9B794D6C-5CD1-4C65-A048-EF018E5167F0");
    public static readonly Guid SerializerJsonDataExchangeAttributeConfigurationService = new Guid("EE750D2D-C825-4F9C-BDEB-2A660C909B24");
    public static readonly Guid SerializerJsonFullPublicPropertyConfigurationService = new Guid("C283AD8D-078D-4FF7-8C14-49EB19D10ABD");
    
    /// <summary>
    /// Tags the kind of payload content.
    /// </summary>
    public static readonly Guid DataContentZipArchive = new Guid("5B9D800D-9672-4842-BEAA-5AA7D4E823CA");
    /// <summary>
    /// There are two content tags, one for zip archives and one for strings. They are distinct, so
    /// a payload's tag matches at most one of them.
    /// </summary>
    public static readonly Guid DataContentString = new Guid("577DC5A8-99CC-4FE1-9566-D9B2331CDE45");
    
    
    /// <summary>
    /// Key names for per-operation audit values.
    /// </summary>
    public static readonly string AuditTrailGlobalInformationUserId = "AuditTrailGlobalInformationUserId";
    /// <summary>
    /// Both audit key names are the same text as their member names.
    /// </summary>
    public static readonly string AuditTrailGlobalInformationUserLoginName = "AuditTrailGlobalInformationUserLoginName";

    /// <summary>
    /// Maintenance job ids. A job's id is what marks it as run, so reusing an id would make a new
    /// job look as if it had already run.
    /// </summary>
    public static readonly Guid DataStoreMaintenanceJob = new Guid("1AEB2E73-7026-4628-A93C-CBDC2F33D322");
    /// <summary>
    /// The converse also holds: changing an existing job's id makes that job look as if it had
    /// never run, so it would run again.
    /// </summary>
    public static readonly Guid DataStoreVerificationJob = new Guid("59C673EB-1C6F-4B5D-A1E1-6CFBA494D8F0");
    public static readonly Guid FixDefaultEnhancedScreeningPresetsJob = new Guid("09D3E591-905A-4D1F-85DD-502F682874F7");
    public static readonly Guid FixIssue26563Job = new Guid("F4C6A0C4-CFB3-458F-9759-6FB351AE9B64");
    public static readonly Guid TrackingSystemPreparationJob = new Guid("7198F72A-CC97-4B7F-8FD1-AA93567DD70B");
    
    /// <summary>
    /// Seed jobs are grouped by device family. A job that seeds the same permission for another
    /// family still has its own id, so each is tracked separately.
    /// </summary>
    public static readonly Guid SeedExecuteMaintenanceJobAccessPermissionJob = new Guid("7797EB52-719E-4913-AFBD-C8CFFC50E236");
    public static readonly Guid SeedEditAuditTrailConfigurationAccessPermissionJob = new Guid("636E5A0D-C085-4185-9A01-31AC3C905E1E");
    
    public static readonly Guid ReplacePatientAddAndEditAccessPermissionJob = new Guid("B7136E72-F152-4D15-85FE-8ACD8AA7F0EE");
    
    public static readonly Guid SeedQScreenEditEmptyPatientAccessPermissionJob = new Guid("8305067F-B092-4B31-AEBC-7083DC5CF34B");
    public static readonly Guid SeedQScreenAllowEnhancedScreeningAccessPermissionJob = new Guid("09DE855D-C24C-40AC-8D64-6216425EE746");
    public static readonly Guid SeedQScreenAddPatientAccessPermissionJob = new Guid("878379A1-9592-4EBA-8459-867903566164");
    
    /// <summary>
    /// The Sentiero and Algo seed jobs mirror the QScreen edit-empty-patient and add-patient jobs,
    /// each with a separate id.
    /// </summary>
    public static readonly Guid SeedSentieroEditEmptyPatientAccessPermissionJob = new Guid("C901FE20-7E1E-4E59-9B7B-EFB59A08B983");
    public static readonly Guid SeedSentieroAddPatientAccessPermissionJob = new Guid("DBC50E02-48C6-4860-BC16-685F4DF74CAC");
    
    public static readonly Guid SeedAlgoEditEmptyPatientAccessPermissionJob = new Guid("1F22B38C-9B5A-4233-849E-F83B9C9F6F51");
    public static readonly Guid SeedAlgoAddPatientAccessPermissionJob = new Guid("3C75F70B-E4F5-4572-9371-95B6715AB211");
    
    /// <summary>
    /// The camera and scanner permission jobs are separate entries with distinct ids, so either one
    /// can run without the other.
    /// </summary>
    public static readonly Guid SeedQScreenAllowUsagePhotoCameraAccessPermissionJob = new Guid("D9122F30-C1A6-4893-839F-5A19271C7F9F");
    
    public static readonly Guid SeedQScreenAllowUsageQrAndBarcodeScannerAccessPermissionJob = new Guid("914CAA03-B6B8-448C-B75A-7702CA7EF452");
}
