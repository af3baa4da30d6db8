using System;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.Extensions;
using QuareVel.Hashing.Md5.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using PATH.DataExchange.PRISARIA.England.Model;
using static QuareVel.Signatures;

namespace PATH.DataExchange.PRISARIA.England.Services.Import
{
    #region using directives

    #endregion

    /// <summary>
    /// eSP import base class
    /// </summary>
    public class S4HImportBase
    {
        /// <summary>
        /// Creates a new instance of the <see cref="S4HImportBase" /> type.
        /// </summary>
        /// <param name="logFactoryService">The logging factory service used to retrieve a logger instance.</param>
        /// <param name="dateTimeInformationService">The date and time information service instance to use.</param>
        /// <param name="md5HashService">The Md5 hashing service instance to be used.</param>
        protected S4HImportBase(
            ILogFactoryService logFactoryService,
            IProvideDateTimeInformation dateTimeInformationService,
            IProvideMd5HashComputationService md5HashService)
        {
            // The logger is used only at construction, so the factory is checked here but not
            // stored.
            if (logFactoryService == null)
                throw new ArgumentNullException(nameof(logFactoryService));

            DateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));
            _md5HashService = md5HashService ?? throw new ArgumentNullException(nameof(md5HashService));
            Logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <summary>
        /// Computes a 128-bit hash value for the specified <paramref name="text"/> and returns
        /// the 16 byte long value in the form of a <see cref="Guid" />.
        /// </summary>
        /// <param name="text">The text to compute the GUID for.</param>
        /// <returns>A <see cref="Guid"/> value.</returns>
        protected Guid GenerateGuid(string text)
        {
            return _md5HashService.GetMd5HashGuid(text);
        }

        /// <summary>
        /// Solves the age-old whitespaces question, returning the trimmed input string.
        /// </summary>
        /// <param name="text">The text that is sent to us by eSP. May be <see langword="null"/>.</param>
        /// <returns>The trimmed string or <see langword="null"/> for <see langword="null"/> input.</returns>
        protected static string S4HNormalize(string text)
        {
            // This does only trimming; the case of the text is kept. For example, " AB1 " becomes
            // "AB1", and null stays null.
            return text?.Trim();
        }

        /// <summary>
        /// Formats the given resource template string containing a placeholder for the <see cref="Exception"/>
        /// error message. If a message template is present it will be formatted using the error message.
        /// If no message template is present the error message alone will be returned.
        /// </summary>
        /// <param name="message">The message to format or <see langword="null"/>.</param>
        /// <param name="e">The <see cref="Exception"/> from which to take the exception message. Must not be <see langword="null"/>.</param>
        /// <returns>The formatted string or in case of no message template present the exception message.</returns>
        internal static string FormatWithException(string message, Exception e)
        {
            // A null template falls back to "{0}", which yields the bare exception message. A
            // non-null template whose placeholders do not match makes string.Format throw a
            // FormatException.
            return string.Format(message ?? "{0}", e.Message);
        }

        /// <summary>
        /// The logging service.
        /// </summary>
        protected readonly ILogger Logger;

        /// <summary>
        /// The date/time service.
        /// </summary>
        protected readonly IProvideDateTimeInformation DateTimeInformationService;

        #region fields

        private readonly IProvideMd5HashComputationService _md5HashService;
        #endregion
    }
}
