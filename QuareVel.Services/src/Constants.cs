/*
 * Holds two shared static values: a logger name string and a fixed Guid identifier.
 */
using System;

namespace QuareVel
{
    class Constants
    {
        public Constants() { }

        public static readonly string LoggerName = "ServiceLayer";
        public readonly static Guid DataStoreConnectionInformationStorageTypeWindowsRegistry = new("9E48E7BB-D6AD-4930-B1A7-6E9D294081DB");
    }
}
