using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Model.Entity;

namespace QuareVel.DataExchange.Contracts.Services.EntityInfo;

/// <summary>
/// Provides the exchange field information of an entity type.
/// </summary>
public interface IProvideEntityInformationService
{
    bool TryGet(Type entityType, out EntityInformation entityInformation);
}

/// <summary>
/// Maps an exchange data type to its primitive element type.
/// </summary>
public interface IProvideDataExchangeDataTypeInformationService
{
    DataExchangeDataType GetPrimitiveType(DataExchangeDataType dataExchangeDataType);
}
