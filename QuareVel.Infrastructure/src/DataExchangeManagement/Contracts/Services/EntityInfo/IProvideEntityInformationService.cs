/*
 * Contract for looking up the EntityInformation of a Type; the bool result reports whether it was
 * found.
 */
namespace QuareVel.DataExchangeManagement.Contracts.Services.EntityInfo {
    using System;
    using Model;


    public interface IProvideEntityInformationService {
        bool TryGet(Type entityType, out EntityInformation entityInformation);
    }
}
