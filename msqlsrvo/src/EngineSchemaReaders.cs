using valvivex.lib;

// The schema reader of each engine that SqlDatabase picks by the moniker's extension. The common
// SchemaReader already builds the connection of the engine from the moniker (ConnectionInfo).

namespace MSQL.Fs
{
    /// <summary>SQLite database file (.db3) under the base directory.</summary>
    public class SchemaReader : MSQL.SchemaReader
    {
        public SchemaReader(string moniker, bool createNew, string baseDir, IValvivexServerConfig valvivexServerConfig)
            : base(moniker, createNew, baseDir, valvivexServerConfig) { }
    }
}

namespace MSQL.Pg
{
    /// <summary>PostgreSQL schema (.pg) on the local server at the configured port.</summary>
    public class SchemaReader : MSQL.SchemaReader
    {
        public SchemaReader(string moniker, bool createNew, string baseDir, IValvivexServerConfig valvivexServerConfig)
            : base(moniker, createNew, baseDir, valvivexServerConfig) { }
    }
}

namespace MSQL.Ms
{
    /// <summary>MS SQL tables (.ms) marked with the moniker.</summary>
    public class SchemaReader : MSQL.SchemaReader
    {
        public SchemaReader(string moniker, bool createNew, string baseDir, IValvivexServerConfig valvivexServerConfig)
            : base(moniker, createNew, baseDir, valvivexServerConfig) { }
    }
}
