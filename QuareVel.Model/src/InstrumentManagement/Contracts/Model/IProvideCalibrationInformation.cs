/*
 * The last and next service dates of an instrument, each of them nullable.
 */
using System;

namespace QuareVel.InstrumentManagement.Contracts.Model
{
    public interface IProvideCalibrationInformation
    {
        DateTime? LastServiceDate { get; set; }
        DateTime? NextServiceDate { get; set; }
    }
}
