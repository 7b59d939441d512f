// Stand-in for the database server (SQL Server in the original): an Entity Framework 6 provider over Debian's
// Mono.Data.Sqlite, one SQLite file per DbContext. No EF6 provider that runs on this machine is served.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.IO;
using System.Linq;
using System.Xml;

namespace BelriTra.Stubs
{
    public class SqliteProviderServices : DbProviderServices
    {
        public static readonly SqliteProviderServices Instance = new SqliteProviderServices();

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            return CreateCommandDefinition(SqliteSqlGenerator.CreateCommand(commandTree));
        }

        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            // Every connection gets the same fixed token without being opened, whereas
            // SqlProviderServices derives its token from the server version.
            return SqliteProviderManifest.Token;
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return new SqliteProviderManifest();
        }

        protected override string DbCreateDatabaseScript(string providerManifestToken, StoreItemCollection storeItemCollection)
        {
            return string.Join(";\n", SqliteSqlGenerator.CreateTables(storeItemCollection));
        }

        protected override void DbCreateDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(DatabasePath(connection)));
            bool wasClosed = connection.State == System.Data.ConnectionState.Closed;
            if (wasClosed)
                connection.Open();
            try
            {
                foreach (string statement in SqliteSqlGenerator.CreateTables(storeItemCollection))
                {
                    using (DbCommand command = connection.CreateCommand())
                    {
                        command.CommandText = statement;
                        command.ExecuteNonQuery();
                    }
                }
            }
            finally
            {
                if (wasClosed)
                    connection.Close();
            }
        }

        protected override bool DbDatabaseExists(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            var file = new FileInfo(DatabasePath(connection));
            return file.Exists && file.Length > 0;
        }

        protected override void DbDeleteDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            File.Delete(DatabasePath(connection));
        }

        /// <summary>
        /// The file of "Data Source", with |DataDirectory| as App_Data
        /// </summary>
        private static string DatabasePath(DbConnection connection)
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = connection.ConnectionString };
            string source = (string)builder["Data Source"];
            const string dataDirectory = "|DataDirectory|";
            if (!source.StartsWith(dataDirectory))
                return source;
            string folder = AppDomain.CurrentDomain.GetData("DataDirectory") as string ?? AppDomain.CurrentDomain.BaseDirectory;
            return Path.Combine(folder, source.Substring(dataDirectory.Length).TrimStart('/', '\\'));
        }
    }

    /// <summary>
    /// The store types, each declared as the column type that Mono.Data.Sqlite reads back as the CLR type EF expects
    /// </summary>
    public class SqliteProviderManifest : DbXmlEnabledProviderManifest
    {
        public const string Token = "sqlite";

        private static readonly Dictionary<PrimitiveTypeKind, string> StoreTypes = new Dictionary<PrimitiveTypeKind, string>
        {
            { PrimitiveTypeKind.Int32, "int" },
            { PrimitiveTypeKind.Int64, "bigint" },
            { PrimitiveTypeKind.Boolean, "bit" },
            { PrimitiveTypeKind.DateTime, "datetime" },
            { PrimitiveTypeKind.Guid, "uniqueidentifier" },
            { PrimitiveTypeKind.Decimal, "decimal" },
            { PrimitiveTypeKind.String, "nvarchar" },
            { PrimitiveTypeKind.Binary, "blob" }
        };

        /// <summary>
        /// The empty Functions list leaves no store functions, such as those behind SqlFunctions,
        /// for queries to call, unlike SqlProviderManifest.
        /// </summary>
        private const string Manifest = @"<ProviderManifest Namespace='SQLite' xmlns='http://schemas.microsoft.com/ado/2006/04/edm/providermanifest'>
  <Types>
    <Type Name='int' PrimitiveTypeKind='Int32' />
    <Type Name='bigint' PrimitiveTypeKind='Int64' />
    <Type Name='bit' PrimitiveTypeKind='Boolean' />
    <Type Name='datetime' PrimitiveTypeKind='DateTime'><FacetDescriptions><Precision Minimum='0' Maximum='7' DefaultValue='7' Constant='false' /></FacetDescriptions></Type>
    <Type Name='uniqueidentifier' PrimitiveTypeKind='Guid' />
    <Type Name='decimal' PrimitiveTypeKind='Decimal'><FacetDescriptions><Precision Minimum='1' Maximum='38' DefaultValue='18' Constant='false' /><Scale Minimum='0' Maximum='38' DefaultValue='0' Constant='false' /></FacetDescriptions></Type>
    <Type Name='nvarchar' PrimitiveTypeKind='String'><FacetDescriptions><MaxLength Minimum='1' Maximum='2147483647' DefaultValue='2147483647' Constant='false' /><Unicode DefaultValue='true' Constant='true' /><FixedLength DefaultValue='false' Constant='true' /></FacetDescriptions></Type>
    <Type Name='blob' PrimitiveTypeKind='Binary'><FacetDescriptions><MaxLength Minimum='1' Maximum='2147483647' DefaultValue='2147483647' Constant='false' /><FixedLength DefaultValue='false' Constant='true' /></FacetDescriptions></Type>
  </Types>
  <Functions />
</ProviderManifest>";

        public SqliteProviderManifest()
            : base(XmlReader.Create(new StringReader(Manifest)))
        {
        }

        public override TypeUsage GetEdmType(TypeUsage storeType)
        {
            return TypeUsage.CreateDefaultTypeUsage(PrimitiveType.GetEdmPrimitiveType(((PrimitiveType)storeType.EdmType).PrimitiveTypeKind));
        }

        public override TypeUsage GetStoreType(TypeUsage edmType)
        {
            string name;
            // Only the eight listed kinds map, so Byte, Int16, Double, Single, Time or
            // DateTimeOffset throw here, and the default usage drops facets such as MaxLength,
            // precision and scale, which SqlProviderManifest carries into the store type.
            if (!StoreTypes.TryGetValue(((PrimitiveType)edmType.EdmType).PrimitiveTypeKind, out name))
                throw new NotSupportedException("No SQLite store type for " + edmType.EdmType.Name);
            return TypeUsage.CreateDefaultTypeUsage(StoreTypeNameToStorePrimitiveType[name]);
        }

        protected override XmlReader GetDbInformation(string informationType)
        {
            // No store schema information is served, whereas SqlProviderManifest returns its
            // schema definition and mapping documents.
            throw new NotSupportedException(informationType);
        }
    }
}
