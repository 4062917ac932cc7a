// Stand-in for the migration SQL generator that System.Data.SQLite.EF6 lacks: SQLite for the operations that
// DrameNo's migrations and EF's history table use. "dbo." is dropped; AlterColumn is add/copy/drop/rename,
// since SQLite can't alter a column; foreign-key operations do nothing.
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Migrations.Model;
using System.Data.Entity.Migrations.Sql;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace DrameNo
{
    public class SQLiteMigrationSqlGenerator : MigrationSqlGenerator
    {
        /// <summary>
        /// Column types missing from this map, such as Boolean or Decimal, make Column throw
        /// KeyNotFoundException. EF's SQL Server generator maps every primitive type.
        /// </summary>
        private static readonly Dictionary<PrimitiveTypeKind, string> Types = new Dictionary<PrimitiveTypeKind, string>
        {
            { PrimitiveTypeKind.Int32, "int" },
            { PrimitiveTypeKind.Double, "float" },
            { PrimitiveTypeKind.DateTime, "datetime" },
            { PrimitiveTypeKind.String, "nvarchar" },
            { PrimitiveTypeKind.Binary, "blob" }
        };

        public override IEnumerable<MigrationStatement> Generate(IEnumerable<MigrationOperation> migrationOperations, string providerManifestToken)
        {
            return migrationOperations.SelectMany(Generate).Select(sql => new MigrationStatement { Sql = sql }).ToList();
        }

        private static IEnumerable<string> Generate(MigrationOperation operation)
        {
            switch (operation)
            {
                case CreateTableOperation op:
                    var columns = op.Columns.Select(c => Column(c.Name, c, false));
                    if (!op.Columns.Any(c => c.IsIdentity))
                        columns = columns.Concat(new[] { "PRIMARY KEY (" + string.Join(", ", op.PrimaryKey.Columns.Select(Quote)) + ")" });
                    yield return "CREATE TABLE " + Name(op.Name) + " (" + string.Join(", ", columns) + ")";
                    break;
                case AddColumnOperation op:
                    yield return "ALTER TABLE " + Name(op.Table) + " ADD COLUMN " + Column(op.Column.Name, op.Column, true);
                    break;
                case DropColumnOperation op:
                    yield return "ALTER TABLE " + Name(op.Table) + " DROP COLUMN " + Quote(op.Name);
                    break;
                case AlterColumnOperation op:
                    var name = op.Column.Name;
                    yield return "ALTER TABLE " + Name(op.Table) + " ADD COLUMN " + Column(name + "_new", op.Column, true);
                    yield return "UPDATE " + Name(op.Table) + " SET " + Quote(name + "_new") + " = " + Quote(name);
                    yield return "ALTER TABLE " + Name(op.Table) + " DROP COLUMN " + Quote(name);
                    yield return "ALTER TABLE " + Name(op.Table) + " RENAME COLUMN " + Quote(name + "_new") + " TO " + Quote(name);
                    break;
                case CreateIndexOperation op:
                    yield return "CREATE " + (op.IsUnique ? "UNIQUE " : "") + "INDEX " + Quote(op.Name) + " ON " + Name(op.Table)
                        + " (" + string.Join(", ", op.Columns.Select(Quote)) + ")";
                    break;
                case DropIndexOperation op:
                    yield return "DROP INDEX " + Quote(op.Name);
                    break;
                case HistoryOperation op:
                    foreach (var tree in op.CommandTrees)
                    {
                        var command = SQLiteDbConfiguration.ProviderServices.CreateCommandDefinition(tree).CreateCommand();
                        yield return Regex.Replace(command.CommandText, @"@\w+", m => Literal(command.Parameters[m.Value].Value));
                    }
                    break;
                case SqlOperation op:
                    yield return op.Sql;
                    break;
                case ForeignKeyOperation _:
                    break;
                default:
                    // Any other operation, such as RenameTable or MoveTable, throws here, while
                    // EF's SQL Server generator produces SQL for them.
                    throw new NotSupportedException(operation.GetType().Name);
            }
        }

        private static string Column(string name, ColumnModel column, bool withDefault)
        {
            var sql = Quote(name) + " " + (column.IsIdentity ? "integer PRIMARY KEY AUTOINCREMENT" : Types[column.Type]);
            if (column.IsNullable == false)
                sql += " NOT NULL" + (withDefault ? " DEFAULT " + Literal(column.DefaultValue ?? column.ClrDefaultValue) : "");
            return sql;
        }

        private static string Name(string name)
        {
            return Quote(name.Substring(name.IndexOf('.') + 1));
        }

        private static string Quote(string name)
        {
            return "[" + name + "]";
        }

        private static string Literal(object value)
        {
            if (value is string text)
                return "'" + text.Replace("'", "''") + "'";
            if (value is byte[] bytes)
                return "X'" + BitConverter.ToString(bytes).Replace("-", "") + "'";
            if (value is DateTime date)
                return "'" + date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'";
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
