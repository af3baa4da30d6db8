/*
 * Defines generic contracts for turning one patient record into a target type and for reading one
 * or many items from raw device bytes.
 */
using System.Collections.Generic;

namespace QuareVel.Algo3i.Contracts.Services;

internal interface IAlgo3IConvertDataService<out T>
{
    public T Get(Algo3I.Contracts.Model.PatientStruct rawPatientStruct);
}

internal interface IAlgo3IFlashDataReaderService<out T>
{
    public IEnumerable<T> GetAll(byte[] deviceRawData);

    public T GetOne(byte[] deviceRawData);
}
