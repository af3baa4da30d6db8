namespace QuareVel.ANNA.Modules.Contracts.Common;

/// <summary>
/// Implemented by the data context of a module view, which asks it before the module is left.
/// </summary>
public interface IProvideCanLeaveModule
{
    bool TryLeave();

    void SetIsActive(bool isActive);
}
