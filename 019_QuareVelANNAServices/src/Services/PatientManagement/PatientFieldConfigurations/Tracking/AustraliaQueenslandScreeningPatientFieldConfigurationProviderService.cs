using QuareVel.Infrastructure.FieldConfigurations;
using QuareVel.PatientManagement.Contracts.Services.FieldConfigurations.Tracking;
using QuareVel.PatientManagement.Contracts.Services.ResourceTranslations;
using QuareVel.PatientManagement.Model.FieldConfigurations;
using static QuareVel.Infrastructure.FieldConfigurations.FieldPresenceType;
using static QuareVel.PatientManagement.Model.FieldConfigurations.PatientFieldNumber;
using static QuareVel.PatientManagement.Model.FieldConfigurations.PatientFieldNumberGroup;

namespace QuareVel.ANNA.Services.Services.PatientManagement.PatientFieldConfigurations.Tracking
{
    /// <summary>
    /// This class implements the tracking provider interface for one regional screening registry.
    /// It adds no behaviour beyond the fixed field table returned by Get, so changing what this
    /// registry requires means editing that table.
    /// </summary>
    internal class AustraliaQueenslandScreeningPatientFieldConfigurationProviderService : PatientFieldConfigurationSetBaseService, IProvideTrackingPatientFieldConfigurationSetService
    {
        /// <summary>
        /// The translation service is passed straight to the base class. The base class uses it
        /// when GetPatientField, GetMotherField and GetCaregiverField build each entry, so this
        /// class keeps no state of its own.
        /// </summary>
        public AustraliaQueenslandScreeningPatientFieldConfigurationProviderService(ITranslatePatientFieldNumberToNameService fieldNumberToDisplayNameTranslationService) : base(fieldNumberToDisplayNameTranslationService) { }

