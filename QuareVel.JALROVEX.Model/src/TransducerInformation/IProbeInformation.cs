/*
 * Describes a single probe through nullable properties, so each value can be absent; ProbeType is
 * a plain Int32? rather than the ProbeType enum, so it accepts any number.
 */
using System;

namespace QuareVel.JALROVEX.Model.TransducerInformation
{
    public interface IProbeInformation
    {
        Int64? ProbeSerialNumber
        {
            get;
            set;
        }
        Int32? ProbeType
        {
            get;
            set;
        }
        Int32? ProbeCounter
        {
            get;
            set;
        }
        DateTime? ProbeCalibrationDate
        {
            get;
            set;
        }
        DateTime? ProbeNextCalibrationDate
        {
            get;
            set;
        }
    }
}
