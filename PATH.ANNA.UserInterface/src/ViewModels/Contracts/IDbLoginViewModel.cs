namespace QuareVel.ANNA.UserInterface.ViewModels.Contracts
{
    /// <summary>
    /// The view model of the database login window.
    /// </summary>
    public interface IDbLoginViewModel
    {
    }
}
