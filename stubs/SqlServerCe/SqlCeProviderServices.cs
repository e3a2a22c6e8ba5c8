// Stand-in for SQL Server Compact 4.0 and its Entity Framework 6 provider, which cannot be had on
// this machine. It is registered under the invariant name "System.Data.SqlServerCe.4.0" and keeps
// the database in a SQLite file through Mono.Data.Sqlite; the SQL text comes from the
// System.Data.SQLite.EF6 package's generator.
using Mono.Data.Sqlite;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Common.CommandTrees.ExpressionBuilder;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure.Interception;
using System.IO;
using System.Linq;
using System.Text;

namespace Stubs.SqlServerCe
{
    /// <summary>
    /// Unlike the SQL Server Compact provider, which registers no interceptor, this static
    /// constructor adds one to DbInterception for the whole process the first time the type is
    /// used, so from then on every SqliteConnection that EF opens gets foreign keys switched on.
    /// </summary>
    public sealed class SqlCeProviderServices : DbProviderServices
    {
        public static readonly SqlCeProviderServices Instance = new SqlCeProviderServices();

        private static readonly DbProviderServices Sqlite =
            (DbProviderServices)((IServiceProvider)System.Data.SQLite.EF6.SQLiteProviderFactory.Instance).GetService(typeof(DbProviderServices));

        static SqlCeProviderServices()
        {
            SqliteFunction.RegisterFunction(typeof(CharIndex));
            DbInterception.Add(new ClavesForaneas());
        }

        /// <summary>
        /// SQLite checks foreign keys, and deletes in cascade, only when each connection asks for it.
        /// </summary>
        private sealed class ClavesForaneas : IDbConnectionInterceptor
        {
            public void Opened(DbConnection connection, DbConnectionInterceptionContext interceptionContext)
            {
                if (!(connection is SqliteConnection)) return;
                using (DbCommand comando = connection.CreateCommand())
                {
                    comando.CommandText = "PRAGMA foreign_keys = ON";
                    comando.ExecuteNonQuery();
                }
            }

            public void BeganTransaction(DbConnection connection, BeginTransactionInterceptionContext interceptionContext) { }
            public void BeginningTransaction(DbConnection connection, BeginTransactionInterceptionContext interceptionContext) { }
            public void Closed(DbConnection connection, DbConnectionInterceptionContext interceptionContext) { }
            public void Closing(DbConnection connection, DbConnectionInterceptionContext interceptionContext) { }
            public void ConnectionStringGetting(DbConnection connection, DbConnectionInterceptionContext<string> interceptionContext) { }
            public void ConnectionStringGot(DbConnection connection, DbConnectionInterceptionContext<string> interceptionContext) { }
            public void ConnectionStringSetting(DbConnection connection, DbConnectionPropertyInterceptionContext<string> interceptionContext) { }
            public void ConnectionStringSet(DbConnection connection, DbConnectionPropertyInterceptionContext<string> interceptionContext) { }
            public void ConnectionTimeoutGetting(DbConnection connection, DbConnectionInterceptionContext<int> interceptionContext) { }
            public void ConnectionTimeoutGot(DbConnection connection, DbConnectionInterceptionContext<int> interceptionContext) { }
            public void DatabaseGetting(DbConnection connection, DbConnectionInterceptionContext<string> interceptionContext) { }
            public void DatabaseGot(DbConnection connection, DbConnectionInterceptionContext<string> interceptionContext) { }
            public void DataSourceGetting(DbConnection connection, DbConnectionInterceptionContext<string> interceptionContext) { }
            public void DataSourceGot(DbConnection connection, DbConnectionInterceptionContext<string> interceptionContext) { }
            public void Disposed(DbConnection connection, DbConnectionInterceptionContext interceptionContext) { }
            public void Disposing(DbConnection connection, DbConnectionInterceptionContext interceptionContext) { }
            public void EnlistedTransaction(DbConnection connection, EnlistTransactionInterceptionContext interceptionContext) { }
            public void EnlistingTransaction(DbConnection connection, EnlistTransactionInterceptionContext interceptionContext) { }
            public void Opening(DbConnection connection, DbConnectionInterceptionContext interceptionContext) { }
            public void ServerVersionGetting(DbConnection connection, DbConnectionInterceptionContext<string> interceptionContext) { }
            public void ServerVersionGot(DbConnection connection, DbConnectionInterceptionContext<string> interceptionContext) { }
            public void StateGetting(DbConnection connection, DbConnectionInterceptionContext<ConnectionState> interceptionContext) { }
            public void StateGot(DbConnection connection, DbConnectionInterceptionContext<ConnectionState> interceptionContext) { }
        }

        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            // This is always "ISO8601", whatever the connection, where the SQL Server Compact
            // provider gives its version token "4.0". "ISO8601" is a date-time format name, which
            // is what the SQLite manifest below takes as its token.
            return "ISO8601";
        }

