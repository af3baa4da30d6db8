/*
 * Holds the logger name and a fixed Guid, DataExchangeAnnaXimple.
 */
using System;

namespace PATH.DataExchange.XML.Model;

internal class Constants
{
    public static readonly string LoggerName = "XML";
    public static readonly Guid DataExchangeAnnaXimple = new("26A62772-CD8C-4065-8400-029098B892BD");
}
