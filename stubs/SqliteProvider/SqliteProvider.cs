// Stand-in: a small Entity Framework 6 provider for SQLite over Mono.Data.Sqlite, in place of the school's
// SQL Server. It writes only the queries and inserts that the admin pages make; every value is a parameter.
using System;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.IO;
using System.Linq;
using System.Xml;
using Mono.Data.Sqlite;

namespace Stubs.Sqlite
{
    public class SqliteProviderServices : DbProviderServices
    {
        public static readonly SqliteProviderServices Instance = new SqliteProviderServices();

        /// <summary>
        /// The manifest token is always "3" whatever the connection, while EF6's SQL Server
        /// provider derives it from the server's version.
        /// </summary>
        protected override string GetDbProviderManifestToken(DbConnection connection) => "3";

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken) => new SqliteManifest();

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            var cmd = new SqliteCommand();
            foreach (var p in commandTree.Parameters)
                cmd.Parameters.Add(new SqliteParameter(p.Key));
            cmd.CommandText = new SqlWriter(cmd).Write(commandTree);
            return CreateCommandDefinition(cmd);
        }
    }

    class SqlWriter
    {
        readonly SqliteCommand cmd;

        public SqlWriter(SqliteCommand cmd) { this.cmd = cmd; }

        static string Quote(string name) => "\"" + name + "\"";

        static string Column(DbExpression e) => Quote(((DbPropertyExpression)e).Property.Name);

        public string Write(DbCommandTree tree)
        {
            if (tree is DbQueryCommandTree q)
                return Sql(q.Query);
            var t = (DbInsertCommandTree)tree;
            var table = Quote(((DbScanExpression)t.Target.Expression).Target.Name);
            var set = t.SetClauses.Cast<DbSetClause>().ToList();
            var sql = "INSERT INTO " + table + "(" + string.Join(",", set.Select(c => Column(c.Property)))
                + ") VALUES(" + string.Join(",", set.Select(c => Sql(c.Value))) + ")";
            if (t.Returning is DbNewInstanceExpression r)
                sql += "; SELECT " + string.Join(",", r.Arguments.Select(Column)) + " FROM " + table
                    + " WHERE changes()>0 AND rowid=last_insert_rowid()";
            return sql;
        }

        string From(DbExpressionBinding b) =>
            (b.Expression is DbScanExpression s ? Quote(s.Target.Name) : "(" + Sql(b.Expression) + ")") + " AS " + Quote(b.VariableName);

        string Sql(DbExpression e)
        {
            switch (e)
            {
                case DbProjectExpression p:
                    var row = (RowType)((CollectionType)p.ResultType.EdmType).TypeUsage.EdmType;
                    var args = ((DbNewInstanceExpression)p.Projection).Arguments;
                    return "SELECT " + string.Join(",", args.Select((a, i) => Sql(a) + " AS " + Quote(row.Properties[i].Name))) + " FROM " + From(p.Input);
                case DbFilterExpression f:
                    return "SELECT * FROM " + From(f.Input) + " WHERE " + Sql(f.Predicate);
                case DbLimitExpression l:
                    return "SELECT * FROM (" + Sql(l.Argument) + ") LIMIT " + Sql(l.Limit);
                case DbPropertyExpression p:
                    return Sql(p.Instance) + "." + Quote(p.Property.Name);
                case DbVariableReferenceExpression v:
                    return Quote(v.VariableName);
                case DbParameterReferenceExpression p:
                    return "@" + p.ParameterName;
                case DbConstantExpression c:
                    var name = "c" + cmd.Parameters.Count;
                    cmd.Parameters.Add(new SqliteParameter(name, c.Value));
                    return "@" + name;
                case DbNullExpression _:
                    return "NULL";
                case DbComparisonExpression c when c.ExpressionKind == DbExpressionKind.Equals:
                    return "(" + Sql(c.Left) + " = " + Sql(c.Right) + ")";
                case DbAndExpression a:
                    return "(" + Sql(a.Left) + " AND " + Sql(a.Right) + ")";
                case DbOrExpression o:
                    return "(" + Sql(o.Left) + " OR " + Sql(o.Right) + ")";
                case DbIsNullExpression n:
                    return "(" + Sql(n.Argument) + " IS NULL)";
                case DbFunctionExpression f when f.Function.FullName == "Edm.Month":
                    return "CAST(strftime('%m'," + Sql(f.Arguments[0]) + ") AS INTEGER)";
            }
            // Any other expression, such as a comparison other than equality, a sort or a join,
            // throws NotSupportedException naming its kind, where EF6's SQL Server provider
            // translates these to SQL.
            throw new NotSupportedException(e.ExpressionKind.ToString());
        }
    }

    class SqliteManifest : DbXmlEnabledProviderManifest
    {
        const string Xml = @"<ProviderManifest Namespace=""SQLite"" xmlns=""http://schemas.microsoft.com/ado/2006/04/edm/providermanifest""><Types>
<Type Name=""int"" PrimitiveTypeKind=""Int32"" />
<Type Name=""text"" PrimitiveTypeKind=""String""><FacetDescriptions><MaxLength Minimum=""1"" Maximum=""2147483647"" DefaultValue=""2147483647"" Constant=""false"" />
<Unicode DefaultValue=""true"" Constant=""true"" /><FixedLength DefaultValue=""false"" Constant=""true"" /></FacetDescriptions></Type>
<Type Name=""datetime"" PrimitiveTypeKind=""DateTime""><FacetDescriptions><Precision DefaultValue=""3"" Constant=""true"" /></FacetDescriptions></Type>
</Types></ProviderManifest>";

        public SqliteManifest() : base(XmlReader.Create(new StringReader(Xml))) { }

        public override TypeUsage GetEdmType(TypeUsage storeType) =>
            TypeUsage.CreateDefaultTypeUsage(PrimitiveType.GetEdmPrimitiveType(((PrimitiveType)storeType.EdmType).PrimitiveTypeKind));

        /// <summary>
        /// Mapping a model type to a store type always throws here, while EF6's SQL Server provider
        /// returns the matching store type, such as nvarchar for strings.
        /// </summary>
        public override TypeUsage GetStoreType(TypeUsage edmType) => throw new NotSupportedException();

        protected override XmlReader GetDbInformation(string informationType) => throw new NotSupportedException(informationType);
    }
}