        /// <summary>
        /// This gives SQLite's manifest, and with it SQLite's store types and functions, instead of
        /// the SqlCeProviderManifest that the SQL Server Compact provider returns.
        /// </summary>
        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return Sqlite.GetProviderManifest(manifestToken);
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            var consulta = commandTree as DbQueryCommandTree;
            if (consulta != null)
            {
                DbExpression sinApply = consulta.Query.Accept(new SinApply());
                if (!ReferenceEquals(sinApply, consulta.Query))
                {
                    commandTree = new DbQueryCommandTree(consulta.MetadataWorkspace, consulta.DataSpace, sinApply, true, consulta.UseDatabaseNullSemantics);
                }
            }
            DbCommand generado = Sqlite.CreateCommandDefinition(providerManifest, commandTree).CreateCommand();
            var comando = new SqliteCommand(generado.CommandText.Replace("last_rows_affected()", "changes()"));
            foreach (DbParameter origen in generado.Parameters)
            {
                var parametro = new SqliteParameter(origen.ParameterName, origen.DbType);
                parametro.Direction = origen.Direction;
                parametro.Size = origen.Size;
                parametro.IsNullable = origen.IsNullable;
                parametro.Value = origen.Value;
                comando.Parameters.Add(parametro);
            }
            return CreateCommandDefinition(comando);
        }

        protected override bool DbDatabaseExists(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            return File.Exists(Archivo(connection));
        }

        protected override void DbCreateDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            string script = DbCreateDatabaseScript(null, storeItemCollection);
            bool cerrada = connection.State != ConnectionState.Open;
            if (cerrada) connection.Open();
            try
            {
                using (DbCommand comando = connection.CreateCommand())
                {
                    comando.CommandText = script;
                    comando.ExecuteNonQuery();
                }
            }
            finally
            {
                if (cerrada) connection.Close();
            }
        }

        /// <summary>
        /// One CREATE TABLE per entity set of the store model: an identity key becomes INTEGER
        /// PRIMARY KEY AUTOINCREMENT, other keys PRIMARY KEY(...), and each association a FOREIGN
        /// KEY with its delete rule.
        /// </summary>
        protected override string DbCreateDatabaseScript(string providerManifestToken, StoreItemCollection storeItemCollection)
        {
            var script = new StringBuilder();
            var container = storeItemCollection.GetItems<EntityContainer>().Single();
            var asociaciones = container.BaseEntitySets.OfType<AssociationSet>().ToList();
            foreach (EntitySet tabla in container.BaseEntitySets.OfType<EntitySet>())
            {
                string nombre = tabla.MetadataProperties.Contains("Table") && tabla.MetadataProperties["Table"].Value != null
                    ? (string)tabla.MetadataProperties["Table"].Value : tabla.Name;
                var columnas = new List<string>();
                var claves = tabla.ElementType.KeyMembers.Select(k => k.Name).ToList();
                bool identidad = false;
                foreach (EdmProperty columna in tabla.ElementType.Properties)
                {
                    string definicion = "[" + columna.Name + "] " + columna.TypeName;
                    if (columna.StoreGeneratedPattern == StoreGeneratedPattern.Identity && claves.Count == 1)
                    {
                        definicion = "[" + columna.Name + "] INTEGER PRIMARY KEY AUTOINCREMENT";
                        identidad = true;
                    }
                    else if (!columna.Nullable)
                    {
                        definicion += " NOT NULL";
                    }
                    columnas.Add(definicion);
                }
                if (!identidad)
                {
                    columnas.Add("PRIMARY KEY (" + string.Join(", ", claves.Select(c => "[" + c + "]")) + ")");
                }
                foreach (AssociationSet asociacion in asociaciones.Where(a => a.ElementType.Constraint.ToRole.GetEntityType() == tabla.ElementType))
                {
                    ReferentialConstraint restriccion = asociacion.ElementType.Constraint;
                    EntitySet principal = asociacion.AssociationSetEnds[restriccion.FromRole.Name].EntitySet;
                    string tablaPrincipal = principal.MetadataProperties.Contains("Table") && principal.MetadataProperties["Table"].Value != null
                        ? (string)principal.MetadataProperties["Table"].Value : principal.Name;
                    columnas.Add("FOREIGN KEY (" + string.Join(", ", restriccion.ToProperties.Select(p => "[" + p.Name + "]")) + ") REFERENCES ["
                        + tablaPrincipal + "] (" + string.Join(", ", restriccion.FromProperties.Select(p => "[" + p.Name + "]")) + ")"
                        + (((AssociationEndMember)restriccion.FromRole).DeleteBehavior == OperationAction.Cascade ? " ON DELETE CASCADE" : ""));
                }
                script.AppendLine("CREATE TABLE [" + nombre + "] (" + string.Join(", ", columnas) + ");");
            }
            return script.ToString();
        }

        /// <summary>
        /// SQLite has no APPLY. EF writes FirstOrDefault() inside a projection as an OUTER APPLY of
        /// the first row of a filtered table; each column taken from it becomes a scalar subquery
        /// (SELECT column ... LIMIT 1), and the projections that EF stacks between the applies are
        /// merged, so that the SQL keeps one level.
        /// </summary>
        private sealed class SinApply : DefaultExpressionVisitor
        {
            public override DbExpression Visit(DbProjectExpression expression)
            {
                DbExpression entrada = expression.Input.Expression.Accept(this);
                DbExpression proyeccion = expression.Projection;
                string variable = expression.Input.VariableName;
                var apply = entrada as DbApplyExpression;
                DbProjectExpression primera = apply == null ? null : PrimeraFila(apply);
                DbExpressionBinding binding;
                var cambios = new Dictionary<string, Func<string, DbExpression>>();
                if (primera != null)
                {
                    binding = apply.Input;
                    var filtro = (DbFilterExpression)primera.Input.Expression;
                    DbVariableReferenceExpression fila = binding.Variable;
                    cambios[apply.Input.VariableName] = c => fila;
                    cambios[apply.Apply.VariableName] = c => filtro.Input.Filter(filtro.Predicate).BindAs(primera.Input.VariableName)
                        .Project(primera.Input.Variable.Property(c)).Limit(DbExpressionBuilder.Constant(1)).Element();
                    proyeccion = proyeccion.Accept(new Sustituir(variable, cambios));
                    variable = binding.VariableName;
                    cambios = new Dictionary<string, Func<string, DbExpression>>();
                }
                else
                {
                    binding = entrada.BindAs(variable);
                }
                var interior = binding.Expression as DbProjectExpression;
                var columnas = interior == null ? null : interior.Projection as DbNewInstanceExpression;
                if (columnas != null && columnas.ResultType.EdmType is RowType)
                {
                    var nombres = ((RowType)columnas.ResultType.EdmType).Properties.Select(p => p.Name).ToList();
                    proyeccion = proyeccion.Accept(new Sustituir(variable, new Dictionary<string, Func<string, DbExpression>>
                    {
                        { "", c => columnas.Arguments[nombres.IndexOf(c)] }
                    }));
                    binding = interior.Input;
                }
                else if (ReferenceEquals(entrada, expression.Input.Expression) && ReferenceEquals(proyeccion, expression.Projection))
                {
                    return expression;
                }
                return binding.Project(proyeccion.Accept(this));
            }

            private static DbProjectExpression PrimeraFila(DbApplyExpression apply)
            {
                var limite = apply.Apply.Expression as DbLimitExpression;
                var uno = limite == null ? null : limite.Limit as DbConstantExpression;
                var primera = limite == null ? null : limite.Argument as DbProjectExpression;
                bool valida = apply.ExpressionKind == DbExpressionKind.OuterApply && uno != null && Convert.ToInt64(uno.Value) == 1
                    && primera != null && primera.Input.Expression is DbFilterExpression && primera.Projection is DbNewInstanceExpression;
                return valida ? primera : null;
            }
        }

        /// <summary>
        /// Puts expressions in place of the columns read through one variable: the key "" stands
        /// for Var(variable).column; any other key for Var(variable).key.column.
        /// </summary>
        private sealed class Sustituir : DefaultExpressionVisitor
        {
            private readonly string variable;
            private readonly Dictionary<string, Func<string, DbExpression>> cambios;

            public Sustituir(string variable, Dictionary<string, Func<string, DbExpression>> cambios)
            {
                this.variable = variable;
                this.cambios = cambios;
            }

            public override DbExpression Visit(DbPropertyExpression expression)
            {
                Func<string, DbExpression> cambio;
                if (EsVariable(expression.Instance) && cambios.TryGetValue("", out cambio))
                {
                    return cambio(expression.Property.Name);
                }
                var camino = expression.Instance as DbPropertyExpression;
                if (camino != null && EsVariable(camino.Instance) && cambios.TryGetValue(camino.Property.Name, out cambio))
                {
                    DbExpression destino = cambio(expression.Property.Name);
                    return destino is DbVariableReferenceExpression ? destino.Property(expression.Property.Name) : destino;
                }
                return base.Visit(expression);
            }

            private bool EsVariable(DbExpression instancia)
            {
                var referencia = instancia as DbVariableReferenceExpression;
                return referencia != null && referencia.VariableName == variable;
            }
        }

        private static string Archivo(DbConnection connection)
        {
            var datos = new DbConnectionStringBuilder { ConnectionString = connection.ConnectionString };
            string archivo = (string)datos["Data Source"];
            string carpeta = AppDomain.CurrentDomain.GetData("DataDirectory") as string ?? AppDomain.CurrentDomain.BaseDirectory;
            return Path.GetFullPath(archivo.Replace("|DataDirectory|", carpeta + Path.DirectorySeparatorChar));
        }

        /// <summary>
        /// CHARINDEX(buscado, texto): 1-based position of the first occurrence, 0 when absent. The
        /// generated SQL uses it for Contains and StartsWith.
        /// </summary>
        [SqliteFunction(Name = "CHARINDEX", Arguments = 2, FuncType = FunctionType.Scalar)]
        private sealed class CharIndex : SqliteFunction
        {
            /// <summary>
            /// The comparison is ordinal, so it is case-sensitive. Under SQL Server Compact's
            /// default case-insensitive collation, CHARINDEX('NORTE', 'Balanza norte') gives 9;
            /// here it gives 0. The optional third start argument that SQL Server accepts is not
            /// taken.
            /// </summary>
            public override object Invoke(object[] args)
            {
                if (args[0] == null || args[0] is DBNull || args[1] == null || args[1] is DBNull) return null;
                return (long)(Convert.ToString(args[1]).IndexOf(Convert.ToString(args[0]), StringComparison.Ordinal) + 1);
            }
        }
    }
}
