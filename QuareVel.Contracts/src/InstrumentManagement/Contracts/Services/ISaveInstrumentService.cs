/*
 * Declares adding and updating an Instrument, either alone or together with its user associations,
 * facility associations, Algo common settings and QScreen configuration settings. Each of the four
 * operations exists as a blocking call and as a task form that adds a CancellationToken as its
 * last argument. Every one of them reports its outcome as a DtoBusinessEntity.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.Dto;
using QuareVel.InstrumentManagement.Model;
using QuareVel.InstrumentManagement.Model.Platform.Algo;
using QuareVel.InstrumentManagement.Model.Platform.QScreen;

namespace QuareVel.InstrumentManagement.Contracts.Services;

/// <summary>
/// Support for saving a medical device
/// </summary>
public interface ISaveInstrumentService
{
    /// <summary>
    /// The short form takes only the Instrument; association lists and settings objects are not
    /// passed here.
    /// </summary>
    DtoBusinessEntity AddInstrument(Instrument instrument);
    Task<DtoBusinessEntity> AddInstrumentAsync(Instrument instrument, CancellationToken cancellationToken);
    /// <summary>
    /// This overload carries the associations and both platform settings objects alongside the
    /// Instrument in a single call.
    /// </summary>
    DtoBusinessEntity AddInstrument(Instrument instrument, 
        IEnumerable<InstrumentUserAssociation> instrumentUserAssociations, 
        IEnumerable<InstrumentFacilityAssociation> instrumentFacilityAssociations,
        AlgoCommonSettings algoCommonSettings,
        QScreenConfigurationSettings qScreenConfigurationSettings);

    Task<DtoBusinessEntity> AddInstrumentAsync(Instrument instrument, 
        IEnumerable<InstrumentUserAssociation> instrumentUserAssociations, 
        IEnumerable<InstrumentFacilityAssociation> instrumentFacilityAssociations,
        AlgoCommonSettings algoCommonSettings,
        QScreenConfigurationSettings qScreenConfigurationSettings,
        CancellationToken cancellationToken);


    DtoBusinessEntity UpdateInstrument(Instrument instrument);
    Task<DtoBusinessEntity> UpdateInstrumentAsync(Instrument instrument, CancellationToken cancellationToken);
    /// <summary>
    /// Mirrors the extended add overload in parameter order, so the same arguments serve for both
    /// add and update.
    /// </summary>
    DtoBusinessEntity UpdateInstrument(Instrument instrument, 
        IEnumerable<InstrumentUserAssociation> instrumentUserAssociations, 
        IEnumerable<InstrumentFacilityAssociation> instrumentFacilityAssociations,
        AlgoCommonSettings algoCommonSettings,
        QScreenConfigurationSettings qScreenConfigurationSettings);
    Task<DtoBusinessEntity> UpdateInstrumentAsync(Instrument instrument, 
        IEnumerable<InstrumentUserAssociation> instrumentUserAssociations, 
        IEnumerable<InstrumentFacilityAssociation> instrumentFacilityAssociations,
        AlgoCommonSettings algoCommonSettings,
        QScreenConfigurationSettings qScreenConfigurationSettings,
        CancellationToken cancellationToken);
}
