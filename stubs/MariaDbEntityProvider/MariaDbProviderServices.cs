// Stand-in for an Entity Framework 4 store provider for MariaDB: the provider services and the
// provider manifest (the store types int, varchar, longtext, float and datetime).
using System;
using System.Data;
using System.Data.Common;
using System.Data.Common.CommandTrees;
using System.Data.Metadata.Edm;
using System.Xml;

namespace MariaDbEntityProvider
{
    public sealed class MariaDbProviderServices : DbProviderServices
    {
        public static readonly MariaDbProviderServices Instance = new MariaDbProviderServices();

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            return CreateCommandDefinition(SqlGenerator.Generate(commandTree));
        }

        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            // The token is fixed and the connection is never read; Entity Framework's SQL Server
            // provider instead opens the connection to derive its token from the server version.
            return "10";
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            // The token is ignored and one manifest serves any token; the SQL Server provider
            // picks its manifest by token and throws on one it does not know.
            return new MariaDbProviderManifest();
        }
    }

    internal sealed class MariaDbProviderManifest : DbXmlEnabledProviderManifest
    {
        internal MariaDbProviderManifest()
            : base(XmlReader.Create(typeof(MariaDbProviderManifest).Assembly.GetManifestResourceStream("MariaDbEntityProvider.ProviderManifest.xml")))
        {
        }

        public override TypeUsage GetEdmType(TypeUsage storeType)
        {
            string name = storeType.EdmType.Name;
            PrimitiveType edmType = PrimitiveType.GetEdmPrimitiveType(((PrimitiveType)storeType.EdmType).PrimitiveTypeKind);
            Facet facet;
            switch (name)
            {
                case "varchar":
                    if (storeType.Facets.TryGetValue("MaxLength", false, out facet) && facet.Value is int)
                    {
                        return TypeUsage.CreateStringTypeUsage(edmType, true, false, (int)facet.Value);
                    }
                    return TypeUsage.CreateStringTypeUsage(edmType, true, false);
                case "longtext":
                    return TypeUsage.CreateStringTypeUsage(edmType, true, false);
                case "datetime":
                    if (storeType.Facets.TryGetValue("Precision", false, out facet) && facet.Value is byte)
                    {
                        return TypeUsage.CreateDateTimeTypeUsage(edmType, (byte)facet.Value);
                    }
                    return TypeUsage.CreateDateTimeTypeUsage(edmType, null);
                default:
                    return TypeUsage.CreateDefaultTypeUsage(edmType);
            }
        }

        public override TypeUsage GetStoreType(TypeUsage edmType)
        {
            PrimitiveType primitive = (PrimitiveType)edmType.EdmType;
            Facet facet;
            switch (primitive.PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.Int32:
                    return TypeUsage.CreateDefaultTypeUsage(StoreTypeNameToStorePrimitiveType["int"]);
                case PrimitiveTypeKind.Single:
                    return TypeUsage.CreateDefaultTypeUsage(StoreTypeNameToStorePrimitiveType["float"]);
                case PrimitiveTypeKind.DateTime:
                    return TypeUsage.CreateDateTimeTypeUsage(StoreTypeNameToStorePrimitiveType["datetime"], null);
                case PrimitiveTypeKind.String:
                    if (edmType.Facets.TryGetValue("MaxLength", false, out facet) && facet.Value is int && (int)facet.Value <= 65535)
                    {
                        return TypeUsage.CreateStringTypeUsage(StoreTypeNameToStorePrimitiveType["varchar"], true, false, (int)facet.Value);
                    }
                    return TypeUsage.CreateStringTypeUsage(StoreTypeNameToStorePrimitiveType["longtext"], true, false);
                default:
                    throw new NotSupportedException("The type " + primitive.Name + " has no MariaDB store type here.");
            }
        }

        protected override XmlReader GetDbInformation(string informationType)
        {
            // Every information type throws, whereas SQL Server's manifest returns readers for its
            // store schema definition and mapping.
            throw new ProviderIncompatibleException("The MariaDB provider offers no " + informationType + ".");
        }
    }
}
