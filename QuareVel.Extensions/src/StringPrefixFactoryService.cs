using QuareVel.Extensions.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using System;

namespace QuareVel.Extensions.Services
{
    /// <summary>
    /// Factory to create a instance of the <see cref="IProvideStringPrefixService"/> class.
    /// </summary>
    internal class StringPrefixFactoryService : IProvideStringPrefixFactoryService
    {
        private readonly ITypeResolverService _typeResolverService;

        /// <summary>
        /// Initializes a new instance of the <see cref="StringPrefixFactoryService" /> class.
        /// </summary>
        /// <param name="typeResolverService">The type resolver service.</param>
        public StringPrefixFactoryService(ITypeResolverService typeResolverService)
        {
            _typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
        }

        /// <summary>
        /// Creates a new instance of the string prefix.
        /// </summary>
        /// <returns>A new instance of the string prefix.</returns>
        public IProvideStringPrefixService Create()
        {
            // Default: no prefix before the first item, ", " before the rest, e.g. "a, b, c".
            return Create(string.Empty, ", ");
        }

        /// <summary>
        /// Creates a new instance of the string prefix for the first element,
        /// </summary>
        /// <param name="firstPrefix">The first prefix.</param>
        /// <param name="defaultPrefix">The default prefix.</param>
        /// <returns>A new instance of the string prefix.</returns>
        public IProvideStringPrefixService Create(string firstPrefix, string defaultPrefix)
        {
            // The provider is resolved per dependency, so every Create returns its own counter.
            var result = _typeResolverService.Resolve<IProvideStringPrefixService>();
            result.FirstPrefix = firstPrefix;
            result.DefaultPrefix = defaultPrefix;
            return result;
        }
    }
}
