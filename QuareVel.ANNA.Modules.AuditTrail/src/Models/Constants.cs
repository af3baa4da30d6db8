/*
 * Holds the logger name shared by the audit trail module.
 */
using System;

using QuareVel.AuditTrail.Contracts.Model;

namespace QuareVel.ANNA.Modules.AuditTrail.Models
{
    internal class Constants
    {

        public static readonly String LoggerName = "AuditTrail";
    }
}
