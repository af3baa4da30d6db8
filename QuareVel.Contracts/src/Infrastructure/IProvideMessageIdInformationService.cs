/*
 * Exposes a category Guid and maps a nullable message id to text or a given default.
 */
using System;

namespace QuareVel.Infrastructure
{
    public interface IProvideMessageIdInformationService
    {
        Guid MessageCategoryId { get; }

        string GetMessageTextOrDefault(Guid? messageId, string defaultMessage = null);
    }
}
