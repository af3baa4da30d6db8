using QuareVel.Extensions.Contracts.Services;

namespace QuareVel.Extensions.Services
{
    /// <summary>
    /// Provides a state-full string prefix.
    /// </summary>
    internal class StringPrefixProviderService : IProvideStringPrefixService
    {
        private int _calls;

        /// <summary>
        /// Gets or sets the first prefix.
        /// </summary>
        /// <value>The first prefix.</value>
        public string FirstPrefix { private get; set; }

        /// <summary>
        /// Gets or sets the default prefix.
        /// </summary>
        /// <value>The default prefix.</value>
        public string DefaultPrefix { private get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="StringPrefixProviderService" /> class.
        /// </summary>
        public StringPrefixProviderService()
        {
            _calls = 0;
        }

        /// <summary>
        /// Gets the next prefix
        /// </summary>
        /// <returns>A new string prefix</returns>
        public string Get()
        {
            // The post-increment makes only the very first call after creation or Reset return
            // FirstPrefix.
            if (_calls++ != 0)
            {
                return DefaultPrefix;
            }

            return FirstPrefix;
        }

        /// <summary>
        /// Resets this instance. After that the next call of the <see cref="Get"/> method will return the first prefix.
        /// </summary>
        public void Reset()
        {
            _calls = 0;
        }
    }
}
