/*
 * Tests the database jobs against a DatabaseFixture that each test creates and disposes with
 * using. The jobs covered are: table creation from the schema descriptions, the update that adds
 * missing columns, packing and backing up VistaDB files, protection of connection strings, command
 * execution events, SQL statement templates, and adding, loading, changing and deleting a nursery
 * type. Two helpers compare the columns that IProvideSchemaInformationService describes with those
 * the database lists in sys.columns; both lists are sorted and compared without regard to case.
 */
using System.Data;
using PATH.Database.Contracts.Services.Schema;
using QuareVel.AdoNetCore.Model;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.NurseryTypes;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.PatientManagement.Model;
using VistaDB.Provider;
using Xunit;

namespace QuareVel.Database.Tests;

public class DatabaseJobTests
{
    /// <summary>
    /// The Configurations data store holds the NurseryType table that most tests use.
    /// </summary>
    private static readonly Guid Configurations = Signatures.DataStoreConfigurations;

    /// <summary>
    /// The described column names are sorted so that they can be compared with StoredColumns.
    /// </summary>
    private static IEnumerable<string> DescribedColumns(DatabaseFixture fixture, Type entityType) =>
        fixture.Resolver.Resolve<IProvideSchemaInformationService>(Configurations)[entityType].Columns.Select(c => c.Name).OrderBy(n => n);

    /// <summary>
    /// Takes the first table with the given name from sys.tables and lists its columns; a table
    /// that does not exist gives an empty list.
    /// </summary>
    private static IEnumerable<string> StoredColumns(DatabaseFixture fixture, string tableName) =>
        fixture.Query(Configurations, "SELECT [name] FROM [sys].[columns] WHERE [object_id] = (SELECT TOP 1 [object_id] FROM [sys].[tables] WHERE [name] = @name)",
            ("@name", tableName)).Cast<string>().OrderBy(n => n);

    [Fact]
    public void InitCreatesEveryTableTheSchemasDescribe()
    {
        using var fixture = DatabaseFixture.Create();

        foreach (var dataStoreId in DatabaseFixture.DataStoreIds)
        {
            // The data store id selects which keyed schema service is resolved.
            var described = fixture.Resolver.Resolve<IProvideSchemaInformationService>(dataStoreId).Select(t => t.Value.Name).OrderBy(n => n);
            // Without this check, an empty schema would match an empty database and the test would
            // pass.
            Assert.NotEmpty(described);
            Assert.Equal(described, fixture.Query(dataStoreId, "SELECT [name] FROM [sys].[tables]").Cast<string>().OrderBy(n => n), StringComparer.OrdinalIgnoreCase);
        }

        // Columns are compared for NurseryType only; for the other tables, only the table names
        // are checked.
        Assert.Equal(DescribedColumns(fixture, typeof(NurseryType)), StoredColumns(fixture, "NurseryType"), StringComparer.OrdinalIgnoreCase);
    }

    [Fact]
    public void DatabaseUpdateAddsMissingColumnsAndKeepsRows()
    {
        using var fixture = DatabaseFixture.Create();
        var id = Guid.NewGuid();
        // The row is written while the table is still complete. The column is then dropped to
        // imitate an older file.
        fixture.Query(Configurations, "INSERT INTO [NurseryType] ([Id], [Name], [Code], [IsActive], [Created], [Modified]) VALUES (@Id, @Name, @Code, 1, @Now, @Now)",
            ("@Id", id), ("@Name", "Well baby"), ("@Code", "WB"), ("@Now", DateTime.Now));
        fixture.Query(Configurations, "ALTER TABLE [NurseryType] DROP COLUMN [OrderNumber]");
        Assert.DoesNotContain("OrderNumber", StoredColumns(fixture, "NurseryType"));

        // The update runs twice: the second run meets a table that is already complete and must
        // leave it and its row as they are.
        fixture.RunDatabaseUpdate();
        fixture.RunDatabaseUpdate();

        Assert.Equal(DescribedColumns(fixture, typeof(NurseryType)), StoredColumns(fixture, "NurseryType"), StringComparer.OrdinalIgnoreCase);
        // The row inserted before the column was dropped must survive the update.
        Assert.Equal("Well baby", Assert.Single(fixture.Query(Configurations, "SELECT [Name] FROM [NurseryType] WHERE [Id] = @Id", ("@Id", id))));
    }

