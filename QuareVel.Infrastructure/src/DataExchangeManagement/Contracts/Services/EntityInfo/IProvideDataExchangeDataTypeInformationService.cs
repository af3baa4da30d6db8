/*
 * Contract that maps a DataExchangeDataType to another member of the same enum, the one it calls
 * primitive.
 */
namespace QuareVel.DataExchangeManagement.Contracts.Services.EntityInfo {
    using Model;


    public interface IProvideDataExchangeDataTypeInformationService {
        DataExchangeDataType GetPrimitiveType(DataExchangeDataType dataExchangeDataType);
    }
}
