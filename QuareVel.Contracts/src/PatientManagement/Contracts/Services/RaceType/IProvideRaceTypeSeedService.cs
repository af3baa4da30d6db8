/*
 * Provides seed RaceType entries for a CultureInfo argument, with no other input.
 */
using System.Globalization;
using QuareVel.PatientManagement.Model;

namespace QuareVel.PatientManagement.Contracts.Services.RaceType;

public interface IProvideRaceTypeSeedService
{
    IEnumerable<PatientManagement.Model.RaceType> Get(CultureInfo cultureInfo);
}
