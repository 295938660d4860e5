/*
 * Declares a factory that opens a disposable handle per named database, which lists schemas and
 * reads each schema's manifest entries.
 */
namespace altetro
{
    public interface IPostgresAisDbFactory
    {
        IPostgresAisDb CreateAisPostgresDb(string dbName);
    }

    public interface IPostgresAisDb : System.IDisposable
    {
        System.Collections.Generic.IEnumerable<string> GetAllSchemas();
        System.Collections.Generic.IEnumerable<SchemaManifestEntry> ReadSchemaManifestEntries(string schemaName);
    }
}
