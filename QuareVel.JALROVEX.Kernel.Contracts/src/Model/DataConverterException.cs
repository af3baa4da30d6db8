/*
 * An Exception subclass with the usual three constructors: empty, message only, or message plus
 * the inner exception that caused it.
 */
using System;

namespace QuareVel.JALROVEX.Kernel.Contracts.Model;

public class DataConverterException : Exception
{
    public DataConverterException()
    {
    }

    public DataConverterException(string message)
        : base(message)
    {
    }

    public DataConverterException(string message, Exception inner)
        : base(message, inner)
    {
    }
}
