namespace QuareVel.UserInterface.Model.Reports.SubReports
{
    using System;

    /// <summary>
    /// Aggregates all necessary information about a sub-report.
    /// This type always accompanies a <see cref="Report"/> class when this sub-report is to be generated.
    /// </summary>
    public class SubReportInformation
    {
        /// <summary>
        /// Gets or sets the consumed paper format of this sub-report.
        /// </summary>
        /// <remarks>Sub-reports will be placed onto the top report in an arbitrary order, 
        /// but still beginning at the top of every report page.
        /// The paper format identifies every sub-report's boundaries on the final printed or exported report.</remarks>
        public ReportPaperFormat PaperFormat { get; set; }

        /// <summary>
        /// Gets or sets relative page consumption of this sub-report.
        /// Complementatively to <see cref="PaperFormat"/>, the sub-report's paper format,
        /// the page consumption defines <b>how much of the paper</b> is actually taken by the sub-report. 
        /// </summary>
        public SubReportPageConsumption PageConsumption { get; set; }

        /// <summary>
        /// Gets or sets the content type of this report.
        /// The content type aids orderly report configuration by providing auxiliary metadata about the actual report's content.
        /// </summary>
        public SubReportContentType ContentType { get; set; }

        /// <summary>
        /// Gets or sets the type of the sub-report.
        /// Note that a strict interface convention must be followed in the implementation of this type.
        /// </summary>
        /// <remarks><see cref="SubReport"/> inherits from <see cref="ReportPage"/> and requires all associated mechanisms.
        /// The behaviour of sub-reports is defined in <see cref="SubReport"/>.
        /// Since <see cref="Report"/> already defines the behaviour required for a top report,
        /// <i>the sub-reports must derive from <see cref="SubReport"/>!</i>
        /// </remarks>
        public Type SubReportType { get; set; }

        /// <summary>
        /// Gets or sets an optional signature that can be utilised
        /// to detail the content of a sub-report
        /// when that sub-report encapsulates a <see cref="Report"/> itself.
        /// </summary>
        /// <remarks>Think of the process report that is placed on the final report
        /// as a sub-report.
        /// That same process report
        /// could be the summary report,
        /// or the detail report.
        /// Since it is placed on the final report twice,
        /// an implementing report can use this value
        /// to decide upon its content without changing the signature of the report.
        /// </remarks>
        public Guid? DetailReportSignature { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SubReportInformation"/> class.
        /// </summary>
        public SubReportInformation()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SubReportInformation"/> class.
        /// </summary>
        /// <param name="paperFormat">The paper format to be consumed.</param>
        /// <param name="pageConsumption">The amount of paper consumed.</param>
        /// <param name="contentType">The general content type of the sub-report.</param>
        /// <param name="subReportType">The type of the actual report.</param>
        /// <param name="detailReportSignature">An optional signature passed to sub-reports that encapsulate themselves a <see cref="Report"/>.</param>
        public SubReportInformation(
            ReportPaperFormat paperFormat,
            SubReportPageConsumption pageConsumption,
            SubReportContentType contentType,
            Type subReportType,
            Guid? detailReportSignature = null)
        {
            // Enum.IsDefined refuses integers cast to the enum that name no member, so
            // (ReportPaperFormat)7 throws here.
            if (!Enum.IsDefined(typeof(ReportPaperFormat), paperFormat))
            {
                throw new ArgumentOutOfRangeException(nameof(paperFormat));
            }

            // The default value None is defined and therefore passes this check.
            if (!Enum.IsDefined(typeof(SubReportPageConsumption), pageConsumption))
            {
                throw new ArgumentOutOfRangeException(nameof(pageConsumption));
            }

            // Content types are sparse numbers, for example 10 to 12 and 20 to 22, so a value such
            // as 13 is refused here.
            if (!Enum.IsDefined(typeof(SubReportContentType), contentType))
            {
                throw new ArgumentOutOfRangeException(nameof(contentType));
            }

            // Only null is refused; the constructor does not check that the type derives from the
            // sub-report base class.
            if (subReportType == null)
            {
                throw new ArgumentNullException(nameof(subReportType));
            }

            PaperFormat = paperFormat;
            PageConsumption = pageConsumption;
            ContentType = contentType;
            SubReportType = subReportType;
            // A null signature is valid and means the sub-report gets no detail signature.
            DetailReportSignature = detailReportSignature;
        }
    }
}
