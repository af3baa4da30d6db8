/*
 * Loads nursery types filtered by a nullable isActive flag, either synchronously or asynchronously
 * with a cancellation token.
 */
using QuareVel.PatientManagement.Model;

namespace QuareVel.PatientManagement.Contracts.Services.NurseryTypes;

public interface ILoadNurseryTypeService
{
    IEnumerable<NurseryType> Load(bool? isActive);

    Task<IEnumerable<NurseryType>> LoadAsync(
        bool? isActive,
        CancellationToken cancellationToken);
}
