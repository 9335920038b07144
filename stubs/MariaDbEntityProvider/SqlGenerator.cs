// Stand-in for an Entity Framework 4 store provider for MariaDB: turns the command trees that
// Time Manager's contexts produce into MariaDB SQL whose values travel as parameters.
using System;
using System.Collections.Generic;
using System.Data.Common.CommandTrees;
using System.Data.Metadata.Edm;
using System.Linq;
using MySqlConnector;

namespace MariaDbEntityProvider
{
    internal sealed class SqlGenerator
    {
        private readonly MySqlCommand m_command = new MySqlCommand();
        private bool m_qualify = true;

        internal static MySqlCommand Generate(DbCommandTree commandTree)
        {
            SqlGenerator generator = new SqlGenerator();
            MySqlCommand command = generator.m_command;
            foreach (KeyValuePair<string, TypeUsage> parameter in commandTree.Parameters)
            {
                command.Parameters.Add(new MySqlParameter(parameter.Key, null));
            }

            if (commandTree is DbQueryCommandTree)
            {
                command.CommandText = generator.Select(((DbQueryCommandTree)commandTree).Query);
            }
            else if (commandTree is DbInsertCommandTree)
            {
                command.CommandText = generator.Insert((DbInsertCommandTree)commandTree);
            }
            else if (commandTree is DbUpdateCommandTree)
            {
                command.CommandText = generator.Update((DbUpdateCommandTree)commandTree);
            }
            else if (commandTree is DbDeleteCommandTree)
            {
                DbDeleteCommandTree delete = (DbDeleteCommandTree)commandTree;
                generator.m_qualify = false;
                command.CommandText = "DELETE FROM " + Table(delete.Target) + " WHERE " + generator.Scalar(delete.Predicate);
            }
            else
            {
                throw new NotSupportedException("Command tree " + commandTree.GetType().Name + " is not supported.");
            }
            return command;
        }

        private string Select(DbExpression expression)
        {
            if (expression is DbProjectExpression)
            {
                DbProjectExpression project = (DbProjectExpression)expression;
                return "SELECT " + Columns(project.Projection) + " FROM " + From(project.Input);
            }
            if (expression is DbFilterExpression)
            {
                DbFilterExpression filter = (DbFilterExpression)expression;
                return "SELECT * FROM " + From(filter.Input) + " WHERE " + Scalar(filter.Predicate);
            }
            if (expression is DbLimitExpression)
            {
                DbLimitExpression limit = (DbLimitExpression)expression;
                return Select(limit.Argument) + " LIMIT " + Scalar(limit.Limit);
            }
            if (expression is DbScanExpression)
            {
                return "SELECT * FROM " + Table(((DbScanExpression)expression).Target);
            }
            throw new NotSupportedException("Query expression " + expression.ExpressionKind + " is not supported.");
        }

        private string From(DbExpressionBinding binding)
        {
            string source = binding.Expression is DbScanExpression
                ? Table(((DbScanExpression)binding.Expression).Target)
                : "(" + Select(binding.Expression) + ")";
            return source + " AS " + Quote(binding.VariableName);
        }

        private string Columns(DbExpression projection)
        {
            DbNewInstanceExpression row = projection as DbNewInstanceExpression;
            if (row == null)
            {
                throw new NotSupportedException("Projection " + projection.ExpressionKind + " is not supported.");
            }
            IList<EdmProperty> names = ((RowType)row.ResultType.EdmType).Properties;
            return string.Join(", ", row.Arguments.Select((argument, i) => Scalar(argument) + " AS " + Quote(names[i].Name)));
        }

        private string Insert(DbInsertCommandTree insert)
        {
            m_qualify = false;
            string table = Table(insert.Target);
            string sql = "INSERT INTO " + table
                + " (" + string.Join(", ", insert.SetClauses.Cast<DbSetClause>().Select(c => Scalar(c.Property))) + ")"
                + " VALUES (" + string.Join(", ", insert.SetClauses.Cast<DbSetClause>().Select(c => Scalar(c.Value))) + ")";
            if (insert.Returning != null)
            {
                EntitySetBase set = ((DbScanExpression)insert.Target.Expression).Target;
                sql += "; SELECT " + string.Join(", ", ((DbNewInstanceExpression)insert.Returning).Arguments.Select(Scalar))
                    + " FROM " + table + " WHERE " + Quote(set.ElementType.KeyMembers[0].Name) + " = LAST_INSERT_ID()";
            }
            return sql;
        }

        private string Update(DbUpdateCommandTree update)
        {
            m_qualify = false;
            return "UPDATE " + Table(update.Target)
                + " SET " + string.Join(", ", update.SetClauses.Cast<DbSetClause>().Select(c => Scalar(c.Property) + " = " + Scalar(c.Value)))
                + " WHERE " + Scalar(update.Predicate);
        }

        private string Scalar(DbExpression expression)
        {
            switch (expression.ExpressionKind)
            {
                case DbExpressionKind.Property:
                    DbPropertyExpression property = (DbPropertyExpression)expression;
                    string column = Quote(property.Property.Name);
                    DbVariableReferenceExpression variable = property.Instance as DbVariableReferenceExpression;
                    return m_qualify && variable != null ? Quote(variable.VariableName) + "." + column : column;
                case DbExpressionKind.Constant:
                    string name = "p" + m_command.Parameters.Count;
                    m_command.Parameters.Add(new MySqlParameter(name, ((DbConstantExpression)expression).Value));
                    return "@" + name;
                case DbExpressionKind.ParameterReference:
                    return "@" + ((DbParameterReferenceExpression)expression).ParameterName;
                case DbExpressionKind.Null:
                    return "NULL";
                case DbExpressionKind.Equals:
                    DbComparisonExpression comparison = (DbComparisonExpression)expression;
                    return "(" + Scalar(comparison.Left) + " = " + Scalar(comparison.Right) + ")";
                default:
                    throw new NotSupportedException("Expression " + expression.ExpressionKind + " is not supported.");
            }
        }

        private static string Table(DbExpressionBinding target)
        {
            return Table(((DbScanExpression)target.Expression).Target);
        }

        private static string Table(EntitySetBase set)
        {
            MetadataProperty table;
            if (set.MetadataProperties.TryGetValue("Table", false, out table) && table.Value != null)
            {
                return Quote((string)table.Value);
            }
            return Quote(set.Name);
        }

        private static string Quote(string name)
        {
            return "`" + name.Replace("`", "``") + "`";
        }
    }
}
