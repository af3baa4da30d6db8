/*
 * Exception that carries a message and, through the second constructor, the underlying exception
 * that caused the failure.
 */
using System;

namespace QuareVel.Configuration.Contracts.Model;

public class LoadFileConfigurationException : Exception
{
    public LoadFileConfigurationException(string message) : base(message)
    {
    }

    public LoadFileConfigurationException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
