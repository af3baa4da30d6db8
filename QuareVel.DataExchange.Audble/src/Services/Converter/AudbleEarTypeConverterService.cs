/*
 * Maps the tested ear or ears onto the exchange EarType, which holds an id and a Value. The None
 * entry is read first to build a fallback, so that entry must stay in the map or every call throws
 * KeyNotFoundException. A null or unmapped test object returns false with that fallback.
 */
using System.Collections.Generic;
using QuareVel.DataExchange.Audble.Contracts.Services.Converter;
using QuareVel.DataExchange.Audble.Model.Version2_0;
using audiologytestmanagement = QuareVel.AudiologyTestManagement;

namespace QuareVel.DataExchange.Audble.Services.Converter
{
    internal class AudbleEarTypeConverterService : IConvertAudbleEarTypeService
    {
        private readonly Dictionary<audiologytestmanagement.Model.Enums.TestObject, (EarId earId, EarValue earValue)> _pathToAudble = new Dictionary<audiologytestmanagement.Model.Enums.TestObject, (EarId earId, EarValue earValue)>
        {
            {
                audiologytestmanagement.Model.Enums.TestObject.None,
                (EarId.Item10, EarValue.Empty)
            },
            {
                audiologytestmanagement.Model.Enums.TestObject.LeftEar,
                (EarId.Item11, EarValue.Left)
            },
            {
                audiologytestmanagement.Model.Enums.TestObject.RightEar,
                (EarId.Item12, EarValue.Right)
            },
            {
                audiologytestmanagement.Model.Enums.TestObject.BothEars,
                (EarId.Item13, EarValue.Both)
            }
        };

        public (bool, EarType) TryConvert(audiologytestmanagement.Model.Enums.TestObject? testObject)
        {
            // The object is built before the check so that the failure path returns a complete
            // EarType instead of null.
            var audblEarType = new EarType
            {
                id = _pathToAudble[audiologytestmanagement.Model.Enums.TestObject.None].earId,
                Value = _pathToAudble[audiologytestmanagement.Model.Enums.TestObject.None].earValue
            };

            if (!testObject.HasValue || !_pathToAudble.ContainsKey(testObject.Value))
            {
                return (false, audblEarType);
            }

            // BothEars, for instance, becomes Item13 with Both, and the flag is true.
            audblEarType.id = _pathToAudble[testObject.Value].earId;
            audblEarType.Value = _pathToAudble[testObject.Value].earValue;
            return (true, audblEarType);
        }
    }
}
