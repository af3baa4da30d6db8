/*
 * The current user's optional Guid identifier and their name.
 */
using System;

namespace QuareVel.InstrumentManagement.Contracts.Model
{
    public interface IProvideLoginInformation
    {
        Guid? CurrentUserId { get; set; }
        string CurrentUserName { get; set; }
    }
}
