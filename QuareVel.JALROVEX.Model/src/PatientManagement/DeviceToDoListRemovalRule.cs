namespace QuareVel.JALROVEX.Model.PatientManagement
{
    /// <summary>
    /// These values are stored as numbers, so the existing ones must not be renumbered.
    /// AUTO_TODO_NONE turns off automatic removal entirely.
    /// </summary>
    public enum DeviceToDoListRemovalRule
    {
        /* one side need to be tested */
        AUTO_TODO_ONE_TESTED                           = 0,
        /* one side need be passed */
        AUTO_TODO_ONE_PASS                             = 1,
        /* both side need to be tested */
        AUTO_TODO_BOTH_TESTED                          = 2,
        /* both side need to be passed */
        AUTO_TODO_BOTH_PASS                            = 3,
        /* none, won't auto remove the to do */
        AUTO_TODO_NONE                                 = 4,
    }
}
