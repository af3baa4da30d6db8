/*
 * Patient management kinds: locally managed is 0, tracking system managed is 1.
 */
namespace QuareVel.PatientManagement.Model
{
    public enum PatientType
    {
        ManagedLocally = 0,
        ManagedByTrackingSystem = 1
    }
}
