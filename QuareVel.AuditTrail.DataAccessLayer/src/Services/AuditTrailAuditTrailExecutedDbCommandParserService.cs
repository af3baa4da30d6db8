/*
 * Parses a database command's text as T-SQL and sorts its first statement into select, insert,
 * update or delete, returning that operation and two lists of names. The first list names the
 * tables the statement targets or reads, with aliases turned into base table names through the
 * FROM clause. The second list holds names taken from the projected columns, the insert column
 * list or the SET targets. Private recursive walkers descend the ScriptDom tree by node type, and
 * each returns an empty array for null or unhandled nodes. Column names pass through
 * MapIdentifiersToTableNameInFromClause so that an alias prefix becomes its table name; no state
 * is kept between calls.
 */
using Microsoft.SqlServer.TransactSql.ScriptDom;
using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.AuditTrail.DataAccessLayer.Contracts.Services;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;

namespace QuareVel.AuditTrail.DataAccessLayer.Services;

/// <summary>
/// Implements <see cref="IProvideAuditTrailExecutedDbCommandParserService"/>.
/// </summary>
internal class AuditTrailAuditTrailExecutedDbCommandParserService
    : IProvideAuditTrailExecutedDbCommandParserService
{
    /// <inheritdoc />
    public ( AuditTrailOperation operation,
        IEnumerable<string> entitiesToAudit,
        IEnumerable<string> parameterNamePrefixesToExclude ) Parse( IDbCommand command )
    {
        // Only the command text is used; parameters appear only where the text names them, such as
        // "@p0" reaching the output as a variable reference.
        var queryString = command.CommandText;

        // The true argument turns on quoted identifiers, so double-quoted names parse as
        // identifiers rather than as string literals.
        var parser = new TSql150Parser( true );
        using var fReader = new StringReader( queryString );
        // Parse errors are discarded, so text that fails to parse can give a null or partial
        // result; the null-conditional chain below turns that into a null first statement, and the
        // switch then falls through to Unknown.
        var parsedStatements = parser.ParseStatementList( fReader, out _ );
        // Only the first statement counts: a batch such as "SELECT ...; DELETE ..." is classified
        // as Select and the later statements are ignored.
        var firstStatement = parsedStatements?.Statements?.FirstOrDefault();

        // If no case matches, as for a null statement or any other statement type, both lists are
        // returned as null rather than empty, so callers must allow for null.
        var operation = AuditTrailOperation.Unknown;
        IEnumerable<string> electedForAuditing = null;
        IEnumerable<string> resultingElectionForAuditing = null;

        switch( firstStatement )
        {
            case SelectStatement selectStatement:
                operation = AuditTrailOperation.Select;
                // The list is materialized because it is enumerated twice, once for the FROM
                // clauses and once for the select elements.
                var querySpecifications = GetQuerySpecificationsFromQueryExpression( selectStatement.QueryExpression ).ToList();
                // Table names come from every query specification of a UNION. Subqueries in FROM
                // and other non-named table sources add nothing. The names are already base
                // identifiers, so the alias mapping changes a name only when it equals some
                // table's alias.
                electedForAuditing = querySpecifications.Select( querySpec => querySpec.FromClause ).Where( fromClause => fromClause is not null ).SelectMany( fromClause =>
                        MapIdentifiersToTableNameInFromClause( fromClause.TableReferences.SelectMany( GetTableReferenceIdentifier ), new[] {fromClause} ) );
                // Each select element is resolved against its own query specification's FROM
                // clause, so "SELECT o.Id FROM Orders o" gives "Orders.Id"; elements that are not
                // scalar expressions or variable assignments, such as "*", add nothing.
                resultingElectionForAuditing = querySpecifications.SelectMany( querySpec => querySpec.SelectElements.SelectMany( element =>
                        GetEntityNamesFromSelectElement( element, querySpec.FromClause ) ) ).ToList();
                break;
            case InsertStatement insertStatement:
                operation = AuditTrailOperation.Insert;
                // The target's base identifier drops schema and database parts, so "INSERT INTO
                // dbo.Orders" gives "Orders".
                electedForAuditing = GetTableReferenceIdentifier( insertStatement.InsertSpecification.Target );
                // For INSERT ... SELECT these are the source select's FROM clauses; for INSERT ...
                // VALUES the cast gives null, the walker returns no specifications, and the
                // sequence is empty.
                var fromClauses = GetQuerySpecificationsFromQueryExpression( ( insertStatement.InsertSpecification.InsertSource as SelectInsertSource )?.Select ).Where( querySpec => querySpec.FromClause != null )
                    .Select( querySpec => querySpec.FromClause );
                // Only an explicit column list yields names, so "INSERT INTO T (A, B) ..." gives
                // "A" and "B" and an insert without a column list gives an empty list; each column
                // is mapped against the source's FROM clauses.
                resultingElectionForAuditing = insertStatement.InsertSpecification.Columns.SelectMany( colRefExpr => GetEntityNamesFromColumnReferenceExpression( colRefExpr, fromClauses ) ).ToList();
                break;
            case UpdateStatement updateStatement:
                operation = AuditTrailOperation.Update;
                var updateSpecification = updateStatement.UpdateSpecification;
                // The target may be an alias: "UPDATE o SET ... FROM Orders o" first gives "o",
                // which the mapping below turns into "Orders".
                electedForAuditing = GetTableReferenceIdentifier( updateSpecification.Target );
                if( updateSpecification.FromClause is not null )
                {
                    electedForAuditing = MapIdentifiersToTableNameInFromClause( electedForAuditing, new[] {updateSpecification.FromClause} );
                }

                // SET targets resolve against the update's FROM clause; "SET o.Total = 0" with
                // FROM Orders o gives "Orders.Total", and with no FROM clause names pass through
                // unchanged.
                resultingElectionForAuditing = updateSpecification.SetClauses.SelectMany( setClause => GetEntityNamesFromSetClause( setClause, updateSpecification.FromClause ) ).ToList();
                break;
            case DeleteStatement deleteStatement:
                operation = AuditTrailOperation.Delete;
                // As for UPDATE, "DELETE o FROM Orders o" first gives "o" and is then mapped to
                // "Orders".
                electedForAuditing = GetTableReferenceIdentifier( deleteStatement.DeleteSpecification.Target );
                if( deleteStatement.DeleteSpecification.FromClause is not null )
                {
                    electedForAuditing = MapIdentifiersToTableNameInFromClause( electedForAuditing, new[] {deleteStatement.DeleteSpecification.FromClause} );
                }

                // A delete leaves the second list null, since it has no column list to report.
                break;
        }

        return (operation, electedForAuditing, resultingElectionForAuditing);
    }

    /// <summary>
    /// Collects names from an insert's source: the projection of each query specification resolved
    /// against its own FROM clause, or the text of every value in each VALUES row.
    /// </summary>
    private IEnumerable<string> GetEntityNamesFromInsertSource( InsertSource insertSource )
    {
        if( insertSource is null )
        {
            return Array.Empty<string>();
        }

        switch( insertSource )
        {
            case SelectInsertSource selectInsertSource:
                return GetQuerySpecificationsFromQueryExpression( selectInsertSource.Select ).SelectMany( querySpec =>
                        querySpec.SelectElements.SelectMany( selectElem => GetEntityNamesFromSelectElement( selectElem, querySpec.FromClause ) ) );
            case ValuesInsertSource valuesInsertSource:
                return valuesInsertSource.RowValues.SelectMany( rowValue => rowValue.ColumnValues.SelectMany( columnValue => GetEntityNamesFromScalarExpression( columnValue ) ) );
        }

        return Array.Empty<string>();
    }

    /// <summary>
    /// Flattens a scalar expression into names by recursion; the two operands of a binary
    /// expression are joined with Union, which drops duplicates, so "a.X + a.X" yields one name.
    /// Snippets yield their raw script text.
    /// </summary>
    private IEnumerable<string> GetEntityNamesFromScalarExpression( ScalarExpression expr, FromClause from = null )
    {
        if( expr is null )
        {
            return Array.Empty<string>();
        }

        switch( expr )
        {
            case BinaryExpression binaryExpression:
                return GetEntityNamesFromScalarExpression( binaryExpression.FirstExpression, from ).Union( GetEntityNamesFromScalarExpression( binaryExpression.SecondExpression, from ) );
            case ExtractFromExpression extractFromExpression:
                return GetEntityNamesFromScalarExpression( extractFromExpression.Expression, from );
            case OdbcConvertSpecification odbcConvertSpecification:
                return new[] {odbcConvertSpecification.Identifier.Value};
            case PrimaryExpression primaryExpression:
                return GetEntityNamesFromPrimaryExpression( primaryExpression, from );
            case ScalarExpressionSnippet scalarExpressionSnippet:
                return new[] {scalarExpressionSnippet.Script};
            case UnaryExpression unaryExpression:
                return GetEntityNamesFromScalarExpression( unaryExpression.Expression, from );
        }

        return Array.Empty<string>();
    }

    /// <summary>
    /// Column references are resolved through the given FROM clause, and scalar subqueries use
    /// their own FROM clause, falling back to the outer one when they have none. Primary
    /// expressions not listed, such as function calls, yield nothing.
    /// </summary>
    private IEnumerable<string> GetEntityNamesFromPrimaryExpression( PrimaryExpression expr, FromClause from = null )
    {
        if( expr is null )
        {
            return Array.Empty<string>();
        }

        switch( expr )
        {
            case CaseExpression caseExpression:
                return GetEntityNamesFromCaseExpression( caseExpression, from );
            case CastCall castCall:
                return GetEntityNamesFromScalarExpression( castCall.Parameter, from );
            case CoalesceExpression coalesceExpression:
                return coalesceExpression.Expressions.SelectMany( scalarExpr => GetEntityNamesFromScalarExpression( expr: scalarExpr, from: from ) );
            case ColumnReferenceExpression columnReferenceExpression:
                // A null FROM clause becomes a one-element array holding null, which the mapper
                // filters out, so the name parts are returned unmapped.
                return GetEntityNamesFromColumnReferenceExpression( columnReferenceExpression, new[] {from} );
            case ParenthesisExpression parenthesisExpression:
                return GetEntityNamesFromScalarExpression( parenthesisExpression.Expression, from );
            case ScalarSubquery scalarSubquery:
                return GetQuerySpecificationsFromQueryExpression( scalarSubquery.QueryExpression ).SelectMany( querySpec =>
                    querySpec.SelectElements.SelectMany( selectElement => GetEntityNamesFromSelectElement( selectElement, querySpec.FromClause ?? from ) ) );
            case ValueExpression valueExpression:
                return GetEntityNamesFromValueExpression( valueExpression );
        }

        return Array.Empty<string>();
    }

    private IEnumerable<string> GetEntityNamesFromColumnReferenceExpression( ColumnReferenceExpression columnReferenceExpression, IEnumerable<FromClause> from = null )
    {
        // Every part of the identifier, not only the first, is looked up among the aliases before
        // the parts are joined: "o.Total" with FROM Orders o gives "o" and "Total", then "Orders"
        // and "Total", then "Orders.Total".
        return new[]
        {
            string.Join(
                separator: ".",
                MapIdentifiersToTableNameInFromClause( columnReferenceExpression.MultiPartIdentifier.Identifiers.Select( identifier => identifier.Value ), fromClauses: from ) )
        };
    }

    /// <summary>
    /// Walks search conditions, as used in searched CASE WHEN clauses. Comparisons collect both
    /// sides, BETWEEN its first two operands, and IN, LIKE and subquery comparisons only the
    /// expression being tested.
    /// </summary>
    private IEnumerable<string> GetEntityNamesFromBooleanExpression( BooleanExpression expr, FromClause from = null )
    {
        if( expr is null )
        {
            return Array.Empty<string>();
        }

        switch( expr )
        {
            case BooleanBinaryExpression booleanBinaryExpression:
                return GetEntityNamesFromBooleanExpression( expr: booleanBinaryExpression.FirstExpression, from: from )
                    .Union(
                        GetEntityNamesFromBooleanExpression( expr: booleanBinaryExpression.SecondExpression, from: from ) );
            case BooleanComparisonExpression booleanComparisonExpression:
                return GetEntityNamesFromScalarExpression( expr: booleanComparisonExpression.FirstExpression, from: from )
                    .Union( GetEntityNamesFromScalarExpression( expr: booleanComparisonExpression.SecondExpression, from: from ) );
            case BooleanExpressionSnippet booleanExpressionSnippet:
                return new[] {booleanExpressionSnippet.Script};
            case BooleanIsNullExpression booleanIsNullExpression:
                return GetEntityNamesFromScalarExpression( expr: booleanIsNullExpression.Expression, from: from );
            case BooleanNotExpression booleanNotExpression:
                return GetEntityNamesFromBooleanExpression( expr: booleanNotExpression.Expression, from: from );
            case BooleanParenthesisExpression booleanParenthesisExpression:
                return GetEntityNamesFromBooleanExpression( expr: booleanParenthesisExpression.Expression, from: from );
            case BooleanTernaryExpression booleanTernaryExpression:
                return GetEntityNamesFromScalarExpression( expr: booleanTernaryExpression.FirstExpression, from: from ).Union(
                    GetEntityNamesFromScalarExpression( expr: booleanTernaryExpression.SecondExpression, from: from ) );
            case ExistsPredicate existsPredicate:
                // EXISTS subqueries contribute their projected names, resolved against the
                // subquery's FROM clause or the outer one when it has none.
                return GetQuerySpecificationsFromQueryExpression( existsPredicate.Subquery.QueryExpression ).SelectMany(
                    querySpec => querySpec.SelectElements.SelectMany( selectElem => GetEntityNamesFromSelectElement( element: selectElem, from: querySpec.FromClause ?? from ) ) );
            case FullTextPredicate fullTextPredicate:
                return fullTextPredicate.Columns.Select( column =>
                    string.Join(
                        separator: ".",
                        MapIdentifiersToTableNameInFromClause( column.MultiPartIdentifier?.Identifiers.Select( identifier => identifier.Value ), fromClauses: new[] {from} ) ) );
            case InPredicate inPredicate:
                return GetEntityNamesFromScalarExpression( inPredicate.Expression, from );
            case LikePredicate likePredicate:
                return GetEntityNamesFromScalarExpression( expr: likePredicate.FirstExpression, from: from );
            case SubqueryComparisonPredicate subqueryComparisonPredicate:
                return GetEntityNamesFromScalarExpression( expr: subqueryComparisonPredicate.Expression, from: from );
        }

        return Array.Empty<string>();
    }

    private IEnumerable<string> GetEntityNamesFromSetClause( SetClause setClause, FromClause from = null )
    {
        if( setClause is null )
        {
            return Array.Empty<string>();
        }

        if( setClause is AssignmentSetClause assignmentSetClause )
        {
            if( assignmentSetClause.Column is not null )
            {
                return GetEntityNamesFromScalarExpression( expr: assignmentSetClause.Column, from );
            }

            if( assignmentSetClause.Variable is not null )
            {
                return new[] {assignmentSetClause.Variable.Name};
            }
        }

        return Array.Empty<string>();
    }

    private IEnumerable<string> GetEntityNamesFromSelectElement( SelectElement element, FromClause from = null )
    {
        if( element is null )
        {
            return Array.Empty<string>();
        }

        switch( element )
        {
            case SelectScalarExpression selectScalarExpression:
                if( selectScalarExpression.Expression is not null )
                {
                    return GetEntityNamesFromScalarExpression( selectScalarExpression.Expression, from );
                }

                if( selectScalarExpression.ColumnName?.Identifier.Value is not null )
                {
                    return new[] {selectScalarExpression.ColumnName.Identifier.Value};
                }

                if( selectScalarExpression.ColumnName?.ValueExpression is not null )
                {
                    return GetEntityNamesFromValueExpression( selectScalarExpression.ColumnName.ValueExpression );
                }

                if( selectScalarExpression.ColumnName?.Value is not null )
                {
                    return new[] {selectScalarExpression.ColumnName.Value};
                }

                break;
            case SelectSetVariable selectSetVariable:
                return new[] {selectSetVariable.Variable?.Name};
        }

        return Array.Empty<string>();
    }

    /// <summary>
    /// Names from every branch are joined with Union: input, ELSE, and each WHEN and THEN. In a
    /// searched CASE the WHEN part is a search condition and goes through the boolean walker.
    /// </summary>
    private IEnumerable<string> GetEntityNamesFromCaseExpression( CaseExpression expr, FromClause from = null )
    {
        if( expr is null )
        {
            return Array.Empty<string>();
        }

        switch( expr )
        {
            case SearchedCaseExpression searchedCaseExpression:
                return GetEntityNamesFromScalarExpression( expr: searchedCaseExpression.ElseExpression, from )
                    .Union( searchedCaseExpression.WhenClauses.SelectMany( clause =>
                        GetEntityNamesFromScalarExpression( clause.ThenExpression, from ).Union( GetEntityNamesFromBooleanExpression( clause.WhenExpression, from ) ) ) );
            case SimpleCaseExpression simpleCaseExpression:
                return GetEntityNamesFromScalarExpression( expr: simpleCaseExpression.InputExpression, from )
                    .Union( GetEntityNamesFromScalarExpression( expr: simpleCaseExpression.ElseExpression, from ) )
                    .Union( simpleCaseExpression.WhenClauses.SelectMany( clause =>
                        GetEntityNamesFromScalarExpression( expr: clause.WhenExpression, from ).Union( GetEntityNamesFromScalarExpression( clause.ThenExpression, from ) ) ) );
        }

        return Array.Empty<string>();
    }

    private IEnumerable<string> GetEntityNamesFromValueExpression( ValueExpression expr )
    {
        if( expr is null )
        {
            return Array.Empty<string>();
        }

        switch( expr )
        {
            case GlobalVariableExpression globalVariableExpression:
                return new[] {globalVariableExpression.Name};
            case Literal literal:
                return new[] {literal.Value};
            case VariableReference variableReference:
                return new[] {variableReference.Name};
        }

        return Array.Empty<string>();
    }

    /// <summary>
    /// Reduces UNION, EXCEPT, INTERSECT and parentheses to their QuerySpecification leaves; Union
    /// keeps each specification once.
    /// </summary>
    private IEnumerable<QuerySpecification> GetQuerySpecificationsFromQueryExpression( QueryExpression queryExpression )
    {
        if( queryExpression is null )
        {
            return Array.Empty<QuerySpecification>();
        }

        switch( queryExpression )
        {
            case BinaryQueryExpression binaryQueryExpression:
                return GetQuerySpecificationsFromQueryExpression( binaryQueryExpression.FirstQueryExpression )
                    .Union( GetQuerySpecificationsFromQueryExpression( binaryQueryExpression.SecondQueryExpression ) );
            case QueryParenthesisExpression queryParenthesisExpression:
                return GetQuerySpecificationsFromQueryExpression( queryParenthesisExpression.QueryExpression );
            case QuerySpecification querySpecification:
                return new[] {querySpecification};
        }

        return Array.Empty<QuerySpecification>();
    }

    /// <summary>
    /// Collects the named tables under a table reference, taking both sides of every join; derived
    /// tables, table-valued functions and other sources yield nothing.
    /// </summary>
    private IEnumerable<NamedTableReference> GetNamedTableReferencesFromTableReference( TableReference tableReference )
    {
        if( tableReference is null )
        {
            return Array.Empty<NamedTableReference>();
        }

        switch( tableReference )
        {
            case JoinParenthesisTableReference joinParenthesisTableReference:
                return GetNamedTableReferencesFromTableReference( joinParenthesisTableReference.Join );
            case JoinTableReference joinTableReference:
                return GetNamedTableReferencesFromTableReference( joinTableReference.FirstTableReference )
                    .Union( GetNamedTableReferencesFromTableReference( joinTableReference.SecondTableReference ) );
            case OdbcQualifiedJoinTableReference odbcQualifiedJoinTableReference:
                return GetNamedTableReferencesFromTableReference( odbcQualifiedJoinTableReference.TableReference );
            case NamedTableReference namedTableReference:
                return new[] {namedTableReference};
        }

        return Array.Empty<NamedTableReference>();
    }

    private IEnumerable<string> GetTableReferenceIdentifier( TableReference tableReference )
    {
        if( tableReference is null )
        {
            return Array.Empty<string>();
        }

        // BaseIdentifier is the last part of the name, so "db.dbo.Orders" gives "Orders".
        return GetNamedTableReferencesFromTableReference( tableReference )
            .Select( namedTableReference => namedTableReference?.SchemaObject.BaseIdentifier.Value );
    }

    /// <summary>
    /// Replaces each name that equals a table alias with that table's base name and keeps the
    /// others. For example, given "o" and "Total" with FROM Orders o, Customers c, "o" becomes
    /// "Orders" and "Total" stays. A null input gives an empty result, and a null or all-null FROM
    /// list returns the input unchanged.
    /// </summary>
    private IEnumerable<string> MapIdentifiersToTableNameInFromClause( IEnumerable<string> potentialAliases, IEnumerable<FromClause> fromClauses )
    {
        if( potentialAliases is null )
        {
            return Array.Empty<string>();
        }

        var fromClausesList = fromClauses?.Where( fromClause => fromClause is not null ).ToList();
        if( fromClausesList?.Any() != true )
        {
            return potentialAliases;
        }

        // Every named table in all given FROM clauses, joins included, is a candidate; the
        // sequence is lazy and is re-evaluated on each enumeration.
        var joinTables = fromClausesList.SelectMany( fromClause => fromClause.TableReferences ).SelectMany( GetNamedTableReferencesFromTableReference );
        // GroupJoin keeps every outer name in order; tables with no alias have a null key and
        // never match, the comparison is case-sensitive, and when several tables share an alias
        // the first one found wins.
        return potentialAliases.GroupJoin(
            inner: joinTables,
            outerKeySelector: @alias => @alias,
            innerKeySelector: namedTableReference => namedTableReference?.Alias?.Value,
            resultSelector: ( @alias, namedTableReferences ) => namedTableReferences.FirstOrDefault()?.SchemaObject.BaseIdentifier.Value ?? @alias );
    }
}
