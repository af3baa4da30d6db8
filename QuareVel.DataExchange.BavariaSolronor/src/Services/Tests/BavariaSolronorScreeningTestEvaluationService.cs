/*
 * Classifies an audiology test as a screening by its test type alone: ABR, TEOAE or DPOAE
 * screening types count. Each check looks the type up in a fixed array, so a null test or a test
 * without a type never matches.
 */
using System;
using System.Linq;

using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Tests;

namespace QuareVel.DataExchange.BavariaSolronor.Services.Tests
{
    internal class BavariaSolronorScreeningTestEvaluationService : IEvaluateIsBavariaSolronorScreeningTestService
    {
        #region Constant and Read-Only Fields

        /// <summary>
        /// The arrays hold nullable types so that the possibly null ETestType from a
        /// null-conditional read can be passed straight to Contains.
        /// </summary>
        private readonly TestType?[] _abrScreeningTestTypes = new TestType?[] { TestType.AbrScreening, TestType.AbrScreening };
        private readonly TestType?[] _teoaeScreeningTestTypes = new TestType?[] { TestType.TeoaeScreening, TestType.TeoaeScreening };
        private readonly TestType?[] _dpoaeScreeningTestTypes = new TestType?[] { TestType.DpoaeScreening };

        #endregion

        #region Constructors

        public BavariaSolronorScreeningTestEvaluationService() { }

        #endregion

        #region IEvaluateIsBavariaSolronorScreeningTestService

        /// <summary>
        /// Returns true as soon as one of the three type checks matches, tried in the order ABR,
        /// DPOAE, TEOAE.
        /// </summary>
        public bool IsScreeningTest(AudiologyTestInformation? audiologyTestInformation) =>
            IsAbrScreeningTest(audiologyTestInformation) ||
            IsDpoaeScreeningTest(audiologyTestInformation) ||
            IsTeoaeScreeningTest(audiologyTestInformation);

        /// <summary>
        /// A null argument yields a null type, which is not in the array, so the result is false.
        /// </summary>
        public bool IsAbrScreeningTest(AudiologyTestInformation? audiologyTestInformation) =>
            _abrScreeningTestTypes.Contains(audiologyTestInformation?.ETestType);

        public bool IsTeoaeScreeningTest(AudiologyTestInformation? audiologyTestInformation) =>
            _teoaeScreeningTestTypes.Contains(audiologyTestInformation?.ETestType);

        public bool IsDpoaeScreeningTest(AudiologyTestInformation? audiologyTestInformation) =>
            _dpoaeScreeningTestTypes.Contains(audiologyTestInformation?.ETestType);

        #endregion
    }
}
