/*
 * Builds report parameters from a name and a typed value, using the name as the description as
 * well.
 */
using System;
using QuareVel.UserInterface.Contracts.Reports.Services;
using QuareVel.UserInterface.Model.Reports;

namespace QuareVel.UserInterface.Reports.Services
{
    internal class ReportParameterCreationService : ICreateReportParameterService
    {
        public ReportParameter Create<T>(string name, T value)
        {
            // An empty name also throws ArgumentNullException, not ArgumentException.
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException(nameof(name));
            }

            return new ReportParameter
            {
                Name = name,
                Description = name,
                Value = value,
                Type = typeof(T),
            };
        }
    }
}
