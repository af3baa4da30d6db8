/*
 * Carries the signed-in user's id, login name, full name, language and an untyped entity, all set
 * through the constructor.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace QuareVel.UserManagement.Model
{
    public class LoggedInUserData
    {
        #region constructor

        public Guid Id { get; set; }

        public string LoginName { get; set; }

        public string FullName { get; set; }

        /// <summary>
        /// Typed as object, so readers must cast it to whatever was passed in.
        /// </summary>
        public object Entity { get; set; }

        public string Language { get; set; }

        public LoggedInUserData(Guid id, string loginName, string fullName, object entity, string language)
        {
            Id = id;
            LoginName = loginName;
            FullName = fullName;
            Entity = entity;
            Language = language;
        }

        #endregion
    }
}
