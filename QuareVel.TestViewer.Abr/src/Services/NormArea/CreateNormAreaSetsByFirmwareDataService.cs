/*
 * Turns a flat integer array of firmware norm values into four NormAreaSet objects, one per
 * transducer type, for a given patient type and stimulus type. CreateFromFirmwareBlob walks the
 * transducer types in a fixed order and moves a 48-element offset forward for each one. For each
 * transducer it checks the combination, looks up a fixed GUID in a static map and builds a display
 * name. It then reads 24 NormAreaEntity records: waves I, III and V at eight stimulus levels from
 * 80 down to 10. Sets for any patient type other than Adult are flagged experimental and get an
 * estimated suffix on their name. The only shared state is two static read-only tables, the GUID
 * map and the transducer order list, both built once when the type is initialized.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuareVel.AudiologyTestManagement.Model.Abr;
using QuareVel.AudiologyTestManagement.Model.Abr.NormArea;
using QuareVel.Infrastructure.Formatters;
using QuareVel.TestViewer.Abr.Model.NormArea;
using QuareVel.TransducerManagement.Model;

namespace QuareVel.TestViewer.Abr.Services.NormArea
{
    /// <summary>
    /// All members are static and the class holds no instance state, so callers use
    /// CreateFromFirmwareBlob on the type itself. After type initialization the two static tables
    /// are only read, never written, by the code here.
    /// </summary>
    public class CreateNormAreaSetsByFirmwareDataService
    {
        /// <summary>
        /// Maps each patient, stimulus and transducer combination to the fixed id given to the
        /// NormAreaSet built for it. Static field initializers run in textual order, so this field
        /// is built before TransducerTypeList is assigned. InitializeNormAreaGuids must therefore
        /// not read TransducerTypeList, which would still be null at that moment.
        /// </summary>
        static readonly NormAreaMap NormAreaGuids = InitializeNormAreaGuids();

        /// <summary>
        /// The order of this list is the layout order of the firmware data. Position 0 (Headphone)
        /// reads elements 0–47, position 1 reads 48–95, position 2 reads 96–143 and position 3
        /// (BoneConductor) reads 144–191. Reordering, inserting or removing an entry shifts every
        /// later block, and it also changes which transducers IsSupported accepts.
        /// </summary>
        static readonly IReadOnlyList<GenericTransducerType> TransducerTypeList = new List<GenericTransducerType>
        {
            GenericTransducerType.Headphone,
            GenericTransducerType.InsertEarPhone,
            GenericTransducerType.EarProbe,
            GenericTransducerType.BoneConductor
        };

        /// <summary>
        /// Returns one entry per transducer in TransducerTypeList order, so a call that does not
        /// throw yields exactly four elements. The same raw array is read for whatever patient and
        /// stimulus pair is passed, because only the transducer's position chooses the block. The
        /// array must hold at least 192 elements (4 blocks × 48) for the last block to be read.
        /// </summary>
        public static List<NormAreaSet> CreateFromFirmwareBlob(NormAreaPatientType patientType, AbrStimulusType stimulusType, int[] firmwareImageRawData)
        {
            // Filled in transducer order, so index 0 is Headphone and index 3 is BoneConductor.
            List<NormAreaSet> result = new List<NormAreaSet>();
            // Index of the first element of the current transducer's block. It grows by 48 after
            // each transducer: 3 waves × 2 values × 8 stimulus levels, the same figure as
            // totalNormAreaBytesForAStimulus in the reader. The offsets are therefore 0, 48, 96
            // and 144.
            int offset = 0;

            // 펌웨어에 저장된 순서대로 Norm Area를 구한다
            foreach (var transducerType in TransducerTypeList)
            {
                // Throws for an unsupported combination or for data that fails the reader's
                // checks. Any exception leaves the loop, so the caller gets either the whole list
                // or nothing.
                var normAreaSet = CreateNormAreaFromFirmwareBlob(patientType, stimulusType, transducerType, firmwareImageRawData, offset);

                // When the GUID map has no entry for the combination, the set here is null and is
                // added as is. This keeps each list position paired with the same position in
                // TransducerTypeList.
                result.Add(normAreaSet);

                // Norm Area의 원시 데이터는 6바이트 씩 연속적으로 배열되어 있다
                offset += 48;
            }

            return result;
        }

        /// <summary>
        /// Resolves the id, the experimental flag and the display name, then hands off to the
        /// overload that reads the raw values. It throws when any of the three enum values is
        /// unsupported. It returns null when all three pass the support checks but NormAreaGuids
        /// has no id for their combination.
        /// </summary>
        static NormAreaSet CreateNormAreaFromFirmwareBlob(NormAreaPatientType patientType, AbrStimulusType stimulusType, GenericTransducerType transducerType, int[] firmwareImageRawData, int offset)
        {
            // Remains null unless the map lookup below finds an id.
            NormAreaSet normAreaSet = null;

            // 지원되지 않는 조합인 경우 처리
            if (!(IsSupported(patientType) && IsSupported(stimulusType) && IsSupported(transducerType)))
            {
                // Reached for any patient type outside the five accepted by IsSupported, any
                // stimulus type outside the twelve, or any transducer missing from
                // TransducerTypeList. Transducer values coming from CreateFromFirmwareBlob always
                // pass, because they are taken from TransducerTypeList itself.
                throw new ArgumentOutOfRangeException($"Unsupported combination: patientType {patientType}, stimulusType {stimulusType}, transducerTypeName {transducerType}");
            }

            // The key holds all three values. The map is filled for every supported patient and
            // stimulus pair: 60 pairs, each with four ids.
            var combinationKey = new CombinationKey(patientType, stimulusType, transducerType);
            // The lookup result alone decides between a built set and null. The support checks
            // above do not guarantee that an entry exists.
            if (NormAreaGuids.TryGetValue(combinationKey, out Guid normAreaId))
            {
                // 딜리버리 버전은 기본 NormArea를 지원하지 않기 때문에 Experimental 처리
                bool isExperimental = IsNormAreaExperimental(patientType, stimulusType, transducerType);

                // 임상가 확인을 위해 설정, 상세 정보 Form에 표시
                var normAreaDetailName = GetNormAreaDetailName(patientType, stimulusType, transducerType);

                // The overload takes the transducer before the stimulus, unlike this method's
                // parameter order. The two have different types, so a swapped pair does not
                // compile.
                normAreaSet = CreateNormAreaFromFirmwareBlob(normAreaId, normAreaDetailName, patientType, transducerType, stimulusType, isExperimental, firmwareImageRawData, offset);
            }

            return normAreaSet;
        }

        /// <summary>
        /// Accepts the same five patient types that InitializeNormAreaGuids registers. Any other
        /// value returns false, which makes the caller throw ArgumentOutOfRangeException.
        /// </summary>
        static bool IsSupported(NormAreaPatientType patientType)
        {
            switch (patientType)
            {
                case NormAreaPatientType.NewBorn:
                case NormAreaPatientType.Child2Month:
                case NormAreaPatientType.Child6Month:
                case NormAreaPatientType.Child12Month:
                case NormAreaPatientType.Adult:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Accepts the same twelve stimulus types that are registered for each patient type in
        /// InitializeNormAreaGuids. If a stimulus is added here without registering its GUIDs, that
        /// combination yields a null set instead of an exception.
        /// </summary>
        static bool IsSupported(AbrStimulusType stimulusType)
        {
            switch (stimulusType)
            {
                case AbrStimulusType.Click:
                case AbrStimulusType.Chirp:
                case AbrStimulusType.HiChirp:
                case AbrStimulusType.LoChirp:
                case AbrStimulusType.MidChirp:
                case AbrStimulusType.ToneBurst500:
                case AbrStimulusType.ToneBurst750:
                case AbrStimulusType.ToneBurst1000:
                case AbrStimulusType.ToneBurst1500:
                case AbrStimulusType.ToneBurst2000:
                case AbrStimulusType.ToneBurst3000:
                case AbrStimulusType.ToneBurst4000:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Support is defined by membership in TransducerTypeList, so one list drives both the
        /// firmware read order and this check.
        /// </summary>
        static bool IsSupported(GenericTransducerType transducerType)
        {
            return TransducerTypeList.Contains(transducerType);
        }

        /// <summary>
        /// True when the patient is not Adult, or when either of the other two values is
        /// unsupported. In the only call path the stimulus and transducer have already been
        /// checked, so the result depends on the patient alone. Adult gives false, while NewBorn,
        /// Child2Month, Child6Month and Child12Month give true.
        /// </summary>
        static bool IsNormAreaExperimental(NormAreaPatientType patientType, AbrStimulusType stimulusType, GenericTransducerType transducerType)
        {
            return !NormAreaPatientType.Adult.Equals(patientType) || !IsSupported(stimulusType) || !IsSupported(transducerType);
        }

        /// <summary>
        /// Builds the detail name from three localized or formatted parts. The result becomes the
        /// base of the set's name, which the reader may extend with the estimated suffix.
        /// </summary>
        static string GetNormAreaDetailName(NormAreaPatientType patientType, AbrStimulusType stimulusType, GenericTransducerType transducerType)
        {
            var patientTypeName = GetPatientTypeName(patientType);
            var stimulusTypeName = GetStimulusTypeName(stimulusType);
            var transducerTypeName = GetTransducerTypeName(transducerType);

            // The result has the form "<patient> [<stimulus>] <transducer>". The brackets and
            // spaces are always present, so the string is never empty even when one of the parts
            // is empty.
            return $"{patientTypeName} [{stimulusTypeName}] {transducerTypeName}";
        }

        /// <summary>
        /// Maps each of the five supported patient types to its text from AbrViewerResources.
        /// </summary>
        static string GetPatientTypeName(NormAreaPatientType patientType)
        {
            // Left empty for any value that matches no case below.
            string name = string.Empty;
            switch (patientType)
            {
                case NormAreaPatientType.Adult:
                    name = AbrViewerResources.NormAreaFactory_PatientType_Adult;
                    break;

                case NormAreaPatientType.NewBorn:
                    name = AbrViewerResources.NormAreaFactory_PatientType_NewBorn;
                    break;

                case NormAreaPatientType.Child2Month:
                    name = AbrViewerResources.NormAreaFactory_PatientType_Child2Month;
                    break;

                case NormAreaPatientType.Child6Month:
                    name = AbrViewerResources.NormAreaFactory_PatientType_Child6Month;
                    break;

                case NormAreaPatientType.Child12Month:
                    name = AbrViewerResources.NormAreaFactory_PatientType_12Month;
                    break;
            }

            return name;
        }

        /// <summary>
        /// Unlike the patient and transducer names, the stimulus text comes from EnumFormatter and
        /// not from AbrViewerResources.
        /// </summary>
        static string GetStimulusTypeName(AbrStimulusType stimulusType)
        {
            return EnumFormatter.Format(stimulusType);
        }

        /// <summary>
        /// Maps each of the four types in TransducerTypeList to its resource text. Any other value
        /// falls to the default and yields an empty string.
        /// </summary>
        static string GetTransducerTypeName(GenericTransducerType transducerType)
        {
            string name;
            switch (transducerType)
            {
                case GenericTransducerType.Headphone:
                    name = AbrViewerResources.NormAreaFactory_TransducerType_Headphone;
                    break;
                case GenericTransducerType.InsertEarPhone:
                    name = AbrViewerResources.NormAreaFactory_TransducerType_InsertEarPhone;
                    break;
                case GenericTransducerType.EarProbe:
                    name = AbrViewerResources.NormAreaFactory_TransducerType_InsertEarProbe;
                    break;
                case GenericTransducerType.BoneConductor:
                    name = AbrViewerResources.NormAreaFactory_TransducerType_Bone;
                    break;
                default:
                    name = string.Empty;
                    break;
            }

            return name;
        }

        /// <summary>
        /// Reads one transducer's 48-element block, starting at offset, into 24 NormAreaEntity
        /// records on a new set. The caller supplies the id, the display name and the experimental
        /// flag. This method adds only the estimated suffix and the entity values.
        /// </summary>
        static NormAreaSet CreateNormAreaFromFirmwareBlob(Guid id, string name, NormAreaPatientType patientType, GenericTransducerType transducerType, AbrStimulusType stimulusType, bool isExperimental, int[] firmwareRawData, int offset)
        {
            // A null name and an empty name are both reported as ArgumentNullException.
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException(nameof(name));
            }

            // An empty array is reported as ArgumentNullException, the same exception type as a
            // missing name.
            if (firmwareRawData.Length == 0)
            {
                throw new ArgumentNullException(nameof(firmwareRawData));
            }

            // An offset equal to Length passes this check. The reads below need elements offset
            // through offset + 47, so an array shorter than offset + 48 surfaces as
            // IndexOutOfRangeException from the loop, not from this check.
            if (offset > firmwareRawData.Length)
            {
                throw new ArgumentOutOfRangeException($"{nameof(offset)} / {nameof(firmwareRawData)}");
            }

            // For example, an experimental set with detail name N becomes "N " followed by the
            // estimated text from resources. A non-experimental set keeps N unchanged.
            string normAreaName = isExperimental ? $"{name} {AbrViewerResources.NormAreaFactory_NormArea_Estimated}" : $"{(name)}";

            // The set carries the id from the map and the three enum values it was built for.
            // IsExperimental is set from the caller's flag, so it matches the suffix chosen above.
            NormAreaSet normAreaSet = new NormAreaSet(id, normAreaName)
            {
                GenericTransducerType = transducerType,
                PatientType = patientType,
                StimulusType = stimulusType,
                IsExperimental = isExperimental
            };

            // Levels run in descending order, 80 to 10 in steps of 10. A level's position in this
            // array is also its position within the block: the first six elements of a block
            // belong to level 80 and the last six to level 10.
            int[] stimulusLevelList = new int[] { 80, 70, 60, 50, 40, 30, 20, 10 };

            // 3 × 2 × 8 = 48, the length of one transducer block. This must stay equal to the 48
            // the caller adds to offset between transducers, or blocks would overlap or leave
            // gaps.
            int totalNormAreaBytesForAStimulus = 3 /* 3 [wave entities: I, III, V] */ * 2 /* 2 [Average, Deviation] */ * stimulusLevelList.Length /* Stimulus levels */;

            // Index into stimulusLevelList. It advances once per six-element record, so it runs
            // from 0 to 7 over the loop.
            int stimulueIndex = 0;

            // Steps by six from offset up to offset + 42, giving eight iterations. For example,
            // with the second transducer's offset of 48, iteration 0 reads elements 48–53 at level
            // 80. Iteration 1 reads 54–59 at level 70, iteration 2 reads 60–65 at level 60, and
            // the last iteration reads 90–95 at level 10.
            for (int normAreaOffset = offset; normAreaOffset < offset + totalNormAreaBytesForAStimulus; normAreaOffset += 6 /* 3 [waveEntities: I, III, V] * 2 [average and deviation] */)
            {
                normAreaSet.Add(new NormAreaEntity
                {
                    WaveNumber = 1,
                    StimulusLevel = stimulusLevelList[stimulueIndex],
                    Average = firmwareRawData[normAreaOffset],      // lowAvr
                    Deviation = firmwareRawData[normAreaOffset + 1] // lowStd
                });


                // Positions 2 and 3 of the record hold the wave III average and deviation.
                normAreaSet.Add(new NormAreaEntity
                {
                    WaveNumber = 3,
                    StimulusLevel = stimulusLevelList[stimulueIndex],
                    Average = firmwareRawData[normAreaOffset + 2],
                    Deviation = firmwareRawData[normAreaOffset + 3]
                });


                // Positions 4 and 5 hold wave V, which completes the record. The next iteration
                // starts six elements further on.
                normAreaSet.Add(new NormAreaEntity
                {
                    WaveNumber = 5,
                    StimulusLevel = stimulusLevelList[stimulueIndex],
                    Average = firmwareRawData[normAreaOffset + 4],
                    Deviation = firmwareRawData[normAreaOffset + 5]
                });

                // Keeps the level in step with the record offset, since both advance once per
                // iteration.
                stimulueIndex += 1;
            }

            // Returns the set with 24 entities, eight levels × three waves, for this one
            // transducer.
            return normAreaSet;
        }

        /// <summary>
        /// Registers 60 combinations, five patient types × twelve stimulus types, with four GUIDs
        /// each. Four matches the number of transducer types in TransducerTypeList. Each GUID
        /// becomes the id of the NormAreaSet built for its combination, so changing a value changes
        /// the id produced for that combination.
        /// </summary>
        static NormAreaMap InitializeNormAreaGuids()
        {
            // Each AddEntries call yields the map again, so all 60 registrations chain into a
            // single expression. The groups follow the patient order Adult, Newborn, 2 month, 6
            // month and 12 month, with the same twelve stimuli in each group.
            return new NormAreaMap()
                // Adult
                .AddEntries(NormAreaPatientType.Adult, AbrStimulusType.Click,

                    new Guid("348419A3-1569-462B-BD3A-1162E8752DBB"),
                    new Guid("5857DC30-431C-4515-9C5E-A8FD72C6BA9A"),
                    new Guid("C9A69E71-516D-4A51-96C3-3562666E78C7"),
                    new Guid("F684BC47-D9E4-4BCF-83EF-9C1C9674C145")).

                AddEntries(NormAreaPatientType.Adult, AbrStimulusType.Chirp,

                    new Guid("38CDA774-06C0-40E1-B3D2-86E0FB1E6E87"),
                    new Guid("5489EDDF-82BB-46EE-832C-EB0FCD477B42"),
                    new Guid("09AF39B5-C84D-42EF-ABB5-7DAB4B9BD020"),
                    new Guid("0A3F8BB8-CE05-4E7D-B7E8-39C13A6B3831")).

                AddEntries(NormAreaPatientType.Adult, AbrStimulusType.HiChirp,

                    new Guid("E8D97716-F6B1-47DD-96E4-8B4E2ECBFC01"),
                    new Guid("4AC7EB51-520C-4D1A-8EB1-9B561C449CB6"),
                    new Guid("C4157739-070D-4C9A-9EE6-6F2951FC54A8"),
                    new Guid("D74AF0B3-0440-48CB-9B99-790D27D6D368")).

                AddEntries(NormAreaPatientType.Adult, AbrStimulusType.LoChirp,

                    new Guid("C94F06A4-B07F-47F9-AA8F-1ACD6A84CAA7"),
                    new Guid("DBE1791C-8AAA-4CE8-96CB-1B80A3C7129F"),
                    new Guid("1055C4F3-1FB8-4C59-878F-F9079B108CF3"),
                    new Guid("C6352034-390D-47C3-B779-31E1605E595F")).

                AddEntries(NormAreaPatientType.Adult, AbrStimulusType.MidChirp,

                    new Guid("744B0425-8FB6-4DF0-881F-59C1A279DA16"),
                    new Guid("E4797A8F-7FF8-4424-BA9F-24865FBD87EC"),
                    new Guid("685B5715-1273-4CE6-BCE2-E3DB62A6EF16"),
                    new Guid("F5175EAD-9E08-478D-A199-9ACD11D47F21")).

                AddEntries(NormAreaPatientType.Adult, AbrStimulusType.ToneBurst500,

                    new Guid("2741D35F-5325-4DB9-9145-4F5F5B6DD64F"),
                    new Guid("0487A7EC-0E49-422A-BBF6-6FE9C67D41F0"),
                    new Guid("AA105646-54D9-4C24-A8AF-A284278A7E9F"),
                    new Guid("5AB111C2-2307-416A-ABBB-7DEC4FC588E8")).

                AddEntries(NormAreaPatientType.Adult, AbrStimulusType.ToneBurst750,

                    new Guid("114D71C0-2ECA-42D1-8C2E-D45EFFC5F559"),
                    new Guid("ECD0E901-B6F3-4E4E-AA92-224EF0D4EA4A"),
                    new Guid("27E94670-0656-43A8-B9CC-FEE9C2DF8438"),
                    new Guid("764576C3-6A98-4779-A7EF-4E7B918B07D4")).

                AddEntries(NormAreaPatientType.Adult, AbrStimulusType.ToneBurst1000,

                    new Guid("2F0FE8B5-9F0A-4102-B3B3-5469C2CE9AEF"),
                    new Guid("208D42A3-8CBA-4BC8-85EE-2801E2B29655"),
                    new Guid("8C14EE43-5293-4E7D-8043-E84D742C0343"),
                    new Guid("81BAFB0E-8D9F-4F6E-A56D-856101A66087")).

                AddEntries(NormAreaPatientType.Adult, AbrStimulusType.ToneBurst1500,

                    new Guid("95BE5F0E-724A-42EB-B365-BD91BB72A7A8"),
                    new Guid("EEC9FD84-33C2-41B8-BF85-0E9A3B84130A"),
                    new Guid("6A11909C-B7AD-4751-B4C2-A497E70D4254"),
                    new Guid("4DA21D80-B440-4B34-B32B-5BD12FDECCD7")).

                AddEntries(NormAreaPatientType.Adult, AbrStimulusType.ToneBurst2000,

                    new Guid("0AC8549B-6DAB-492C-B5AE-165A4337F530"),
                    new Guid("D1E5290A-230E-4D0F-9A24-292CA84055C4"),
                    new Guid("0183E8D8-8B64-4A74-AA78-4FEACD459F45"),
                    new Guid("A53C8A41-5D21-4650-862E-C3558B1C72EE")).

                AddEntries(NormAreaPatientType.Adult, AbrStimulusType.ToneBurst3000,

                    new Guid("06EA1170-6A74-4749-834B-1D108113D74A"),
                    new Guid("9C803725-D813-4EB3-B643-4FB6E115D70C"),
                    new Guid("12E08B53-92DC-440E-803B-2D60687A8FB0"),
                    new Guid("63FEB1AE-E6AC-48C9-8DB0-D28F1E693F67")).

                AddEntries(NormAreaPatientType.Adult, AbrStimulusType.ToneBurst4000,

                    new Guid("CB2299D4-2479-4D27-89AD-1A32D3EC5EBF"),
                    new Guid("5A06AA8B-852D-4699-9A3D-93C81B15ADE6"),
                    new Guid("7E9A4AA5-4A62-4407-B2CF-966D115FFC26"),
                    new Guid("B61FC7D1-35C4-4F73-84E6-6E09C99DD153")).

                // Newborn
                AddEntries(NormAreaPatientType.NewBorn, AbrStimulusType.Click,

                    new Guid("F4CF2F0D-0347-45D7-BDCE-A5687E4F6536"),
                    new Guid("2A5CFDF8-61E0-4BAB-8737-3BB5D22237C3"),
                    new Guid("9E4C87C5-5369-4856-9309-FB895AE55D4F"),
                    new Guid("E5896B8C-7B47-4BCC-BE58-48969528D071")).

                AddEntries(NormAreaPatientType.NewBorn, AbrStimulusType.Chirp,

                    new Guid("07C44367-F115-4846-9E5B-A00CB5077821"),
                    new Guid("82162EF5-398C-4809-9D2A-D60E78EB38DA"),
                    new Guid("93DF6FC1-E309-4D7C-8C77-80D7AEAE94D9"),
                    new Guid("E3386C49-105E-4901-A672-3C0D6E7E4882")).

                AddEntries(NormAreaPatientType.NewBorn, AbrStimulusType.HiChirp,

                    new Guid("BC305EBF-51E8-4E31-BF17-9FD89A8AE5F8"),
                    new Guid("96D86E79-C5FB-415F-A8D9-C58508FB2FE3"),
                    new Guid("6278C192-444F-402A-A4DD-EF18047F7F51"),
                    new Guid("FAB7E70A-E130-46A7-97E4-0AF3800094E7")).

                AddEntries(NormAreaPatientType.NewBorn, AbrStimulusType.LoChirp,

                    new Guid("4942661C-91F1-4DC4-A8AD-7D18F445E433"),
                    new Guid("2DA93441-0F0B-40F5-8C06-0664F3E564A2"),
                    new Guid("043360AA-D6BA-4396-A18B-921A3DE3D61D"),
                    new Guid("95A0F893-8755-4F3E-B078-94058BAA0151")).

                AddEntries(NormAreaPatientType.NewBorn, AbrStimulusType.MidChirp,

                    new Guid("E395B00D-2006-4A52-93F8-917F10645E82"),
                    new Guid("2BEE1131-DFC7-4E54-9EC0-B2B8DE78EA3B"),
                    new Guid("6419A2BD-95FE-4417-BA81-3F333625A8FD"),
                    new Guid("149F756F-3096-4D16-8B81-FE3E7BD276D0")).

                AddEntries(NormAreaPatientType.NewBorn, AbrStimulusType.ToneBurst500,

                    new Guid("6345370C-6D7C-470C-8006-3461E445EF07"),
                    new Guid("51B79425-C21F-43A9-BB19-53BB1B5081CA"),
                    new Guid("0630C73E-3663-4592-83FE-8A833E9C6F7B"),
                    new Guid("35F9252F-94AE-427A-8B05-76818B7E849D")).

                AddEntries(NormAreaPatientType.NewBorn, AbrStimulusType.ToneBurst750,

                    new Guid("C4A7C250-EBBF-4881-9A39-C2CCB8B27660"),
                    new Guid("22AA93D0-4C82-411A-B39E-B2039D45F099"),
                    new Guid("C0C6E83D-FAC6-460E-8AA4-D10A7CA37A18"),
                    new Guid("DFF43D21-A070-4895-92E4-711BBA9357CB")).

                AddEntries(NormAreaPatientType.NewBorn, AbrStimulusType.ToneBurst1000,

                    new Guid("4DEB64BB-0AA2-42F3-B4C9-49D2DAF07307"),
                    new Guid("89D64305-A826-44CC-AD43-497D37A65B10"),
                    new Guid("79B30F59-A677-4076-9A63-C1AC7091849B"),
                    new Guid("645BB2B3-5EFC-4F20-9853-D48DE6B22C47")).

                AddEntries(NormAreaPatientType.NewBorn, AbrStimulusType.ToneBurst1500,

                    new Guid("8BB154A5-465C-4DD7-8FB5-07756848C5AF"),
                    new Guid("D42CB6EE-AB70-44E6-A7D9-937622FD1E55"),
                    new Guid("A91ACDEE-BFC5-4FE6-8CAD-EF08ABC13E9C"),
                    new Guid("FEBFAEEB-66D6-4FD2-8125-F71A1886796D")).

                AddEntries(NormAreaPatientType.NewBorn, AbrStimulusType.ToneBurst2000,

                    new Guid("DF9FEC05-2047-4BEE-89BC-CC5794327A4B"),
                    new Guid("C03901B4-4C19-4E98-BCD6-4BCCB828EE4E"),
                    new Guid("0E2556E2-0601-44C5-B704-DF409FCFD512"),
                    new Guid("657DC8C0-E63E-4D88-90B8-6CE7217A14BE")).

                AddEntries(NormAreaPatientType.NewBorn, AbrStimulusType.ToneBurst3000,

                    new Guid("0794C75C-B597-4A76-9A29-67FB9B0D61BF"),
                    new Guid("70B558AB-C00B-43CA-98C6-5BCA12457A2D"),
                    new Guid("B018297D-5D98-4B0A-9F24-336FE517256F"),
                    new Guid("6CF3CF2A-22C1-40EC-B540-207E67D39B97")).

                AddEntries(NormAreaPatientType.NewBorn, AbrStimulusType.ToneBurst4000,

                    new Guid("73878619-F1B2-40BF-A55E-366E9EA5A947"),
                    new Guid("C0DFD45C-2656-48B5-AC9E-8EEFA3EBE513"),
                    new Guid("5CBAF3B6-E2ED-4545-9E54-1E02FCDD6556"),
                    new Guid("D01BA3D7-060F-4BD4-A027-5CB0E78B32ED")).

                // 2 month child
                AddEntries(NormAreaPatientType.Child2Month, AbrStimulusType.Click,

                    new Guid("CF4B94F2-A6DA-4D24-BBA5-EBC9F84A4271"),
                    new Guid("0CF4B557-F1DE-41C5-B039-993ADA16414C"),
                    new Guid("04D00072-E88E-43A5-8626-00B1B4A52226"),
                    new Guid("3DAC9EB7-909A-4045-B2B2-D91E9E5418F6")).

                AddEntries(NormAreaPatientType.Child2Month, AbrStimulusType.Chirp,

                    new Guid("0804FA95-348C-4373-9880-CDEBFBDF18D5"),
                    new Guid("C8B04117-6F1B-4170-810B-C4792857BFC0"),
                    new Guid("927D9759-66F5-4AE4-BD0C-33190D205850"),
                    new Guid("13BA5813-27C7-4834-9747-5F65481A3727")).

                AddEntries(NormAreaPatientType.Child2Month, AbrStimulusType.HiChirp,

                    new Guid("40BF9628-A217-4DA5-BE86-58B668230E5C"),
                    new Guid("673FDBB7-7EF1-44EF-B83B-082F6C150D53"),
                    new Guid("7AE604D9-DDED-487A-8EF8-CD40C3E0B7B5"),
                    new Guid("AB7979C5-6C59-48B0-9A4A-2CAE7983E59B")).

                AddEntries(NormAreaPatientType.Child2Month, AbrStimulusType.LoChirp,

                    new Guid("A8351D7D-74A5-4943-BC20-AD137492CEEC"),
                    new Guid("83EDF05D-BCEA-4ECC-B8A0-0BF8989F564A"),
                    new Guid("4C011D3A-3F53-4252-8416-1BFB285E4BC4"),
                    new Guid("FAAB123D-8BF3-4C26-AAD0-D11D0063155C")).

                AddEntries(NormAreaPatientType.Child2Month, AbrStimulusType.MidChirp,

                    new Guid("EDCAE726-A8C2-4391-BB8B-029B29A45677"),
                    new Guid("780D31EA-66A2-4D83-BFB5-C9C074DF913F"),
                    new Guid("C6AE2490-B1B6-457E-8E2A-F60A48E047FF"),
                    new Guid("1FB94D64-8490-4F59-82B4-4593AD5D38F4")).

                AddEntries(NormAreaPatientType.Child2Month, AbrStimulusType.ToneBurst500,

                    new Guid("EEB751A3-50F0-4CEE-8DB8-7C7DA465E027"),
                    new Guid("BF576DB9-0328-45C8-9DD4-1613681D18FB"),
                    new Guid("7A734044-5CFF-4C9A-8272-285D1ABAB2C6"),
                    new Guid("C42ED6E6-8067-4747-8DE2-1CC01A6DD62F")).

                AddEntries(NormAreaPatientType.Child2Month, AbrStimulusType.ToneBurst750,

                    new Guid("FD726740-24CA-4EBC-9098-7231E347CFD3"),
                    new Guid("9F4B3223-B598-405C-BCD4-E40FE9DFA2AD"),
                    new Guid("95F26521-C406-45F8-AA92-C32B736527D9"),
                    new Guid("B933A101-128C-4CFE-A839-1B5A403B5FD3")).

                AddEntries(NormAreaPatientType.Child2Month, AbrStimulusType.ToneBurst1000,

                    new Guid("2EB6179A-13D1-4B58-ABD7-9630B2825A6E"),
                    new Guid("B02DFA9A-9A5F-4880-AC46-DDEA708B55DE"),
                    new Guid("71C49A00-4365-4183-9E75-0BF68B35BF1F"),
                    new Guid("CE0B5578-BE86-4E32-AD47-23254F9292CD")).

                AddEntries(NormAreaPatientType.Child2Month, AbrStimulusType.ToneBurst1500,

                    new Guid("AB219117-C044-40EC-8AFD-C18CE5D7AC24"),
                    new Guid("F404DEA2-25D5-43AB-A252-1B9C5E7F903C"),
                    new Guid("2BCA251A-C906-4D1D-958B-8AEEDF5FE137"),
                    new Guid("0566C07F-53CD-4B46-8C05-D43CF509A3A3")).

                AddEntries(NormAreaPatientType.Child2Month, AbrStimulusType.ToneBurst2000,

                    new Guid("DEB88798-59C5-4998-AA99-E3E8EE2124D0"),
                    new Guid("F70641E6-E61A-47B9-8E29-CEC8BE5BAA5C"),
                    new Guid("F30A2FC1-3BB1-4FC8-83A7-15398318F7AE"),
                    new Guid("C4FF9E3B-ACD1-49FB-8FD4-C2C67D0BB498")).

                AddEntries(NormAreaPatientType.Child2Month, AbrStimulusType.ToneBurst3000,

                    new Guid("681AB8D9-6A34-4492-BA04-DB986DC7873C"),
                    new Guid("44BC1474-613F-40A5-898D-E654B728646E"),
                    new Guid("9933781F-5C47-4CB9-A4DB-C7A6772D97C7"),
                    new Guid("E21A8D58-84B9-45FC-9C1D-5841F9924CA2")).

                AddEntries(NormAreaPatientType.Child2Month, AbrStimulusType.ToneBurst4000,

                    new Guid("0AA25975-A4C4-4E54-8980-2C00A2286189"),
                    new Guid("EA389473-0241-4A7A-B0B4-DAD4BE92F3F8"),
                    new Guid("7039F831-615E-4C37-99C2-5C4E5679B3F9"),
                    new Guid("C7D17767-F4D1-4490-B42C-4D58E5D1DF0B")).

                // 6 month child
                AddEntries(NormAreaPatientType.Child6Month, AbrStimulusType.Click,

                    new Guid("D6C55B46-7B84-43CA-81AE-0363A5248761"),
                    new Guid("E718599F-60CB-4096-B881-94D0F4020F67"),
                    new Guid("FADB637D-B835-4367-B1BF-250380826422"),
                    new Guid("05C9971D-8B1B-43D1-82B9-1A717C04EA41")).

                AddEntries(NormAreaPatientType.Child6Month, AbrStimulusType.Chirp,

                    new Guid("E65E8ACD-4775-4A4D-A546-A43CB0E7B90A"),
                    new Guid("78C1B906-CEE1-439D-A64A-7B855E22E212"),
                    new Guid("DFF8C28A-797A-4BCE-9D9D-493CDC671DC5"),
                    new Guid("BB8223F9-FEC6-4842-BD05-C165B2270ECB")).

                AddEntries(NormAreaPatientType.Child6Month, AbrStimulusType.HiChirp,

                    new Guid("111D6CC8-B014-4582-8B18-5DB67B4410AB"),
                    new Guid("198C1A05-EBA3-4F22-8204-B10BD3321928"),
                    new Guid("065D2FBC-ED6C-433B-B688-1EE7AEA996BC"),
                    new Guid("70DAA11A-5B0C-4B65-BC02-34E836E02450")).

                AddEntries(NormAreaPatientType.Child6Month, AbrStimulusType.LoChirp,

                    new Guid("701A7AA4-1CD5-467C-BC68-A556E25103DC"),
                    new Guid("F6A8EC44-097C-49EF-B0BD-4CD9061C7128"),
                    new Guid("6CC412AA-CBB1-456F-8AF3-DA74C972883E"),
                    new Guid("065ABB3F-CB66-4999-BB74-DF065E612912")).

                AddEntries(NormAreaPatientType.Child6Month, AbrStimulusType.MidChirp,

                    new Guid("437A1F62-048A-48E1-A448-94EA78B49F8D"),
                    new Guid("8C303673-E0C7-4BAF-BD37-22CA58325BC6"),
                    new Guid("89D8FFE5-89F7-43A6-B8C7-96743B05B33E"),
                    new Guid("8306F330-CB74-4071-970B-4A6F651F89AC")).

                AddEntries(NormAreaPatientType.Child6Month, AbrStimulusType.ToneBurst500,

                    new Guid("F698915F-3079-47D7-B612-B673C2D83F73"),
                    new Guid("55C4F7FB-BFE6-4141-A1FD-10D5E71327A7"),
                    new Guid("3AC03CEC-8EFA-4725-BB82-F0B1BB09AAF0"),
                    new Guid("64E13E12-D995-45A2-B945-3696D9E9EA78")).

                AddEntries(NormAreaPatientType.Child6Month, AbrStimulusType.ToneBurst750,

                    new Guid("16C2A9FE-2049-4E0F-9728-BAABF6E3D372"),
                    new Guid("4D44A609-665F-45AB-A14A-EDF626FC6894"),
                    new Guid("76B7DECE-3C05-4688-96D0-F5F53D81A43A"),
                    new Guid("0757DCDC-DCC8-4092-BF29-A181673A93B4")).

                AddEntries(NormAreaPatientType.Child6Month, AbrStimulusType.ToneBurst1000,

                    new Guid("641754D3-35C4-4296-AD85-BDB4C8BB10FC"),
                    new Guid("8FDD3A22-A7A1-49E9-BEBB-1BF7FB9C4770"),
                    new Guid("2DC27F88-5D58-41D2-9D89-BF1E7F01BFD5"),
                    new Guid("9CCD747E-905B-4521-A0BE-3BF20158CE3C")).

                AddEntries(NormAreaPatientType.Child6Month, AbrStimulusType.ToneBurst1500,

                    new Guid("EF4E5C2F-00E4-44E9-9F9F-050C333193AB"),
                    new Guid("F39478EB-CCD7-4C97-80FE-11F8CABA9C5B"),
                    new Guid("59771B10-544C-4CF1-86E0-D37CA7FCFF00"),
                    new Guid("4E9D1BF4-12BA-42B3-B6BD-78E0CD32DC7A")).

                AddEntries(NormAreaPatientType.Child6Month, AbrStimulusType.ToneBurst2000,

                    new Guid("352F49FA-79D8-4BDF-93DF-4DEADA82AD6E"),
                    new Guid("42EB73EA-F654-40B9-8A48-3769DA3B1025"),
                    new Guid("D3E63CA1-B298-41B3-9726-B15C7E25BB1C"),
                    new Guid("AF8364A4-1049-466B-988E-D399AEA50FA7")).

                AddEntries(NormAreaPatientType.Child6Month, AbrStimulusType.ToneBurst3000,

                    new Guid("3B059A7C-8BCD-4EB6-9154-A49F0C2CBCD9"),
                    new Guid("53605FEC-738E-49E2-9962-BCFEDBF07F9B"),
                    new Guid("BC4259AC-7B37-4A6C-976D-8CC94466C147"),
                    new Guid("B4C379F4-5FFB-4ECD-8DC2-4A5F7DE778B9")).

                AddEntries(NormAreaPatientType.Child6Month, AbrStimulusType.ToneBurst4000,

                    new Guid("CBCF4D51-E9CB-46E2-96A8-8608461E960F"),
                    new Guid("774D6D86-6692-492B-9783-0BEE9C875D00"),
                    new Guid("64C22F50-2CEE-4B79-BCDA-36CC74729EC6"),
                    new Guid("76901B5E-A8E3-43A0-8C2C-829FE7708BA0")).

                // 12 month child
                AddEntries(NormAreaPatientType.Child12Month, AbrStimulusType.Click,

                    new Guid("753EEAA8-1E76-4B91-8FCF-A9EAF424BCA6"),
                    new Guid("57C84D4E-5E2C-4E37-B8F1-06EDE9B81F2E"),
                    new Guid("0602D736-0946-480E-AE2E-DD1082052863"),
                    new Guid("82523C5E-721B-4D45-A43F-91504161CE42")).

                AddEntries(NormAreaPatientType.Child12Month, AbrStimulusType.Chirp,

                    new Guid("6DFCAB6E-400B-4D27-846B-A9155D79775C"),
                    new Guid("FA872F30-6FDA-48D4-9A31-C5D277000553"),
                    new Guid("9B3F03B4-B278-40B5-9628-1C7212C8FBB6"),
                    new Guid("43738553-EBA4-4B8F-86CB-20096D174451")).

                AddEntries(NormAreaPatientType.Child12Month, AbrStimulusType.HiChirp,

                    new Guid("05780F30-F0FB-461B-BEE6-0691612BE02F"),
                    new Guid("B02013D2-7409-4017-8B08-71947A6834AA"),
                    new Guid("767265E3-AA0D-4350-89C5-BC92F46892B2"),
                    new Guid("79E74115-B710-46DC-B609-D8191A428974")).

                AddEntries(NormAreaPatientType.Child12Month, AbrStimulusType.LoChirp,

                    new Guid("988690A5-07DB-4D91-8160-A1E3A2C9311A"),
                    new Guid("EF200783-E216-430C-9B84-366462E2BCB8"),
                    new Guid("786409A1-76FF-4132-910A-62D1202E6DBF"),
                    new Guid("E357382C-A993-4761-90EB-07C8C4423B99")).

                AddEntries(NormAreaPatientType.Child12Month, AbrStimulusType.MidChirp,

                    new Guid("72ECDC19-23CB-4B66-821F-5DAD8728B818"),
                    new Guid("DE27A9DD-B52E-4A11-B1F1-8BDEF58DF4DF"),
                    new Guid("59D7FF3A-F203-45D2-902D-C0AEC9FB4DBC"),
                    new Guid("BE0CCA57-9C05-4552-B03A-622F0828A702")).

                AddEntries(NormAreaPatientType.Child12Month, AbrStimulusType.ToneBurst500,

                    new Guid("AE66E2DE-5C7C-4474-A1F5-2D21A84286A4"),
                    new Guid("E1ABC962-CA66-4504-AB35-81E032D8E8C1"),
                    new Guid("23C97DAB-CA55-4376-8057-BDD46180C6CE"),
                    new Guid("1ECC2635-17F3-43D8-B9D7-E5C5BBFE9217")).

                AddEntries(NormAreaPatientType.Child12Month, AbrStimulusType.ToneBurst750,

                    new Guid("C4CF1833-8FE0-442B-81FC-75E317AE624D"),
                    new Guid("CAE5289D-A935-46B6-AB03-AD65E7986F73"),
                    new Guid("C6E3B8D4-84A5-4812-9781-82F9EA7B24B2"),
                    new Guid("52C7B016-3762-415D-BC83-6748BA1BF6CC")).

                AddEntries(NormAreaPatientType.Child12Month, AbrStimulusType.ToneBurst1000,

                    new Guid("AD6B45EF-1E84-46F3-A596-178C74AD9036"),
                    new Guid("9DB88BD3-848F-490E-B0C5-C5B03C46D69A"),
                    new Guid("DA349B9A-EA8B-48F8-8BEA-57399CEC450C"),
                    new Guid("201B2E6B-BE2F-48B0-8BBB-D53BE62B4E4B")).

                AddEntries(NormAreaPatientType.Child12Month, AbrStimulusType.ToneBurst1500,

                    new Guid("A4ED3FA1-3137-4AF6-BFE3-3C12C7B305A8"),
                    new Guid("A81749C6-E65B-450E-AEB3-0823964C0A32"),
                    new Guid("19C04065-3560-4BAD-82B7-5BBB379C4FBB"),
                    new Guid("4221A776-AF65-4493-96C6-14C256FEF3A5")).

                AddEntries(NormAreaPatientType.Child12Month, AbrStimulusType.ToneBurst2000,

                    new Guid("9193D5F9-12EC-4403-A712-1D50F73C0E52"),
                    new Guid("ABBE4729-4EFE-4244-8D85-FE3314039E71"),
                    new Guid("23A58CB5-4C29-4EB5-A977-90098A6561F1"),
                    new Guid("C396D8B2-44BB-4FF4-85F3-AA6585FC2204")).

                AddEntries(NormAreaPatientType.Child12Month, AbrStimulusType.ToneBurst3000,

                    new Guid("8FBC1C6F-CDC2-4155-80C3-A71C2ED2E3A0"),
                    new Guid("18ED9C90-69B0-4369-A39A-FFF4B5DAEA99"),
                    new Guid("D242CCAB-E2C0-4D46-9947-50D4B3A17FF4"),
                    new Guid("6A1616FA-5048-49D1-97CD-73F2C076B4A9")).

                AddEntries(NormAreaPatientType.Child12Month, AbrStimulusType.ToneBurst4000,

                    new Guid("F865229D-86AB-473A-8AAA-2AA708FAE822"),
                    new Guid("F11DD947-64C6-41A2-8F8D-9B516758FFC9"),
                    new Guid("F5A0F8B7-A415-4C90-943B-B35F7C8975BA"),
                    new Guid("A1AA8905-7B36-4AAE-BDBE-7ACC05F9B7D6"));
        }
    }
}