    [Fact]
    public void PackAndBackupGiveUsableFiles()
    {
        using var fixture = DatabaseFixture.Create();
        var fileName = fixture.GetFileName(Configurations);
        // The lock file name is the database file name with "$1.lock" appended. An empty lock file
        // is written so the test can check that packing removes it.
        var lockFile = fileName + "$1.lock";
        File.WriteAllText(lockFile, "");
        fixture.Query(Configurations, "INSERT INTO [NurseryType] ([Id], [Name], [Code], [IsActive], [Created], [Modified]) VALUES (@Id, @Name, @Code, 1, @Now, @Now)",
            ("@Id", Guid.NewGuid()), ("@Name", "Well baby"), ("@Code", "WB"), ("@Now", DateTime.Now));

        var packService = fixture.Resolver.Resolve<IPackLocalDataStoreService>(Signatures.VistaDb);
        // Packing is expected to succeed for every data store the fixture knows.
        Assert.All(DatabaseFixture.DataStoreIds, id => Assert.True(packService.TryPack(id)));
        Assert.False(File.Exists(lockFile));

        var backupFolder = Directory.CreateDirectory(Path.Combine(fixture.Folder, "Backup")).FullName;
        Assert.True(fixture.Resolver.Resolve<IProvideLocalDataStoreFileBackupService>(Signatures.VistaDb).TryBackup(Configurations, backupFolder));
        // Packing an unknown data store id is expected to return false rather than throw.
        Assert.False(packService.TryPack(Guid.NewGuid()));

        // The backup keeps the database's file name inside the backup folder. It is opened
        // directly with VistaDBConnection to show that the copy is readable on its own.
        using var backup = new VistaDBConnection($"Data Source={Path.Combine(backupFolder, Path.GetFileName(fileName))}");
        backup.Open();
        using var command = backup.CreateCommand();
        command.CommandText = "SELECT [Name] FROM [NurseryType]";
        Assert.Equal("Well baby", command.ExecuteScalar());
        // The original database still holds its row after it has been packed and backed up.
        Assert.Equal("Well baby", Assert.Single(fixture.Query(Configurations, "SELECT [Name] FROM [NurseryType]")));
    }

    [Fact]
    public void ProtectedConnectionStringIsReplacedByANewOne()
    {
        // Only the connection string service is used, so no database is created.
        using var fixture = DatabaseFixture.Create(initialize: false);
        var connectionStringService = fixture.Resolver.Resolve<IProvideDataStoreConnectionStringService>();
        var information = new DataStoreConnectionInformation { DataStoreId = Configurations, ProviderId = Signatures.VistaDb };

        connectionStringService.Set(information, "Data Source=old.vdb6");
        // Setting a second string replaces the first.
        connectionStringService.Set(information, "Data Source=new.vdb6");

        // The information is expected to be marked as protected, while Get still returns the new
        // string in plain form.
        Assert.Equal((true, "Data Source=new.vdb6"), (information.IsProtected, connectionStringService.Get(information)));
    }

    [Fact]
    public void ExecutedCommandsReportTheirOperation()
    {
        using var fixture = DatabaseFixture.Create();
        var dataStoreService = fixture.Resolver.Resolve<IProvideDataStoreFactoryService>().Get<IProvideDatabaseDataStoreService>(Configurations);
        var executionService = dataStoreService.GetDbCommandExecutionService();
        var operations = new List<DbCommandExecutedOperation>();
        // The handler is attached before any command runs, so it records every execution.
        executionService.DbCommandExecuted += (_, e) => operations.Add(e.Operation);
        dataStoreService.Start();
        var command = dataStoreService.GetDbCommandCreationService().Create("SELECT COUNT(*) FROM [NurseryType]");
        // The command is attached to the transaction or connection that Start opened; Commit later
        // ends it.
        dataStoreService.AssignTransactionOrConnection(command);

        executionService.ExecuteScalar(command);
        // The reader is disposed at once. Scalar execution is expected to report CommandExecution
        // and the reader Reader, in the order of the calls.
        executionService.ExecuteReader(command, CommandBehavior.Default).Dispose();
        dataStoreService.Commit();

        Assert.Equal(new[] { DbCommandExecutedOperation.CommandExecution, DbCommandExecutedOperation.Reader }, operations.ToArray());
    }

