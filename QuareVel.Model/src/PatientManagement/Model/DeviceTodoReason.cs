namespace QuareVel.PatientManagement.Model
{
    /// <summary>
    /// The values match PatientWorkListState: 100 to 103 are Discharged to Other, 110 to 112 are
    /// the three change paths, and 120, 121 and 201 are the device removals.
    /// </summary>
    internal enum DeviceTodoReason
    {
        /* Patient reported as discharged */
        TODO_REASON_DISCHARGED      = 100,
        /* Patient reported as deceased */
        TODO_REASON_DECEASED        = 101,
        /* Patient reported they refused treatment */
        TODO_REASON_REFUSED         = 102,
        /* Patient reported other reason */
        TODO_REASON_OTHER           = 103,
        /* Patient data has been manually changed (via patient edit) */
        TODO_REASON_VIA_PATIENT_EDIT = 110,
        /* Patient data has been changed via TODO list */
        TODO_REASON_VIA_TODO_LIST    = 111,
        /* Patient data has been changed via a "new patient" operation */
        TODO_REASON_VIA_NEW_PATIENT  = 112,
           
        /* Patient reported as 'other (auto remove after x time had passed)' */
        TODO_REASON_AUTO_REMOVE     = 120,
        /* Patient data has been changed via a "Speed Screen" operation */
        TODO_REASON_VIA_SPEED_SCREEN  = 121,
        
        TODO_REASON_VIA_INTRO_FIX = 201
    }
}
