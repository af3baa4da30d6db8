/*
 * Declares loading instrument records combined with their users and facilities, either all of them
 * or narrowed by a DtoInstrumentLoadFilter, each in blocking and cancellable task forms.
 */
using System.Threading;
using System.Threading.Tasks;
using QuareVel.Dto;
using QuareVel.Dto.InstrumentManagement;
using QuareVel.InstrumentManagement.Model;

namespace QuareVel.InstrumentManagement.Contracts.Services;

public interface ILoadInstrumentListService
{
    DtoBusinessResultEntities<DtoInstrumentUsersAndFacilitiesLoadResult> Load();
    Task<DtoBusinessResultEntities<DtoInstrumentUsersAndFacilitiesLoadResult>> LoadAsync(CancellationToken cancellationToken);

    /// <summary>
    /// The filtered variant returns the same result type as Load, so callers can handle both paths
    /// with one code path.
    /// </summary>
    DtoBusinessResultEntities<DtoInstrumentUsersAndFacilitiesLoadResult> LoadByFilter(DtoInstrumentLoadFilter loadFilter);
    Task<DtoBusinessResultEntities<DtoInstrumentUsersAndFacilitiesLoadResult>> LoadByFilterAsync(DtoInstrumentLoadFilter loadFilter, CancellationToken cancellationToken);
}
