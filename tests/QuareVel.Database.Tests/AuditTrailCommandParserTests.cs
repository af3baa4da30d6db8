/*
 * Checks the audit trail SQL parser, taken from a container built only with the audit trail data
 * access registrations. For each command text, the parser returns the operation, the tables
 * touched and the columns. Column names are qualified with table names resolved from aliases, and
 * statements that are not data operations come back unspecified with null lists.
 */
using System.Data.SqlClient;
using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.AuditTrail.DataAccessLayer;
using QuareVel.AuditTrail.DataAccessLayer.Contracts.Services;
using Xunit;

namespace QuareVel.Database.Tests;

public class AuditTrailCommandParserTests
{
    [Fact]
    public void ExecutedCommandsNameTheirTablesAndColumns()
    {
        using var resolver = Container.Build(DependencyRegistrationAuditTrailDataAccessLayer.RegisterServices);
        var parser = resolver.Resolve<IProvideAuditTrailExecutedDbCommandParserService>();

        // The alias p resolves to Patient, so the SET column is reported as Patient.Name. The Id
        // column in the WHERE clause is not listed.
        var (operation, tables, columns) = parser.Parse(new SqlCommand("UPDATE p SET p.Name = @Name FROM Patient p WHERE p.Id = @Id"));
        Assert.Equal(AuditTrailOperation.Update, operation);
        Assert.Equal(new[] { "Patient" }, tables);
        Assert.Equal(new[] { "Patient.Name" }, columns);

        (operation, tables, columns) = parser.Parse(new SqlCommand("SELECT p.Id, c.Name FROM Patient p INNER JOIN Contact c ON c.Id = p.ContactId"));
        Assert.Equal(AuditTrailOperation.Select, operation);
        Assert.Equal(new[] { "Patient", "Contact" }, tables);
        Assert.Equal(new[] { "Patient.Id", "Contact.Name" }, columns);

        (_, _, columns) = parser.Parse(new SqlCommand("SELECT p.Id, (SELECT c.Name FROM Contact c WHERE c.Id = p.ContactId) FROM Patient p"));
        Assert.Equal(new[] { "Patient.Id", "Contact.Name" }, columns);

        (operation, tables, columns) = parser.Parse(new SqlCommand("INSERT INTO Patient (Id, Name) VALUES (@Id, @Name)"));
        // INSERT columns come from the column list and stay unqualified.
        Assert.Equal(AuditTrailOperation.Insert, operation);
        Assert.Equal(new[] { "Id", "Name" }, columns);
    }

    [Fact]
    public void OtherStatementsAreNotAudited()
    {
        using var resolver = Container.Build(DependencyRegistrationAuditTrailDataAccessLayer.RegisterServices);
        var (operation, tables, columns) = resolver.Resolve<IProvideAuditTrailExecutedDbCommandParserService>()
            .Parse(new SqlCommand("CREATE TABLE Patient (Id INT)"));

        // A CREATE TABLE statement gives Unspecified with null tables and columns, not empty
        // arrays.
        Assert.Equal(AuditTrailOperation.Unspecified, operation);
        Assert.Null(tables);
        Assert.Null(columns);
    }
}
