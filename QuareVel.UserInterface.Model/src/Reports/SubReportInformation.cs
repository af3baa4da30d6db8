/*
 * Describes one sub-report: its paper format, how much of a page it uses, its content kind, the
 * Type that implements it and an optional detail report signature. The parameterless constructor
 * sets nothing. The full constructor checks every enum argument and the type first, so invalid
 * input throws before any property is assigned.
 */
using QuareVel.Infrastructure.Annotations;
using System;
using QuareVel.UserInterface.Model.Reports.SubReports;

 namespace QuareVel.UserInterface.Model.Reports
{
    public class SubReportInformation
    {
        public ReportPaperFormat PaperFormat { get; set; }
        public SubReportPageConsumption PageConsumption { get; set; }
        public SubReportContentType ContentType { get; set; }
        public Type SubReportType { get; set; }
        public Guid? DetailReportSignature { get; set; }

        /// <summary>
        /// Leaves SubReportType and DetailReportSignature null.
        /// </summary>
        public SubReportInformation()
        {
        }
        
        public SubReportInformation(
            ReportPaperFormat paperFormat,
            SubReportPageConsumption pageConsumption,
            SubReportContentType contentType,
            [NotNull]Type subReportType,
            Guid? detailReportSignature = null)
        {
            // Enum.IsDefined catches integers cast outside an enum's members; for example,
            // (SubReportPageConsumption)5 throws ArgumentOutOfRangeException here.
            if (!Enum.IsDefined(typeof(ReportPaperFormat), paperFormat)) throw new ArgumentOutOfRangeException("paperFormat");
            if (!Enum.IsDefined(typeof(SubReportPageConsumption), pageConsumption)) throw new ArgumentOutOfRangeException("pageConsumption");
            if (!Enum.IsDefined(typeof(SubReportContentType), contentType)) throw new ArgumentOutOfRangeException("contentType");
            if (subReportType == null) throw new ArgumentNullException("subReportType");
            
            PaperFormat = paperFormat;
            PageConsumption = pageConsumption;
            ContentType = contentType;
            SubReportType = subReportType;
            DetailReportSignature = detailReportSignature;
        }
    }

}
