// Adapter, not part of legalForum: SQLite stands in for SQL Server. It lets the EF6 provider System.Data.SQLite.EF6
// 1.0.115.5 run over System.Data.SQLite 2.0.4: it builds the provider's manifest without the connection-string parser
// that 2.0.4 lacks, and turns the provider's last_rows_affected() into SQLite's changes().
using System;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.SQLite;
using System.Data.SQLite.EF6;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml;

namespace legalForum
{
    public class SQLiteConfiguration : DbConfiguration
    {
        public SQLiteConfiguration()
        {
            SetProviderFactory("System.Data.SQLite", SQLiteFactory.Instance);
            SetProviderServices("System.Data.SQLite", new SQLiteAdapter());
        }
    }

    class SQLiteAdapter : DbProviderServices
    {
        static readonly Assembly ef6 = typeof(SQLiteProviderFactory).Assembly;
        static readonly DbProviderServices inner = (DbProviderServices)ef6.GetType("System.Data.SQLite.EF6.SQLiteProviderServices")
            .GetField("Instance", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);

        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            return inner.GetProviderManifestToken(connection);
        }

        /// <summary>
        /// Unlike the provider's own manifest, which reads options such as the date-time format
        /// from the manifest token, this ignores manifestToken, so the format stays fixed whatever
        /// the connection string says.
        /// </summary>
        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            Type type = ef6.GetType("System.Data.SQLite.EF6.SQLiteProviderManifest");
            object manifest = FormatterServices.GetUninitializedObject(type);
            typeof(DbXmlEnabledProviderManifest).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(XmlReader) }, null)
                .Invoke(manifest, new object[] { XmlReader.Create(ef6.GetManifestResourceStream("System.Data.SQLite.SQLiteProviderServices.ProviderManifest.xml")) });
            FieldInfo format = type.GetField("_dateTimeFormat", BindingFlags.Instance | BindingFlags.NonPublic);
            format.SetValue(manifest, SQLiteDateFormats.ISO8601); // the provider's default
            return (DbProviderManifest)manifest;
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            DbCommand command = inner.CreateCommandDefinition(providerManifest, commandTree).CreateCommand();
            command.CommandText = command.CommandText.Replace("last_rows_affected()", "changes()");
            return CreateCommandDefinition(command);
        }
    }
}
