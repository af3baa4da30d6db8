/*
 * Declares registering a client instrument and checking registration by device serial string, in
 * blocking and cancellable forms that report through DtoBusinessEntity.
 */
using System.Threading;
using System.Threading.Tasks;
using QuareVel.Dto;
using QuareVel.InstrumentManagement.Contracts.Model;
using QuareVel.InstrumentManagement.Model;

namespace QuareVel.InstrumentManagement.Contracts.Services;

/// <summary>
/// T is contravariant and constrained to IClient, so a service built for a base client type can be
/// used where a derived client type is expected.
/// </summary>
public interface IRegisterInstrumentService<in T>
    where T : IClient
{
    DtoBusinessEntity Register(T instrument);
    Task<DtoBusinessEntity> RegisterAsync(T instrument, CancellationToken cancellationToken);
    DtoBusinessEntity IsRegistered(string deviceSerial);
    Task<DtoBusinessEntity> IsRegisteredAsync(string deviceSerial, CancellationToken cancellationToken);
}
