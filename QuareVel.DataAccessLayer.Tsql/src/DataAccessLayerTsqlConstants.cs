/*
 * Defines internal constants: a logger name with the same text as Constants.LoggerName, and two
 * fixed, read-only Guid values.
 */
using System;

namespace QuareVel.DataAccessLayer.Tsql
{
    internal static class DataAccessLayerTsqlConstants
    {
        public static readonly string LoggerName = "DataAccessLayer.TSQL";

        public static readonly Guid MicrosoftSqlServer = new Guid("1E5EF4E9-92DF-4aA9-BEFC-B32B0B95FB25");
        public static readonly Guid FactoryDefaultSettings = new Guid("CD985F21-3BFB-4bd1-ABD6-4F6FC7CDFB7A");
    }
}
