/*
 * Contract for building an EntityInformation description from a CLR Type; the bool result reports
 * whether one could be built.
 */
namespace QuareVel.DataExchangeManagement.Contracts.Services.EntityInfo {
    using System;
    using Model;


    public interface ICreateEntityInformationService {
        bool TryCreate(Type entityType, out EntityInformation entityInformation);
    }
}
