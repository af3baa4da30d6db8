/*
 * Turns the transducer data of a test detail record into a display string by passing arrays of
 * transducer types and serial numbers to the injected transducer information service. The
 * transducer lists take precedence over the single probe fields. When neither kind of data is
 * present, no lookup happens and the result is null.
 */
using System;
using System.Linq;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Contracts.Services;
using QuareVel.Infrastructure.Annotations;
using QuareVel.TransducerManagement.Contracts.Services;

namespace QuareVel.AudiologyTestManagement.Services
{
    public class ExtractTransducerInformationService : IExtractTransducerInformationService
    {
        private readonly IProvideTransducerInformationService _transducerInformationService;

        /// <summary>
        /// The lookup service is required, so a null argument fails at construction rather than on
        /// the first Get.
        /// </summary>
        public ExtractTransducerInformationService([NotNull] IProvideTransducerInformationService transducerInformationService)
        {
            if (transducerInformationService == null)
                throw new ArgumentNullException("transducerInformationService");
            _transducerInformationService = transducerInformationService;
        }

        /// <summary>
        /// testDetailInformation is dereferenced without a check, so it must not be null.
        /// </summary>
        public string Get(ITestInformation testDetailInformation)
        {
            string transducerNameSn = null;

            if (testDetailInformation.TransducerSerialNumberList != null || testDetailInformation.TransducerTypeList != null)
            {
                // If one list is missing while the other is present, the missing one becomes an
                // empty array. The lookup therefore always receives two non-null arrays, which may
                // differ in length.
                var transducerTypeArray = testDetailInformation.TransducerTypeList?.ToArray() ?? new int[0];
                var transducerSerialNumberArray = testDetailInformation.TransducerSerialNumberList?.ToArray() ?? new long[0];

                transducerNameSn = _transducerInformationService.Get(transducerTypeArray, transducerSerialNumberArray);
            }
            else if (testDetailInformation.ProbeSerialNumber.HasValue || testDetailInformation.ProbeType.HasValue)
            {
                // Each probe value becomes a one-element array, or an empty array when absent. For
                // example, probe type 3 with no serial passes [3] and [].
                var transducerTypeArray = !testDetailInformation.ProbeType.HasValue ? new int[0] : new [] { testDetailInformation.ProbeType.Value };
                var transducerSerialNumberArray = !testDetailInformation.ProbeSerialNumber.HasValue ? new long[0] : new [] { testDetailInformation.ProbeSerialNumber.Value };

                transducerNameSn = _transducerInformationService.Get(transducerTypeArray, transducerSerialNumberArray);
            }
            return transducerNameSn;
        }
    }
}