    [Fact]
    public void StatementsLeaveOutColumnsTheTableLacks()
    {
        using var fixture = DatabaseFixture.Create();
        var table = fixture.Resolver.Resolve<IProvideSchemaInformationService>(Configurations)[typeof(NurseryType)];
        var dataStoreService = fixture.Resolver.Resolve<IProvideDataStoreFactoryService>().Get<IProvideDatabaseDataStoreService>(Configurations);
        var templates = dataStoreService.GetSqlStatementTemplateService();
        var parameter = dataStoreService.GetDbCommandParameterService().Create("@Name", "Well baby");

        // "Unknown" is not a column of the table, so the template is expected to drop its entry
        // and keep only Name.
        Assert.Equal("INSERT INTO [NurseryType] ([Name]) VALUES (@Name)",
            templates.GetInsertStatement(table, new Dictionary<string, IDbDataParameter> { ["Unknown"] = parameter, ["Name"] = parameter }));
        // The select leaves out "Unknown" as well and must run without error; the table is empty,
        // so no rows come back.
        Assert.Empty(fixture.Query(Configurations, templates.GetSelectStatement(table, new[] { "Unknown", "Name" }, new Dictionary<string, IDbDataParameter>())));
    }

    [Fact]
    public void NurseryTypeIsAddedLoadedChangedAndDeleted()
    {
        using var fixture = DatabaseFixture.Create();
        var dataStoreService = fixture.Resolver.Resolve<IProvideDataStoreFactoryService>().Get<IProvideDatabaseDataStoreService>(Configurations);
        dataStoreService.Start();
        var nurseryType = new NurseryType { Id = Guid.NewGuid(), Name = "Well baby", Code = "WB", OrderNumber = 1, IsActive = true };

        fixture.Resolver.Resolve<IAddNurseryTypesDataAccessService>().Add(nurseryType);
        var loaded = Assert.Single(fixture.Resolver.Resolve<ILoadNurseryTypeDataAccessService>().Load(true));
        Assert.Equal((nurseryType.Id, "Well baby", 1), (loaded.Id, loaded.Name, loaded.OrderNumber));

        // The stale copy carries the timestamps the row had before the change below. Once the
        // change is saved, Change is expected to reject this copy with a concurrency exception.
        var stale = new NurseryType { Id = loaded.Id, Name = "Stale", Code = "WB", IsActive = true, Created = loaded.Created, Modified = loaded.Modified };
        loaded.Name = "Intensive care";
        loaded.IsActive = false;
        fixture.Resolver.Resolve<IChangeNurseryTypeDataAccessService>().Change(loaded);
        Assert.Throws<DataStoreConcurrencyException>(() => fixture.Resolver.Resolve<IChangeNurseryTypeDataAccessService>().Change(stale));
        // Load(true) returns only active types, and the only one is now inactive. Load(null)
        // returns it without regard to the active flag.
        Assert.Empty(fixture.Resolver.Resolve<ILoadNurseryTypeDataAccessService>().Load(true));
        Assert.Equal("Intensive care", Assert.Single(fixture.Resolver.Resolve<ILoadNurseryTypeDataAccessService>().Load(null)).Name);

        fixture.Resolver.Resolve<IDeleteNurseryTypeDataAccessService>().Delete(nurseryType.Id);
        Assert.Empty(fixture.Resolver.Resolve<ILoadNurseryTypeDataAccessService>().Load(null));
        // Commit ends the transaction that Start opened before the data access calls.
        dataStoreService.Commit();
    }
}
