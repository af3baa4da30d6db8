/*
 * Converts NICU status between the patient model and the exchange NICUStatusType. Outbound
 * conversion maps No and Yes through a two-entry map. Any other status returns false with an Empty
 * pair that is set directly in code, not taken from the map. Inbound conversion matches only the
 * Value and throws on a null object.
 */
using System;
using System.Collections.Generic;

using QuareVel.DataExchange.Audble.Contracts.Services.Converter;
using QuareVel.DataExchange.Audble.Model.Version2_0;

using pathmanagementmodel = QuareVel.PatientManagement.Model;


namespace QuareVel.DataExchange.Audble.Services.Converter
{
    internal class AudbleNicuStatusConverterService : IConvertAudbleNicuStatusService
    {
        /// <summary>
        /// The tuple names in the constructed dictionary differ from the field's names. C# tuple
        /// names are not part of the type, so reads go through nicuStatusId and nicuStatusValue.
        /// </summary>
        private readonly Dictionary<pathmanagementmodel.NicuStatus, (NICUStatusId nicuStatusId, NICUStatusValue nicuStatusValue)> _pathToAudbleMap = new Dictionary<pathmanagementmodel.NicuStatus, (NICUStatusId audbleNicuStatusId, NICUStatusValue audbleNicuStatusValue)>
        {
            {
                pathmanagementmodel.NicuStatus.No,
                (NICUStatusId.Item272, NICUStatusValue.No)
            },
            {
                pathmanagementmodel.NicuStatus.Yes,
                (NICUStatusId.Item273, NICUStatusValue.Yes)
            }
        };


        public (bool, NICUStatusType) TryConvertToAudble(pathmanagementmodel.NicuStatus? pathNicuStatus)
        {
            var audbleNicuStatus = new NICUStatusType
            {
                id = NICUStatusId.Item270,
                Value = NICUStatusValue.Empty
            };

            if (!pathNicuStatus.HasValue)
            {
                return (false, audbleNicuStatus);
            }

            if (_pathToAudbleMap.ContainsKey(pathNicuStatus.Value))
            {
                audbleNicuStatus.id = _pathToAudbleMap[pathNicuStatus.Value].nicuStatusId;
                audbleNicuStatus.Value = _pathToAudbleMap[pathNicuStatus.Value].nicuStatusValue;

                return (true, audbleNicuStatus);
            }

            // An unmapped status returns the same Empty pair as a null one.
            return (false, audbleNicuStatus);
        }


        public (bool, pathmanagementmodel.NicuStatus?) TryConvert(NICUStatusType audbleNicuStatus)
        {
            if (audbleNicuStatus == null)
            {
                throw new ArgumentNullException(nameof(audbleNicuStatus));
            }

            // An inbound Empty, or any Value other than No and Yes, gives false with a null
            // status, so Empty is not read back as any model value.
            return audbleNicuStatus.Value switch
            {
                NICUStatusValue.No => (true, pathmanagementmodel.NicuStatus.No),
                NICUStatusValue.Yes => (true, pathmanagementmodel.NicuStatus.Yes),
                _ => (false, null),
            };
        }
    }
}