        /// <summary>
        /// Each field number should appear once in the list. Every entry gives a field a presence
        /// of ReadOnly, Optional, Mandatory or Hidden. Most fields in this set are Hidden, and the
        /// few that stay visible are the only ones shown and required during data entry and export
        /// for this registry.
        /// </summary>
        public TrackingPatientFieldConfigurationSet Get()
        {
            // The list is built fresh on every call to Get, so a caller that edits the returned
            // set never affects later calls. Entries follow the page and section order of the
            // entry form, which explains the gap from page 2 to page 4 and why numbers within a
            // section are not sorted. For example, Patient2005 sits after Patient2001, and
            // Mother2103 comes after Mother2115.
            var fieldConfigList = new List<FieldConfiguration<PatientFieldNumber, PatientFieldNumberGroup>>
            {
                #region Patient Information
                // Page: 1

                // Section: Child

                GetPatientField(Patient1000, ReadOnly),
                GetPatientField(Patient1002, Optional),
                GetPatientField(Patient2000, Mandatory),
                GetPatientField(Patient2002, Mandatory),
                GetPatientField(Patient2001, Optional),
                GetPatientField(Patient2005, Hidden),
                GetPatientField(Patient2006, Hidden),
                GetPatientField(Patient2008, Mandatory),
                GetPatientField(Patient2004, Mandatory),
                GetPatientField(Patient2052, Hidden),

                // Section: Child Hospital Details

                GetPatientField(Patient1034, Hidden),
                GetPatientField(Patient2011, Hidden),
                GetPatientField(Patient2009, Hidden),
                GetPatientField(Patient2010, Hidden),
                GetPatientField(Patient1005, Hidden),
                GetPatientField(Patient1007, Hidden),
                GetPatientField(Patient1008, Hidden),
                GetPatientField(Patient1033, Mandatory),
                GetPatientField(Patient2014, Hidden),
                GetPatientField(Patient1009, Hidden),
                GetPatientField(Patient1001, Hidden),
                GetPatientField(Patient1032, Hidden),
                GetPatientField(Patient1003, Hidden),
                GetPatientField(Patient1004, Hidden),
                GetPatientField(Patient1010, Hidden),
                GetPatientField(Patient1011, Hidden),
                GetPatientField(Patient1012, Hidden),
                GetPatientField(Patient1013, Hidden),
                GetPatientField(Patient1014, Hidden),
                GetPatientField(Patient1015, Hidden),
                GetPatientField(Patient1016, Hidden),
                GetPatientField(Patient1029, Hidden),
                GetPatientField(Patient1030, Hidden),
                GetPatientField(Patient1031, Hidden),
                GetPatientField(Patient2003, Hidden),
                GetPatientField(Patient2007, Hidden),

                // Section: Child Contact Details

                GetPatientField(Patient2012, Hidden),
                GetPatientField(Patient2013, Hidden),
                GetPatientField(Patient2016, Hidden),
                GetPatientField(Patient2027, Hidden),
                GetPatientField(Patient2017, Hidden),
                GetPatientField(Patient2018, Hidden),
                GetPatientField(Patient2019, Hidden),
                GetPatientField(Patient2020, Hidden),
                GetPatientField(Patient2021, Hidden),
                GetPatientField(Patient2022, Hidden),
                GetPatientField(Patient2023, Hidden),
                GetPatientField(Patient2024, Hidden),
                GetPatientField(Patient2025, Hidden),
                GetPatientField(Patient2026, Hidden),

                // Section: Child Address

                GetPatientField(Patient2031, Hidden),
                GetPatientField(Patient2038, Hidden),
                GetPatientField(Patient2040, Hidden),
                GetPatientField(Patient2041, Hidden),
                GetPatientField(Patient2042, Hidden),
                GetPatientField(Patient2043, Hidden),
                GetPatientField(Patient2044, Hidden),
                GetPatientField(Patient2045, Hidden),
                GetPatientField(Patient2046, Hidden),
                GetPatientField(Patient2049, Hidden),
                GetPatientField(Patient2050, Hidden),
                GetPatientField(Patient2051, Hidden),

                // Page: 2

                // Section: Mother

                GetMotherField(Mother2100, Mandatory),
                GetMotherField(Mother2101, Mandatory),
                GetMotherField(Mother2102, Mandatory),
                GetMotherField(Mother2104, Hidden),
                GetMotherField(Mother2105, Hidden),
                GetMotherField(Mother2106, Hidden),
                GetMotherField(Mother2153, Hidden),
                GetMotherField(Mother2107, Mandatory),
                GetMotherField(Mother2112, Mandatory),
                GetMotherField(Mother2113, Mandatory),
                GetMotherField(Mother2114, Mandatory),
                GetMotherField(Mother2152, Hidden),
                GetMotherField(Mother2127, Mandatory),
                GetMotherField(Mother2130, Mandatory),
                GetMotherField(Mother2132, Mandatory),
                GetMotherField(Mother2133, Mandatory),
                GetMotherField(Mother2134, Mandatory),
                GetMotherField(Mother2135, Mandatory),
                GetMotherField(Mother2136, Mandatory),
                GetMotherField(Mother2137, Mandatory),
                GetMotherField(Mother2138, Mandatory),
                GetMotherField(Mother2115, Mandatory),
                GetMotherField(Mother2103, Hidden),
                GetMotherField(Mother2108, Hidden),
                GetMotherField(Mother2109, Hidden),
                GetMotherField(Mother2110, Hidden),
                GetMotherField(Mother2111, Hidden),
                GetMotherField(Mother2116, Hidden),
                GetMotherField(Mother2117, Hidden),
                GetMotherField(Mother2118, Hidden),
                GetMotherField(Mother2119, Hidden),
                GetMotherField(Mother2120, Hidden),
                GetMotherField(Mother2121, Hidden),
                GetMotherField(Mother2122, Hidden),
                GetMotherField(Mother2123, Hidden),
                GetMotherField(Mother2124, Hidden),
                GetMotherField(Mother2125, Hidden),
                GetMotherField(Mother2126, Hidden),
                GetMotherField(Mother2131, Hidden),
                GetMotherField(Mother2139, Hidden),
                GetMotherField(Mother2140, Hidden),
                GetMotherField(Mother2141, Hidden),
                GetMotherField(Mother2142, Hidden),
                GetMotherField(Mother2143, Hidden),
                GetMotherField(Mother2144, Hidden),
                GetMotherField(Mother2145, Hidden),
                GetMotherField(Mother2146, Hidden),
                GetMotherField(Mother2147, Hidden),
                GetMotherField(Mother2148, Hidden),
                GetMotherField(Mother2149, Hidden),
                GetMotherField(Mother2150, Hidden),
                GetMotherField(Mother2151, Hidden),

                // Section: Caregiver

                GetCaregiverField(Caregiver2200, Mandatory),
                GetCaregiverField(Caregiver2201, Mandatory),
                GetCaregiverField(Caregiver2202, Mandatory),
                GetCaregiverField(Caregiver2204, Mandatory),
                GetCaregiverField(Caregiver2205, Mandatory),
                GetCaregiverField(Caregiver2206, Mandatory),
                GetCaregiverField(Caregiver2208, Mandatory),
                GetCaregiverField(Caregiver2212, Mandatory),
                GetCaregiverField(Caregiver2213, Mandatory),
                GetCaregiverField(Caregiver2214, Mandatory),
                GetCaregiverField(Caregiver2252, Hidden),
                GetCaregiverField(Caregiver2215, Mandatory),
                GetCaregiverField(Caregiver2227, Mandatory),
                GetCaregiverField(Caregiver2230, Mandatory),
                GetCaregiverField(Caregiver2232, Mandatory),
                GetCaregiverField(Caregiver2233, Mandatory),
                GetCaregiverField(Caregiver2234, Mandatory),
                GetCaregiverField(Caregiver2235, Mandatory),
                GetCaregiverField(Caregiver2236, Mandatory),
                GetCaregiverField(Caregiver2237, Mandatory),
                GetCaregiverField(Caregiver2238, Mandatory),
                GetCaregiverField(Caregiver2239, Mandatory),
                GetCaregiverField(Caregiver2203, Hidden),
                GetCaregiverField(Caregiver2209, Hidden),
                GetCaregiverField(Caregiver2210, Hidden),
                GetCaregiverField(Caregiver2211, Hidden),
                GetCaregiverField(Caregiver2216, Hidden),
                GetCaregiverField(Caregiver2217, Hidden),
                GetCaregiverField(Caregiver2218, Hidden),
                GetCaregiverField(Caregiver2219, Hidden),
                GetCaregiverField(Caregiver2220, Hidden),
                GetCaregiverField(Caregiver2221, Hidden),
                GetCaregiverField(Caregiver2222, Hidden),
                GetCaregiverField(Caregiver2223, Hidden),
                GetCaregiverField(Caregiver2224, Hidden),
                GetCaregiverField(Caregiver2225, Hidden),
                GetCaregiverField(Caregiver2226, Hidden),
                GetCaregiverField(Caregiver2231, Hidden),
                GetCaregiverField(Caregiver2240, Hidden),
                GetCaregiverField(Caregiver2241, Hidden),
                GetCaregiverField(Caregiver2242, Hidden),
                GetCaregiverField(Caregiver2243, Hidden),
                GetCaregiverField(Caregiver2244, Hidden),
                GetCaregiverField(Caregiver2245, Hidden),
                GetCaregiverField(Caregiver2246, Hidden),
                GetCaregiverField(Caregiver2247, Hidden),
                GetCaregiverField(Caregiver2248, Hidden),
                GetCaregiverField(Caregiver2249, Hidden),
                GetCaregiverField(Caregiver2250, Hidden),
                GetCaregiverField(Caregiver2251, Hidden),

                // Page: 4

                // Section: Hospital Discharge in Final Birth Admission

                GetPatientField(Patient1017, Mandatory),
                GetPatientField(Patient1018, Mandatory),
                GetPatientField(Patient1019, Mandatory),
                GetPatientField(Patient1020, Mandatory),
                GetPatientField(Patient1021, Hidden),
                GetPatientField(Patient1022, Hidden),
                GetPatientField(Patient1023, Hidden),
                GetPatientField(Patient1024, Hidden),
                GetPatientField(Patient1025, Hidden),
                GetPatientField(Patient1026, Hidden),
                GetPatientField(Patient1035, Hidden),
                GetPatientField(Patient1036, Hidden),
                GetPatientField(Patient1037, Hidden),
                GetPatientField(Patient1038, Hidden),
                GetPatientField(Patient1039, Hidden)

                #endregion

                        };

            // Signatures.TrackingSystemAustraliaQueensland keys this whole set for one registry,
            // so the signature and the entries in the list must change together. Reusing another
            // registry's signature here would hand its consumers this registry's field rules.
            return new() { FieldConfigurationSetSignature = Signatures.TrackingSystemAustraliaQueensland, FieldConfigurations = fieldConfigList };
        }
    }
}
