// Stand-in for the database server (see SqliteProviderServices.cs): SQLite SQL for the command trees the site makes.
// Scan, filter, project, sort, skip, limit, group-by with count, comparisons, and/or/not, is-null, property,
// parameter, constant (as a parameter), insert, update, delete; anything else throws NotSupportedException.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Linq;
using Mono.Data.Sqlite;

namespace BelriTra.Stubs
{
    internal class SqliteSqlGenerator
    {
        private static readonly Dictionary<DbExpressionKind, string> Comparisons = new Dictionary<DbExpressionKind, string>
        {
            { DbExpressionKind.Equals, "=" }, { DbExpressionKind.NotEquals, "<>" },
            { DbExpressionKind.LessThan, "<" }, { DbExpressionKind.LessThanOrEquals, "<=" },
            { DbExpressionKind.GreaterThan, ">" }, { DbExpressionKind.GreaterThanOrEquals, ">=" }
        };

        private readonly SqliteCommand command;
        private bool isModification;
        private int aliases;

        private SqliteSqlGenerator(SqliteCommand command)
        {
            this.command = command;
        }

        public static DbCommand CreateCommand(DbCommandTree tree)
        {
            var command = new SqliteCommand();
            foreach (var parameter in tree.Parameters)
                command.Parameters.Add(new SqliteParameter(parameter.Key));
            // Constants become numbered parameters c0, c1 and so on here. Entity Framework's SQL
            // Server generator writes them into the SQL as literals instead.
            command.CommandText = new SqliteSqlGenerator(command).Statement(tree);
            return command;
        }

        /// <summary>
        /// CREATE TABLE for every entity set of the store model: declared types, NOT NULL and primary keys
        /// </summary>
        public static IEnumerable<string> CreateTables(StoreItemCollection items)
        {
            return items.GetItems<EntityContainer>().SelectMany(p => p.BaseEntitySets.OfType<EntitySet>()).Select(set =>
                "CREATE TABLE " + Quote(Table(set)) + " (" +
                string.Join(", ", set.ElementType.Properties.Select(p => Quote(p.Name) + " " + p.TypeUsage.EdmType.Name + (p.Nullable ? "" : " NOT NULL"))) +
                ", PRIMARY KEY (" + string.Join(", ", set.ElementType.KeyMembers.Select(p => Quote(p.Name))) + "))");
        }

        private string Statement(DbCommandTree tree)
        {
            var query = tree as DbQueryCommandTree;
            if (query != null)
                return Select(query.Query);

            isModification = true;
            var insert = tree as DbInsertCommandTree;
            // An insert that must return server-generated values, such as an identity key, is
            // refused here. Entity Framework's SQL Server provider handles it by appending a query
            // that reads those values back.
            if (insert != null && insert.Returning == null)
            {
                var clauses = insert.SetClauses.Cast<DbSetClause>().ToList();
                return "INSERT INTO " + Target(insert) + " (" + string.Join(", ", clauses.Select(p => Scalar(p.Property))) +
                    ") VALUES (" + string.Join(", ", clauses.Select(p => Scalar(p.Value))) + ")";
            }
            var update = tree as DbUpdateCommandTree;
            // Updates that return values or have no set clauses are refused here. The SQL Server
            // provider writes a statement for both cases.
            if (update != null && update.Returning == null && update.SetClauses.Count > 0)
            {
                return "UPDATE " + Target(update) + " SET " +
                    string.Join(", ", update.SetClauses.Cast<DbSetClause>().Select(p => Scalar(p.Property) + " = " + Scalar(p.Value))) +
                    " WHERE " + Scalar(update.Predicate);
            }
            var delete = tree as DbDeleteCommandTree;
            if (delete != null)
                return "DELETE FROM " + Target(delete) + " WHERE " + Scalar(delete.Predicate);
            throw new NotSupportedException(tree.CommandTreeKind.ToString());
        }

        private static string Target(DbModificationCommandTree tree)
        {
            return Quote(Table(((DbScanExpression)tree.Target.Expression).Target));
        }

