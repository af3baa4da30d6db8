/*
 * To-do list auto-removal rules implicitly numbered 0 to 4, with AutoRemoveNone last as 4.
 */
namespace QuareVel.InstrumentManagement.Model
{
    public enum TodoListAutoremovalRule
    {
        AutoRemoveOneEarTested,
        AutoRemoveOneEarPass,
        AutoRemoveBothEarsTested,
        AutoRemoveBothEarsPass,
        AutoRemoveNone
    }
}
