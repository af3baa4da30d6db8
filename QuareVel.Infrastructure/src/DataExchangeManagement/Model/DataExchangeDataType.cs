/*
 * Enumerates the value kinds a data exchange field can hold: scalar and array forms of signed and
 * unsigned integers, floats, strings, dates and Guid. Empty is the first member, so
 * default(DataExchangeDataType) is Empty. Values are implicit, so inserting a member renumbers
 * every member after it.
 */
namespace QuareVel.DataExchangeManagement.Model {

    public enum DataExchangeDataType {
        Empty,
        Guid,
        Boolean,
        String,
        StringArray,
        StringAscii,
        Int8,
        Int8Array,
        UInt8,
        UInt8Array,
        Int16,
        Int16Array,
        UInt16,
        UInt16Array,
        Int32,
        Int32Array,
        UInt32,
        UInt32Array,
        Float,
        Double,
        FloatArray,
        Fract16,
        DateTime,
        Date,
        DateArray,
        Int64,
        Int64Array,
        UInt64,
        UInt64Array,
        DateTimeArray,
    }
}
