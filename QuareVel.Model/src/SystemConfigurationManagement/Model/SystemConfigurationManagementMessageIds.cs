/*
 * Lists message ids for system configuration; the class is not static but all its members are, and
 * each read builds a new Guid.
 */
using System;

namespace QuareVel.SystemConfigurationManagement.Model;

public class SystemConfigurationManagementMessageIds
{
    public static Guid CategoryId => new Guid("7E545F22-9C19-4F21-888F-AA356B5E9469");

    public static Guid GeneralDatabaseFailure => new Guid("04F500F5-0D12-44B2-9776-AD8D487857C1");

    public static Guid DataStoreFailureSaveSystemConfiguration => new Guid("DB6921DD-E2AE-40A1-8912-2F5A53401205");
}
