using System;
using QuareVel.JALROVEX.Model.AudiologyTestInformation;
using QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Contracts.Services.TestDetails;
using QuareVel.AudiologyTestManagement.Model.Enums;

namespace QuareVel.JALROVEX.Services.AudiologyTestManagement.TestDetails
{
    /// <summary>
    /// Implementation of the <see cref="IProvideTestDetailInformationService"/> interface.
    /// This class is used to provide medical information correct for an ASAG.
    /// </summary>
    internal class AsagTestDetailInformationProviderService : IProvideTestDetailInformationService
    {
        /// <summary>
        /// This converter decides the ear. Every query below relies on its result for the record's
        /// Ear value.
        /// </summary>
        private readonly IConvertTestObjectService _asagTestObjectConverterService;
        /// <summary>
        /// Constructor for the <see cref="AsagTestDetailInformationProviderService"/>.
        /// </summary>
        /// <param name="asagTestObjectConverterService">The <see cref="IConvertTestObjectService"/> used to convert.</param>
        /// <exception cref="ArgumentNullException">
        /// The specified parameter <paramref name="asagTestObjectConverterService"/> is null.
        /// </exception>
        public AsagTestDetailInformationProviderService(IConvertTestObjectService asagTestObjectConverterService)
        {
            _asagTestObjectConverterService = asagTestObjectConverterService ?? throw new ArgumentNullException(nameof(asagTestObjectConverterService));
        }

        /// <inheritdoc />
        public bool IsBothEarsTest(ITestInformation testDetailInformation)
        {
            // Inputs that are not IJalrovexTestInformation, including null, count as not both ears
            // instead of throwing.
            if (!TryGetAsagTestInformation(testDetailInformation, out var asagTestInformation) || asagTestInformation == null)
            {
                return false;
            }

            return _asagTestObjectConverterService.Convert(asagTestInformation.Ear) == TestObject.BothEars;
        }

        /// <inheritdoc />
        public bool IsLeftEarTestAvailable(ITestInformation testDetailInformation)
        {
            if (!TryGetAsagTestInformation(testDetailInformation, out var asagTestInformation) || asagTestInformation == null)
            {
                return false;
            }

            // Only an exact left-ear result counts here. A both-ears test returns false, whereas
            // GetLeftEarTest returns it.
            return _asagTestObjectConverterService.Convert(asagTestInformation.Ear) == TestObject.LeftEar;
        }

        /// <inheritdoc />
        public ITestInformation GetLeftEarTest(ITestInformation testDetailInformation)
        {
            if (!TryGetAsagTestInformation(testDetailInformation, out var asagTestInformation))
            {
                return null;
            }

            // Both the left-only and the both-ears results qualify. The record itself is returned,
            // not a per-ear split.
            if (_asagTestObjectConverterService.Convert(asagTestInformation?.Ear) != TestObject.LeftEar
                && _asagTestObjectConverterService.Convert(asagTestInformation?.Ear) != TestObject.BothEars)
            {
                return null;
            }

            return asagTestInformation;
        }

        /// <inheritdoc />
        public bool IsRightEarTestAvailable(ITestInformation testDetailInformation)
        {
            if (!TryGetAsagTestInformation(testDetailInformation, out var asagTestInformation) || asagTestInformation == null)
            {
                return false;
            }

            // Only an exact right-ear result counts here. A both-ears test returns false, whereas
            // GetRightEarTest returns it.
            return _asagTestObjectConverterService.Convert(asagTestInformation.Ear) == TestObject.RightEar;
        }

        /// <inheritdoc />
        public ITestInformation GetRightEarTest(ITestInformation testDetailInformation)
        {
            if (!TryGetAsagTestInformation(testDetailInformation, out var asagTestInformation))
            {
                return null;
            }

            // Both the right-only and the both-ears results qualify. For a both-ears test this
            // returns the same object as GetLeftEarTest.
            if (_asagTestObjectConverterService.Convert(asagTestInformation?.Ear) != TestObject.RightEar
                && _asagTestObjectConverterService.Convert(asagTestInformation?.Ear) != TestObject.BothEars)
            {
                return null;
            }

            return asagTestInformation;
        }

        /// <summary>
        /// This succeeds only when the input implements IJalrovexTestInformation. A true result
        /// therefore guarantees a non-null out value, and a null input gives false.
        /// </summary>
        private bool TryGetAsagTestInformation(ITestInformation testDetailInformation, out IJalrovexTestInformation asagTestInformation)
        {
            asagTestInformation = testDetailInformation as IJalrovexTestInformation;
            if (asagTestInformation == null)
            {
                return false;
            }

            return true;
        }
    }
}
