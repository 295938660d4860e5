/*
 * Exposes a connection's string, type name, schema helper and provider file name.
 */
namespace MSQL
{
    public interface IConnectionInfo
    {
        string ConnectionString { get; }

        string ConnectionTypeName { get; }

        ISchemaReaderHelper DbHelper { get; }

        string ProviderFileName { get; }
    }
}
