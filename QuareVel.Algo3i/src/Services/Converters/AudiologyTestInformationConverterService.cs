/*
 * Builds an audiology test record from one downloaded patient record. The screening ear and each
 * ear's result are mapped onto the test-management enums. A readable test name is assembled from
 * the screening level and method, and a numeric procedure code is chosen from the screening order.
 * The raw device bytes are attached unchanged, together with a serializer signature.
 */
using QuareVel.Algo3I.Contracts.Model;
using QuareVel.Algo3i.Contracts.Services;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.Extensions.Contracts.Services;
using System;
using System.Text;

namespace QuareVel.Algo3i.Services.Converters;

internal class AudiologyTestInformationConverterService(IProvideStringPrefixFactoryService stringPrefixFactoryService) : IAlgo3IConvertDataService<AudiologyTestInformation>
{
    /// <summary>
    /// A missing factory fails at construction rather than on the first conversion.
    /// </summary>
    private readonly IProvideStringPrefixFactoryService _stringPrefixFactoryService = stringPrefixFactoryService ?? throw new ArgumentNullException(nameof(stringPrefixFactoryService));

    public AudiologyTestInformation Get(PatientStruct patientStruct)
    {
        // Both, Left and Right map to the tested ears; no screening ear maps to TestObject.None.
        var testObject = patientStruct.ScreeningEar == ScreeningEar.Both
                                 ? TestObject.BothEars
                                 : patientStruct.ScreeningEar == ScreeningEar.Left
                                     ? TestObject.LeftEar
                                     : patientStruct.ScreeningEar == ScreeningEar.Right
                                         ? TestObject.RightEar
                                         : TestObject.None;
        // Only Pass, Refer and Incomplete map to a result; any other value leaves the ear result null
        // rather than guessing.
        var leftEarResult = patientStruct.ResultLeft == ScreeningResult.Pass
                                ? AudiologyTestResult.Pass
                                : patientStruct.ResultLeft == ScreeningResult.Refer
                                    ? AudiologyTestResult.Refer
                                    : patientStruct.ResultLeft == ScreeningResult.Incomplete
                                        ? AudiologyTestResult.Incomplete
                                        : default(AudiologyTestResult?);
        var rightEarResult = patientStruct.ResultRight == ScreeningResult.Pass
                                 ? AudiologyTestResult.Pass
                                 : patientStruct.ResultRight == ScreeningResult.Refer
                                     ? AudiologyTestResult.Refer
                                     : patientStruct.ResultRight == ScreeningResult.Incomplete
                                         ? AudiologyTestResult.Incomplete
                                         : default(AudiologyTestResult?);

        var testName = new StringBuilder();
        // Get() is called before every part appended to the name, so the text between the parts
        // comes from this service, which is created from an empty string and a single space.
        var stringPrefixService = _stringPrefixFactoryService.Create(String.Empty, " ");
        var screeningLevel = patientStruct.ScreeningLevel;
        var screeningOrder = patientStruct.ScreeningOrder;

        testName.Append(stringPrefixService.Get());
        // The "00" format pads the level to two digits: a level of 5 is written as "05" and 35 as
        // "35", followed by the decibel unit text.
        testName.Append($"{screeningLevel:00} {StringResources.Common_db}");

        // This stays null when the order matches no branch below, or when it is Sequential with no
        // screening ear. In that case TestProcedure is null and the name holds only the level
        // part.
        short? parameterBitfield = null;
        if (screeningOrder == ScreeningOrder.Simultaneous)
        {
            // Each branch sets one power of two: 32 for simultaneous, 8 for sequential on both
            // ears, 2 for the left ear alone and 4 for the right ear alone.
            parameterBitfield = 32;
            testName.Append(stringPrefixService.Get());
            testName.Append(StringResources.QuareVel__Algo3i__Model__AudiologyTestInformation__AlgoAbr__AlgoScreeningMethod__Simultaneous);
        }
        else if (screeningOrder == ScreeningOrder.Sequential)
        {
            // For a sequential order the chosen ear still decides the method; both ears means
            // the ears were screened one after another.
            if (patientStruct.ScreeningEar == ScreeningEar.Both)
            {
                // With one ear, a sequential order reuses the same codes and names as the LeftOnly
                // and RightOnly orders below.
                parameterBitfield = 8;
                testName.Append(stringPrefixService.Get());
                testName.Append(StringResources.QuareVel__Algo3i__Model__AudiologyTestInformation__AlgoAbr__AlgoScreeningMethod__Sequential);
            }
            else if (patientStruct.ScreeningEar == ScreeningEar.Left)
            {
                parameterBitfield = 2;
                testName.Append(stringPrefixService.Get());
                testName.Append(StringResources.QuareVel__Algo3i__Model__AudiologyTestInformation__AlgoAbr__AlgoScreeningMethod__LeftOnly);
            }
            else if (patientStruct.ScreeningEar == ScreeningEar.Right)
            {
                parameterBitfield = 4;
                testName.Append(stringPrefixService.Get());
                testName.Append(StringResources.QuareVel__Algo3i__Model__AudiologyTestInformation__AlgoAbr__AlgoScreeningMethod__RightOnly);
            }
        }
        else if (screeningOrder == ScreeningOrder.LeftOnly)
        {
            // This gives the same code and name as a sequential screening of the left ear alone.
            parameterBitfield = 2;
            testName.Append(stringPrefixService.Get());
            testName.Append(StringResources.QuareVel__Algo3i__Model__AudiologyTestInformation__AlgoAbr__AlgoScreeningMethod__LeftOnly);
        }
        else if (screeningOrder == ScreeningOrder.RightOnly)
        {
            // This gives the same code and name as a sequential screening of the right ear alone.
            parameterBitfield = 4;
            testName.Append(stringPrefixService.Get());
            testName.Append(StringResources.QuareVel__Algo3i__Model__AudiologyTestInformation__AlgoAbr__AlgoScreeningMethod__RightOnly);
        }

        // Null ear results stay null through the nullable short casts. Duration is scaled by 1000,
        // so 45 becomes 45000. No serializer configuration is set.
        return new AudiologyTestInformation
        {
            // Identity
            Id = patientStruct.TestId,
            PatientId = patientStruct.PatientId,
            TestType = (short)AudiologyTestManagement.Model.Enums.TestType.AbrScreening,
            TestTypeSignature = TestTypeSignatures.Algo3IAabr,
            TestObject = (short)testObject,
            // Screening results
            LeftEarTestResult = (short?)leftEarResult,
            RightEarTestResult = (short?)rightEarResult,
            // Extra attributes
            Duration = patientStruct.ScreeningDuration * 1000,
            TestDate = patientStruct.DateAndTimeOfScreen,
            TestName = testName.ToString(),
            TestProcedure = parameterBitfield,
            // Raw data
            TestRawDataType = (int)AudiologyTestInformationRawDataType.Algo3I,
            TestRawData = patientStruct.RawData,
            TestRawDataSerializerId = Signatures.SerializerAlgo3iDataWithTestDetails,
            TestRawDataSerializerConfigurationId = null,
        };
    }
}
