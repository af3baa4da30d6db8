/*
 * Declares a sequence of display strings paired with values of type T.
 */
using System.Collections.Generic;

namespace QuareVel.PatientManagement.Contracts.Services;

public interface IProvidePatientDataLoadOptionsService<T>
{
    IEnumerable<(string optionToDisplay, T value)> GetOptions();
}