        private string Select(DbExpression expression)
        {
            switch (expression.ExpressionKind)
            {
                case DbExpressionKind.Scan:
                    return "SELECT * FROM " + From(expression);
                case DbExpressionKind.Filter:
                    var filter = (DbFilterExpression)expression;
                    return "SELECT * FROM " + From(filter.Input) + " WHERE " + Scalar(filter.Predicate);
                case DbExpressionKind.Project:
                    var project = (DbProjectExpression)expression;
                    return "SELECT " + Columns(project.Projection) + " FROM " + From(project.Input);
                case DbExpressionKind.Sort:
                    var sort = (DbSortExpression)expression;
                    return "SELECT * FROM " + From(sort.Input) + OrderBy(sort.SortOrder);
                case DbExpressionKind.Skip:
                    var skip = (DbSkipExpression)expression;
                    return "SELECT * FROM " + From(skip.Input) + OrderBy(skip.SortOrder) + " LIMIT -1 OFFSET " + Scalar(skip.Count);
                case DbExpressionKind.Limit:
                    var limit = (DbLimitExpression)expression;
                    return "SELECT * FROM " + From(limit.Argument) + " AS " + Quote("L" + aliases++) + " LIMIT " + Scalar(limit.Limit);
                case DbExpressionKind.GroupBy:
                    var group = (DbGroupByExpression)expression;
                    var names = ((RowType)((CollectionType)group.ResultType.EdmType).TypeUsage.EdmType).Properties.Select(p => p.Name).ToList();
                    var columns = group.Keys.Select(Scalar).Concat(group.Aggregates.Select(Aggregate)).Select((p, i) => p + " AS " + Quote(names[i]));
                    return "SELECT " + string.Join(", ", columns) + " FROM " + From(group.Input.Expression) + " AS " + Quote(group.Input.VariableName) +
                        (group.Keys.Count > 0 ? " GROUP BY " + string.Join(", ", group.Keys.Select(Scalar)) : "");
                default:
                    throw new NotSupportedException(expression.ExpressionKind.ToString());
            }
        }

        private string From(DbExpressionBinding binding)
        {
            return From(binding.Expression) + " AS " + Quote(binding.VariableName);
        }

        private string From(DbExpression expression)
        {
            var scan = expression as DbScanExpression;
            return scan != null ? Quote(Table(scan.Target)) : "(" + Select(expression) + ")";
        }

        private string Columns(DbExpression projection)
        {
            var row = projection as DbNewInstanceExpression;
            if (row == null)
                return Scalar(projection);
            var properties = ((RowType)row.ResultType.EdmType).Properties;
            return string.Join(", ", row.Arguments.Select((p, i) => Scalar(p) + " AS " + Quote(properties[i].Name)));
        }

        private string OrderBy(IList<DbSortClause> clauses)
        {
            return " ORDER BY " + string.Join(", ", clauses.Select(p => Scalar(p.Expression) + (p.Ascending ? "" : " DESC")));
        }

        private string Aggregate(DbAggregate aggregate)
        {
            var function = aggregate as DbFunctionAggregate;
            if (function == null || (function.Function.Name != "Count" && function.Function.Name != "BigCount"))
                throw new NotSupportedException(aggregate.GetType().Name);
            return "COUNT(" + (function.Distinct ? "DISTINCT " : "") + Scalar(function.Arguments[0]) + ")";
        }

        private string Scalar(DbExpression expression)
        {
            var binary = expression as DbBinaryExpression;
            switch (expression.ExpressionKind)
            {
                case DbExpressionKind.Property:
                    var property = (DbPropertyExpression)expression;
                    var variable = property.Instance as DbVariableReferenceExpression;
                    if (variable == null)
                        throw new NotSupportedException("property of " + property.Instance.ExpressionKind);
                    return (isModification ? "" : Quote(variable.VariableName) + ".") + Quote(property.Property.Name);
                case DbExpressionKind.VariableReference:
                    return Quote(((DbVariableReferenceExpression)expression).VariableName) + ".*";
                case DbExpressionKind.ParameterReference:
                    return "@" + ((DbParameterReferenceExpression)expression).ParameterName;
                case DbExpressionKind.Constant:
                    var parameter = new SqliteParameter("c" + command.Parameters.Count, ((DbConstantExpression)expression).Value);
                    command.Parameters.Add(parameter);
                    return "@" + parameter.ParameterName;
                case DbExpressionKind.Null:
                    return "NULL";
                case DbExpressionKind.And:
                    return "(" + Scalar(binary.Left) + " AND " + Scalar(binary.Right) + ")";
                case DbExpressionKind.Or:
                    return "(" + Scalar(binary.Left) + " OR " + Scalar(binary.Right) + ")";
                case DbExpressionKind.Not:
                    return "(NOT " + Scalar(((DbNotExpression)expression).Argument) + ")";
                case DbExpressionKind.IsNull:
                    return "(" + Scalar(((DbIsNullExpression)expression).Argument) + " IS NULL)";
                default:
                    string comparison;
                    if (binary != null && Comparisons.TryGetValue(expression.ExpressionKind, out comparison))
                        return "(" + Scalar(binary.Left) + " " + comparison + " " + Scalar(binary.Right) + ")";
                    throw new NotSupportedException(expression.ExpressionKind.ToString());
            }
        }

        private static string Table(EntitySetBase set)
        {
            return ((EntitySet)set).Table ?? set.Name;
        }

        private static string Quote(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }
    }
}
