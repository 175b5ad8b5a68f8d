// SQL Server stand-in: the data model was made for SQL Server, which this machine lacks. EF6's own SQL Server
// provider writes the T-SQL; this rewrites the few constructs SQLite reads differently and runs the text on an
// SQLite file through Microsoft.Data.Sqlite. It is not part of the library.
using System;
using System.Data;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.SqlServer;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    public class StandInConfiguration : DbConfiguration
    {
        public const string InvariantName = "SqlServerStandIn";

        public StandInConfiguration()
        {
            SetProviderFactory(InvariantName, SqliteFactory.Instance);
            SetProviderServices(InvariantName, new StandInProviderServices());
            SetDefaultConnectionFactory(new StandInConnectionFactory());
        }
    }

    // Maps a database name to an SQLite file in the temporary folder, outside the work tree.
    public class StandInConnectionFactory : IDbConnectionFactory
    {
        public DbConnection CreateConnection(string nameOrConnectionString)
        {
            string file = Path.Combine(Path.GetTempPath(), nameOrConnectionString + ".sqlite");
            return new SqliteConnection("Data Source=" + file + ";Pooling=False");
        }
    }

    public class StandInProviderServices : DbProviderServices
    {
        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            // Fixed token "2008" whatever the file holds; EF6's SQL Server provider reads the
            // token from the server's version.
            return "2008";
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return SqlProviderServices.Instance.GetProviderManifest(manifestToken);
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            return new StandInCommandDefinition(SqlProviderServices.Instance.CreateCommandDefinition(providerManifest, commandTree).CreateCommand());
        }

        protected override string DbCreateDatabaseScript(string providerManifestToken, StoreItemCollection storeItemCollection)
        {
            var tables = storeItemCollection.GetItems<EntityContainer>().SelectMany(c => c.BaseEntitySets.OfType<EntitySet>());
            // Bare CREATE TABLE statements: only identity columns become primary keys, and no NOT
            // NULL or foreign keys are written, unlike EF6's SQL Server script, which declares
            // them.
            return string.Concat(tables.Select(set => "CREATE TABLE [" + (set.Table ?? set.Name) + "] (" + string.Join(", ",
                set.ElementType.Properties.Select(p => "[" + p.Name + "] " + (p.StoreGeneratedPattern == StoreGeneratedPattern.Identity
                    ? "INTEGER PRIMARY KEY AUTOINCREMENT" : p.TypeUsage.EdmType.Name.Replace("(max)", "")))) + ");\n"));
        }

        protected override void DbCreateDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            Run(connection, DbCreateDatabaseScript(null, storeItemCollection));
        }

        protected override bool DbDatabaseExists(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            // Any table in the file counts as an existing database, where EF6's SQL Server
            // provider checks for the database itself.
            return Convert.ToInt64(Run(connection, "SELECT count(*) FROM sqlite_master WHERE type = 'table'")) > 0;
        }

        protected override void DbDeleteDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            connection.Close();
            // Deletes the file and ignores the timeout, where the SQL Server provider drops the
            // database on the server.
            File.Delete(new SqliteConnectionStringBuilder(connection.ConnectionString).DataSource);
        }

        static object Run(DbConnection connection, string text)
        {
            bool opened = connection.State != ConnectionState.Open;
            if (opened) connection.Open();
            try
            {
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = text;
                    return command.ExecuteScalar();
                }
            }
            finally
            {
                if (opened) connection.Close();
            }
        }
    }

    // Holds the command EF's SQL Server provider wrote and hands out SQLite commands with the rewritten text.
    public class StandInCommandDefinition : DbCommandDefinition
    {
        static readonly Regex Top = new Regex(@"SELECT TOP \(([^)]+)\) ");
        readonly DbCommand sqlServerCommand;

        public StandInCommandDefinition(DbCommand sqlServerCommand)
        {
            this.sqlServerCommand = sqlServerCommand;
        }

        public override DbCommand CreateCommand()
        {
            var command = new SqliteCommand(Rewrite(sqlServerCommand.CommandText));
            foreach (DbParameter parameter in sqlServerCommand.Parameters)
                command.Parameters.AddWithValue(parameter.ParameterName, parameter.Value ?? DBNull.Value);
            return command;
        }

        public static string Rewrite(string sql)
        {
            sql = sql.Replace("[dbo].", "");
            sql = Regex.Replace(sql, @"^(INSERT|DELETE) ", m => m.Groups[1].Value == "INSERT" ? "INSERT INTO " : "DELETE FROM ");
            if (sql.StartsWith("INSERT INTO "))
                sql = Regex.Replace(sql, @"\s+SELECT ", ";\nSELECT ").Replace("@@ROWCOUNT > 0", "changes() > 0").Replace("scope_identity()", "last_insert_rowid()");
            sql = Regex.Replace(sql, @"(?<![\w\]])N'", "'");
            sql = sql.Replace("SysDateTime()", "strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime')");
            for (Match top = Top.Match(sql); top.Success; top = Top.Match(sql))
            {
                sql = sql.Remove(top.Index + 7, top.Length - 7);
                int end = EndOfSelect(sql, top.Index);
                sql = sql.Insert(end, " LIMIT " + top.Groups[1].Value);
            }
            return sql;
        }

        // The position of the ')' that closes the subquery the SELECT at start stands in, or the end of the text.
        static int EndOfSelect(string sql, int start)
        {
            int depth = 0;
            bool quoted = false;
            for (int i = start; i < sql.Length; i++)
            {
                if (sql[i] == '\'') quoted = !quoted;
                else if (!quoted && sql[i] == '(') depth++;
                else if (!quoted && sql[i] == ')' && --depth < 0) return i;
            }
            return sql.Length;
        }
    }
}
