namespace QuareVel.ComponentManagement
{
    /// <summary>
    /// Provides the name of the specified component.
    /// </summary>
    public interface IProvideComponentNameService
    {
        /// <summary>
        /// Get the name of the identified component.
        /// </summary>
        /// <param name="componentId">Component's identifier</param>
        /// <returns>The name of the component.</returns>
        string Get(Guid componentId);
    }
}
