/*
 * Holds one test-information row as strings and a nullable date. Each property carries a
 * DisplayName caption that TypeDescriptor-based tools show instead of the property name. Both
 * sub-reports give this type to their binding source as its design-time schema.
 */
using System;
using System.ComponentModel;

namespace QuareVel.UserInterface.SubReports.WithDevExpress.AudiologyTests.Common
{
    public class CommonTestInformationUiData
    {
        [DisplayName("Common Test Name")]
        public string CommonTestName { get; set; }

        [DisplayName("Date")]
        public DateTime? TestDate { get; set; }

        [DisplayName("Ear")]
        public string Ear { get; set; }

        [DisplayName("CommonResult")]
        public string CommonTestResult { get; set; }

        [DisplayName("DetailResult")]
        public string DetailTestResult { get; set; }

        [DisplayName("Instrument")]
        public string Instrument { get; set; }

        [DisplayName("Transducer")]
        public string Transducer { get; set; }

        [DisplayName("Examiner")]
        public string User { get; set; }
    }
}
