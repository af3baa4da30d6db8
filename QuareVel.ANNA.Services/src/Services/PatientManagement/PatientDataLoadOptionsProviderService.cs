/*
 * Supplies the fixed list of patient data-load choices, each pairing a display name from the model
 * resources with the option it selects: an explicit search, four automatic loads over growing time
 * spans, and loading all patients.
 */
using QuareVel.PatientManagement.Contracts.Services;
using QuareVel.PatientManagement.Model;
using QuareVel.ANNA.Services.Model;

namespace QuareVel.ANNA.Services.Services.PatientManagement
{
    internal class PatientDataLoadOptionsProviderService : IProvidePatientDataLoadOptionsService<DataLoadOption>
    {
        public IEnumerable<(string, DataLoadOption)> GetOptions()
        {
            // Hands out the same array on every call, in its declared order.
            return _options;
        }

        /// <summary>
        /// The order here is the order callers receive: search first, then widening time spans,
        /// then all patients.
        /// </summary>
        private readonly (string, DataLoadOption)[] _options =
        [
            (ModelResources.PatientDataLoadOptionsProviderService_Options_Search_Name, DataLoadOption.ExecuteSearch),
            (ModelResources.PatientDataLoadOptionsProviderService_Options_Last_24_hours_Name, DataLoadOption.AutoLoadLast24Hours),
            (ModelResources.PatientDataLoadOptionsProviderService_Options_Last_7_days_Name, DataLoadOption.AutoLoadLast7Days),
            (ModelResources.PatientDataLoadOptionsProviderService_Options_Last_30_days_Name, DataLoadOption.AutoLoadLast30Days),
            (ModelResources.PatientDataLoadOptionsProviderService_Options_Last_90_days_Name, DataLoadOption.AutoLoadLast90Days),
            (ModelResources.PatientDataLoadOptionsProviderService_Options_All_Patients_Name, DataLoadOption.AutoLoadAll)
        ];
    }
}
