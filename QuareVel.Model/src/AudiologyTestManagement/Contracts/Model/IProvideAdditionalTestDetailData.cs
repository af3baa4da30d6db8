/*
 * Exposes a read-only Guid reference for additional test detail data.
 */
using System;

namespace QuareVel.AudiologyTestManagement.Contracts.Model
{
    public interface IProvideAdditionalTestDetailData
    {
        Guid ReferenceId { get; }
    }
}
