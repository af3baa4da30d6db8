/*
 * Contract that turns a flash data container into a sequence of report text lines.
 */
using System.Collections.Generic;
using QuareVel.JALROVEX.FlashData.Internal.Contracts.Model;

namespace QuareVel.JALROVEX.FlashData.Internal.Contracts.Services
{
    internal interface ICreateFlashDataReportService
    {
        IEnumerable<string> GetFlashReport(IFlashData flashData);
    }
}
