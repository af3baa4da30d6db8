/*
 * Declares loading DtoContactType entries in blocking and cancellable forms; loadActiveOnly is a
 * nullable bool, so implementations must handle null besides true and false.
 */
using System.Threading;
using System.Threading.Tasks;
using QuareVel.Dto;
using QuareVel.Dto.PatientManagement;

namespace QuareVel.PatientManagement.Contracts.Services.ContactTypes;

public interface ILoadDtoContactTypeService
{
    DtoBusinessResultEntities<DtoContactType> Load(bool? loadActiveOnly);
    Task<DtoBusinessResultEntities<DtoContactType>> LoadAsync(bool? loadActiveOnly, CancellationToken cancellationToken);
}
