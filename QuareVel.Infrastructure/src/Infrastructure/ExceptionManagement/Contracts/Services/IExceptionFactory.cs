/*
 * Contract that creates exceptions of any type derived from System.Exception, either with no
 * arguments, with a message, or with a message and an inner exception. CultureOfSystemException
 * and CultureManager are both settable, so callers can swap the culture settings at run time.
 */
namespace QuareVel.Infrastructure.ExceptionManagement.Contracts.Services {
    using System;
    using System.Globalization;
    using QuareVel.Infrastructure.Culture.Contracts.Services;


    public interface IExceptionFactory {
        CultureInfo CultureOfSystemException { get; set; }

        ICultureManager CultureManager { get; set; }


        T CreateException<T>() where T : System.Exception;

        T CreateException<T>(string message) where T : System.Exception;

        T CreateException<T>(string message, Exception innerException) where T : System.Exception;
    }
}
