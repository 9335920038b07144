// Stand-in for an Entity Framework 4 store provider for MariaDB (none is served by a registry):
// the factory that the connection string's provider= names, on the ADO.NET driver MySqlConnector.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Schema;
using MySqlConnector;

namespace MariaDbEntityProvider
{
    public sealed class MariaDbProviderFactory : DbProviderFactory, IServiceProvider
    {
        public static readonly MariaDbProviderFactory Instance = new MariaDbProviderFactory();

        static MariaDbProviderFactory()
        {
            LoadPermissiveSchemas();
        }

        public override DbConnection CreateConnection()
        {
            return new MySqlConnection();
        }

        public override DbCommand CreateCommand()
        {
            return new MySqlCommand();
        }

        public override DbParameter CreateParameter()
        {
            return new MySqlParameter();
        }

        public override DbConnectionStringBuilder CreateConnectionStringBuilder()
        {
            return new MySqlConnectionStringBuilder();
        }

        public object GetService(Type serviceType)
        {
            return serviceType == typeof(DbProviderServices) ? MariaDbProviderServices.Instance : null;
        }

        // Mono's System.Data.Entity lacks the XSD resources that validate CSDL, SSDL, MSL and the
        // provider manifest, so its caches of schema sets are filled with schemas that accept
        // each root element and skip what is inside it; Entity Framework's own loaders still
        // read and check the documents.
        private static void LoadPermissiveSchemas()
        {
            Assembly entity = typeof(DbProviderServices).Assembly;
            Type optionType = entity.GetType("System.Data.EntityModel.SchemaObjectModel.SchemaDataModelOption", true);
            Type helperType = entity.GetType("System.Data.EntityModel.SchemaObjectModel.Schema+SomSchemaSetHelper", true);
            Type memoizerType = entity.GetType("System.Data.Common.Utils.Memoizer`2", true).MakeGenericType(optionType, typeof(XmlSchemaSet));
            Type comparerType = typeof(EqualityComparer<>).MakeGenericType(optionType);
            object function = typeof(MariaDbProviderFactory).GetMethod("SchemaSetFunction", BindingFlags.NonPublic | BindingFlags.Static)
                .MakeGenericMethod(optionType).Invoke(null, null);
            object memoizer = Activator.CreateInstance(memoizerType, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null,
                new object[] { function, comparerType.GetProperty("Default").GetValue(null) }, null);
            helperType.GetField("_cachedSchemaSets", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, memoizer);

            Type mappingLoader = entity.GetType("System.Data.Mapping.StorageMappingItemLoader", true);
            mappingLoader.GetField("s_mappingXmlSchema", BindingFlags.NonPublic | BindingFlags.Static)
                .SetValue(null, SchemaSet(new[] { "http://schemas.microsoft.com/ado/2008/09/mapping/cs", "http://schemas.microsoft.com/ado/2009/11/mapping/cs", "urn:schemas-microsoft-com:windows:storage:mapping:CS" }, "Mapping"));
        }

        private static Func<TOption, XmlSchemaSet> SchemaSetFunction<TOption>()
        {
            XmlSchemaSet entityModel = SchemaSet(new[] { "http://schemas.microsoft.com/ado/2006/04/edm", "http://schemas.microsoft.com/ado/2008/09/edm", "http://schemas.microsoft.com/ado/2009/11/edm" }, "Schema");
            XmlSchemaSet providerModel = SchemaSet(new[] { "http://schemas.microsoft.com/ado/2006/04/edm/ssdl", "http://schemas.microsoft.com/ado/2009/02/edm/ssdl", "http://schemas.microsoft.com/ado/2009/11/edm/ssdl" }, "Schema");
            XmlSchemaSet manifestModel = SchemaSet(new[] { "http://schemas.microsoft.com/ado/2006/04/edm/providermanifest" }, "ProviderManifest");
            return option =>
            {
                switch (option.ToString())
                {
                    case "EntityDataModel":
                        return entityModel;
                    case "ProviderDataModel":
                        return providerModel;
                    default:
                        return manifestModel;
                }
            };
        }

        private static XmlSchemaSet SchemaSet(string[] namespaces, string rootElement)
        {
            XmlSchemaSet set = new XmlSchemaSet();
            foreach (string ns in namespaces)
            {
                // Each schema takes any child elements and attributes of the root unchecked
                // (processContents='skip'), so content that Microsoft's own XSDs would reject
                // passes validation here and is left to Entity Framework's loaders.
                string xsd = "<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema' elementFormDefault='qualified' targetNamespace='" + ns + "'>" +
                    "<xs:element name='" + rootElement + "'><xs:complexType><xs:sequence>" +
                    "<xs:any minOccurs='0' maxOccurs='unbounded' namespace='##any' processContents='skip' />" +
                    "</xs:sequence><xs:anyAttribute namespace='##any' processContents='skip' /></xs:complexType></xs:element></xs:schema>";
                using (XmlReader reader = XmlReader.Create(new StringReader(xsd)))
                {
                    set.Add(XmlSchema.Read(reader, null));
                }
            }
            set.Compile();
            return set;
        }
    }
}
