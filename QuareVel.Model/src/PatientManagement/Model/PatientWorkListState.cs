/*
 * Plain codes, not flags, grouped into numeric bands: 100–103, 110–112, 120–121, 201 and
 * 1010–1015.
 */
namespace QuareVel.PatientManagement.Model
{
    /// <summary>
    /// Unknown and None are both 0, so they compare equal and ToString may return either.
    /// </summary>
    public enum PatientWorkListState
    {
        Unknown = 0,
        None = 0,
        Discharged = 100,
        Deceased = 101,
        Refused = 102,
        Other = 103,
        ChangedManually = 110,
        RemovedViaDeviceTodoList = 111,
        ChangedByNewPatient =  112,
        RemovedViaDeviceAutoRemove = 120,
        RemovedViaDeviceSpeedScreen = 121,
        RemovedViaDeviceIntroFix = 201,
        RemovedViaSoftwareUpdateRuleRemoveFromTodoOneEarTested = 1010,
        RemovedViaSoftwareUpdateRuleRemoveFromTodoOneEarPass = 1011,
        RemovedViaSoftwareUpdateRuleRemoveFromTodoBothEarsTested = 1012,
        RemovedViaSoftwareUpdateRuleRemoveFromTodoBothEarsPass = 1013,
        /// <summary>
        /// RemovedViaDeviceNewPatient (1014) and RemovedViaDevicePatientEdit (1015) sit in the band
        /// after the software update rules, not beside the 110–121 device codes.
        /// </summary>
        RemovedViaDeviceNewPatient = 1014,
        RemovedViaDevicePatientEdit = 1015
    }
}
