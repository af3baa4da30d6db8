/*
 * Gives each test type Guid the name a device kernel uses for it by forwarding every property to
 * Signatures, so several names here can resolve to one Guid. Nothing is stored in this class, and
 * each read goes to Signatures again. Two list properties gather the AccuScreen3 and CybeVo
 * groups. The last three properties forward block and entity ids rather than test signatures.
 */
using System;
using System.Collections.Generic;

namespace QuareVel.AudiologyTestManagement.Model;

/// <summary>
/// The test type signatures by the names the device kernels use; each is the signature of the same
/// test in <see cref="Signatures"/>, so tests read from any device reach the same viewers and services.
/// </summary>
public static class TestTypeSignatures
{
    /// <summary>
    /// These forward one-to-one under the Signatures names. TestAlgo3IAbrScreening reads
    /// TestAlgo3iAbrScreening, and the two names differ only in case.
    /// </summary>
    public static Guid TestAbrQuick => Signatures.TestAbrQuick;
    public static Guid TestAccuScreenAbrScreening => Signatures.TestAccuScreenAbrScreening;
    public static Guid TestAccuScreenDpoaeScreening => Signatures.TestAccuScreenDpoaeScreening;
    public static Guid TestAccuScreenTeoaeScreening => Signatures.TestAccuScreenTeoaeScreening;
    public static Guid TestAlgoAbrScreening => Signatures.TestAlgoAbrScreening;
    public static Guid TestAlgo3IAbrScreening => Signatures.TestAlgo3iAbrScreening;
    public static Guid TestBasd => Signatures.TestBasd;
    public static Guid TestDpoaeDiagnostic => Signatures.TestDpoaeDiagnostic;
    public static Guid TestDpoaeThreshold => Signatures.TestDpoaeThreshold;
    public static Guid TestEtf => Signatures.TestEtf;
    public static Guid TestMagicAudio => Signatures.TestMagicAudio;
    public static Guid TestMagicScreen => Signatures.TestMagicScreen;
    public static Guid TestMatch => Signatures.TestMatch;
    public static Guid TestMaus => Signatures.TestMaus;
    public static Guid TestMire => Signatures.TestMire;
    public static Guid TestPta => Signatures.TestPta;
    public static Guid TestReflex => Signatures.TestReflex;
    public static Guid TestSun => Signatures.TestSun;
    public static Guid TestTeoaeDiagnostic => Signatures.TestTeoaeDiagnostic;
    public static Guid TestTeoaeQuick => Signatures.TestTeoaeQuick;
    public static Guid TestTymp => Signatures.TestTymp;
    public static Guid TestUst => Signatures.TestUst;

    /// <summary>
    /// Aliases: Algo3IAabr and Algo7IAabr return the same Guids as TestAlgo3IAbrScreening and
    /// TestAlgoAbrScreening, while Algo3IAudbleAbrScreening points to a separate signature of its
    /// own.
    /// </summary>
    public static Guid Algo3IAabr => Signatures.TestAlgo3iAbrScreening;
    public static Guid Algo3IAudbleAbrScreening => Signatures.TestAudbleAlgo3IAbr;
    public static Guid Algo7IAabr => Signatures.TestAlgoAbrScreening;

    /// <summary>
    /// These return the same Guids as the TestAccuScreen properties above.
    /// </summary>
    public static Guid AccuScreen3AbrScreening => Signatures.TestAccuScreenAbrScreening;
    public static Guid AccuScreen3DpoaeScreening => Signatures.TestAccuScreenDpoaeScreening;
    public static Guid AccuScreen3TeoaeScreening => Signatures.TestAccuScreenTeoaeScreening;

    /// <summary>A quick ASSR record is ASSR screening; <see cref="CybeVoAssr"/> is the full ASSR.</summary>
    public static Guid PathAssrScreening => Signatures.TestAssrQuick;
    /// <summary>
    /// Some CybeVo names differ from their targets: CybeVoAbr is the quick ABR signature and
    /// CybeVoTeoaeScreening is the quick TEOAE one. The rest match the Test properties above.
    /// </summary>
    public static Guid CybeVoAbr => Signatures.TestAbrQuick;
    public static Guid CybeVoAssr => Signatures.TestAssr;
    public static Guid CybeVoBasd => Signatures.TestBasd;
    public static Guid CybeVoDpoae => Signatures.TestDpoaeDiagnostic;
    public static Guid CybeVoDpoaeThreshold => Signatures.TestDpoaeThreshold;
    public static Guid CybeVoEtf => Signatures.TestEtf;
    public static Guid CybeVoMagicAudio => Signatures.TestMagicAudio;
    public static Guid CybeVoMagicScreen => Signatures.TestMagicScreen;
    public static Guid CybeVoMatch => Signatures.TestMatch;
    public static Guid CybeVoMaus => Signatures.TestMaus;
    public static Guid CybeVoMire => Signatures.TestMire;
    public static Guid CybeVoPta => Signatures.TestPta;
    public static Guid CybeVoReflex => Signatures.TestReflex;
    public static Guid CybeVoSun => Signatures.TestSun;
    public static Guid CybeVoTeoaeDiagnostic => Signatures.TestTeoaeDiagnostic;
    public static Guid CybeVoTeoaeScreening => Signatures.TestTeoaeQuick;
    public static Guid CybeVoTymp => Signatures.TestTymp;
    public static Guid CybeVoUst => Signatures.TestUst;

    /// <summary>
    /// Each read builds a new array, so callers get a fresh list and changing one cannot affect
    /// later reads.
    /// </summary>
    public static IReadOnlyList<Guid> AccuScreen3TestTypeSignatures =>
        new[] { AccuScreen3AbrScreening, AccuScreen3DpoaeScreening, AccuScreen3TeoaeScreening };

    /// <summary>
    /// Holds every CybeVo property plus PathAssrScreening, 19 entries in all, again in a new array
    /// on each read.
    /// </summary>
    public static IReadOnlyList<Guid> CybeVoTypeSignatures =>
        new[]
        {
            PathAssrScreening, CybeVoAbr, CybeVoAssr, CybeVoBasd, CybeVoDpoae, CybeVoDpoaeThreshold, CybeVoEtf,
            CybeVoMagicAudio, CybeVoMagicScreen, CybeVoMatch, CybeVoMaus, CybeVoMire, CybeVoPta, CybeVoReflex,
            CybeVoSun, CybeVoTeoaeDiagnostic, CybeVoTeoaeScreening, CybeVoTymp, CybeVoUst
        };

    /// <summary>
    /// These forward as well, but none of them appears in either list.
    /// </summary>
    public static Guid InstrumentConfigBlockId => Signatures.InstrumentConfigBlockId;
    public static Guid PatientFieldConfigBlockId => Signatures.PatientFieldConfigBlockId;
    public static Guid EntityTypeAbrQuickJewettMarker => Signatures.EntityTypeAbrQuickJewettMarker;
}
