/*
 * Declares an exception that only passes a message, and optionally an inner exception, to
 * Exception's constructors.
 */
using System;

namespace QuareVel.Kernel.Extensions.JsonConfiguration
{
    public class LoadFileConfigurationException : Exception
    {
        public LoadFileConfigurationException(string message): base(message)
        {
        }

        /// <summary>
        /// Keeps the causing exception as InnerException so its details survive wrapping.
        /// </summary>
        public LoadFileConfigurationException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
