namespace QuareVel.ANNA.UserInterface.Views.Contracts
{
    /// <summary>
    /// The database login window, shown before the data stores are opened.
    /// </summary>
    public interface IDbLoginView
    {
    }
}
