namespace QuareVel.DataAccessLayer.Tsql.PatientManagement.Services
{
    /// <summary>
    /// Argument checks called as <c>value.ArgumentNullException(nameof(value))</c>.
    /// </summary>
    internal static class ArgumentExtensions
    {
        /// <summary>
        /// Throws an <see cref="System.ArgumentNullException"/> for <paramref name="parameterName"/> when <paramref name="value"/> is <see langword="null"/>.
        /// </summary>
        public static void ArgumentNullException(this object? value, string parameterName)
        {
            if (value is null)
            {
                throw new System.ArgumentNullException(parameterName);
            }
        }
    }
}
