/*
 * Manages one PostgreSQL database per registered AIS on the local server. Each is named "ais" plus
 * the hex digits of its id and labelled with an AisDbWrapper XML record stored as the database
 * comment. AisSubscribe creates and labels such a database, AisGetDbId finds one by scanning those
 * comments for a URL and type, and AisUnsubscribe drops it; these connect as the configured
 * superuser to the postgres database on 127.0.0.1. AisInitModule brings a module's schemas up to
 * its change files and writes an nginx location file, while manifest requests are delegated to
 * CgmserverManifestBuilder.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.IO;
using System.Diagnostics;
using Npgsql;
using ixberen;
using valvivex.lib;
using valvivex.servermanager;
using valvivex.servercorelib;
using System.Xml;
using System.Xml.Schema;

namespace valvivex.servercore {
  public class DatabaseManager {
    private const string AISPREFIX = "ais";
    private const string connectionString = "";
    private IValvivexServerConfig2 valvivexServerConfig;
    private CgmserverManifestBuilder serverManifestBuilder;
    /// <summary>
    /// Trace switch named after the lower-cased class name and enabled by default ("1"); every
    /// Logger.WriteToLog call here passes it.
    /// </summary>
    private static BooleanSwitch ssIntf = new BooleanSwitch(typeof(DatabaseManager).Name.ToLowerInvariant(), string.Format("Protokoluje rozhraní {0}", typeof(DatabaseManager)), "1");

    public DatabaseManager(
      IValvivexServerConfig2 valvivexServerConfig
    ) {
      Logger.WriteToLog(ssIntf, "+DatabaseManager");
      this.valvivexServerConfig = valvivexServerConfig;
      this.serverManifestBuilder = new CgmserverManifestBuilder(valvivexServerConfig);
      Logger.WriteToLog(ssIntf, "-DatabaseManager");
    }

    public DatabaseManager()
      :this(new ValvivexServerConfig2()) {
    }

    public bool AisGetDbId(
      string AisType,
      string AisUrl,
      out Guid DbId,
      out string Certificate
    ) {
      Logger.WriteToLog(ssIntf, "+AisGetDbId", AisType, AisUrl);
      bool result = false;
      DbId = Guid.Empty;
      Certificate = null;
      // Connects to the postgres maintenance database, from which every database and its shared
      // comment can be listed; pooling is capped at two connections.
      string port = valvivexServerConfig.ResolvePostgressPort();
      string adminConnectionString = string.Format(
        "Server=127.0.0.1;Port={2};Database=postgres;User ID={0};Password={1};Encoding=UTF8;Enlist=false;CommandTimeout=180;Pooling=True;MaxPoolSize=2",
        valvivexServerConfig.GetPostgresSuperUserName(),
        valvivexServerConfig.GetPostgresSuperUserPassword(),
        port
      );
      using (NpgsqlConnection conn = new NpgsqlConnection(adminConnectionString)) {
        conn.Open();
        using (NpgsqlCommand cmd = conn.CreateCommand()) {
          // pg_shdescription holds comments on shared objects such as databases. Each underscore
          // in the LIKE pattern matches exactly one character, so only names of "ais" plus that
          // fixed length are read.
          cmd.CommandText = @"SELECT pg_shdescription.description, pg_database.datname FROM pg_database JOIN pg_shdescription ON pg_shdescription.objoid=pg_database.oid WHERE pg_database.datname LIKE 'ais________________________________'";
          using (NpgsqlDataReader reader = cmd.ExecuteReader()) {
            while (reader.Read()) {
              string xml = reader.GetString(0);
              string dbName = reader.GetString(1);
              AisDbWrapper record;
              // A comment that does not parse as XML is skipped, so foreign or hand-made comments
              // do not stop the scan.
              try {
                record = new AisDbWrapper(xml);
              } catch {
                continue;
              }
              // The first record whose URL matches decides the result. A type mismatch ends the
              // scan with false instead of trying later rows, and a match returns the id parsed
              // from the database name plus the stored certificate.
              if (record.CompareAisUrl(AisUrl)) {
                if (!record.CompareAisType(AisType)) {
                  break;
                }
                DbId = dbName2DbId(dbName);
                Certificate = record.Certificate;
                result = true;
                break;
              }
            }
          }
        }
      }
      Logger.WriteToLog(ssIntf, "-AisGetDbId", DbId.ToString(), Certificate);
      return result;
    }

    public bool AisGetInfoById(
      Guid AisDbId,
      out XmlElement AisManifest,
      IValvivexServerConfig serverConfig
    ) {
      Logger.WriteToLog(ssIntf, "+AisGetInfoById", AisDbId, serverConfig);
      var result = this.serverManifestBuilder.CreateManifestById(AisDbId, out AisManifest);
      Logger.WriteToLog(ssIntf, "-AisGetInfoById", AisManifest != null ? AisManifest.OuterXml : null);
      return result;
    }

    public bool AisGetInfoByUrl(
      string AisType,
      string AisUrl,
      out XmlElement AisManifest,
      out Guid AisDbId
    ) {
      Logger.WriteToLog(ssIntf, "+AisGetInfoByUrl", AisType, AisUrl);
      var result = this.serverManifestBuilder.CreateManifestByAisTypeAndAisUrl(AisType, AisUrl, out AisManifest, out AisDbId);
      Logger.WriteToLog(ssIntf, "-AisGetInfoByUrl", AisDbId, AisManifest?.OuterXml);
      return result;
    }

    public void AisInitModule(
      Guid dbid,
      string moduleName,
      int moduleVersion,
      out XmlElement AisManifest,
      out bool nginxReloadNeeded
    ) {
      Logger.WriteToLog(ssIntf, "+AisInitModule", dbid, moduleName, moduleVersion);
      // 1. Ziskej schema
      // 2. Proved upgrade schematu

      bool result;
      try {
        nginxReloadNeeded = false;
        var defaultdbid = Guid.Empty;

        // initialize database - provede se pgupdater
        string databaseName = dbid.Equals(defaultdbid) ? "postgres" : AISPREFIX + dbid.ToString("N");
        // The module directory is bin\name-version under the server root, or bin\name when the
        // version is 0 or negative; for "lab" and 3 that is bin\lab-3.
        var moduleDirectorySufix = moduleVersion > 0
          ? string.Format("{0}-{1}", moduleName, moduleVersion)
          : string.Format("{0}", moduleName);
        var moduledir = Path.Combine(valvivexServerConfig.ResolveValvivexServerRootDir(), "bin", moduleDirectorySufix);
        var changeFiles = Directory.GetFiles(moduledir, "*.pg");
        Logger.WriteToLog(ssIntf, "AisInitModule", "Creating updater");
        foreach (string changeFilePath in changeFiles) {
          // Each *.pg file name, lower-cased, names the schema it upgrades; one name is restored
          // to its mixed-case form after lower-casing.
          var schema = Path.GetFileNameWithoutExtension(changeFilePath).ToLowerInvariant();
          if ("MedConnectCZ".ToLowerInvariant().Equals(schema) ) {
            schema = "MedConnectCZ";
          }
          Logger.WriteToLog(ssIntf, "AisInitModule", "schema", schema);
          using (DbUpdater updater = new DbUpdater(databaseName, schema, valvivexServerConfig)) {
            Logger.WriteToLog(ssIntf, "AisInitModule", "Processing changeFilePath", changeFilePath);
            using (ChangeFile changeFile = new ChangeFile(changeFilePath)) {
              // A file is applied only when its SchemaVersion exceeds the version the updater
              // reports. In that case every change GetChanges returns for the current version is
              // applied, then Commit receives targetVersion; a schema already at 5 with a file at
              // 5 is skipped.
              int baseVersion = updater.GetSchemaVersion();
              int targetVersion = changeFile.SchemaVersion;
              if (targetVersion > baseVersion) {
                Logger.WriteToLog(ssIntf, "AisInitModule", "targetVersion > baseVersion", targetVersion, baseVersion);
                foreach (string sql in changeFile.GetChanges(baseVersion)) {
                  updater.ApplyChange(sql);
                }
                Logger.WriteToLog(ssIntf, "AisInitModule", "Before Commit", targetVersion, baseVersion);
                updater.Commit(targetVersion);
              }
            }
            Logger.WriteToLog(ssIntf, "AisInitModule", "Done changeFilePath", changeFilePath);
          }
        }

        Logger.WriteToLog(ssIntf, "AisInitModule", "Before mapping file");

        // vytvoření/aktualizace mapování OCN adres do db
        if (createMappingFile(dbid, moduleName, moduleVersion)) {
          nginxReloadNeeded = true;
        }

        result = serverManifestBuilder.CreateManifestById(
          dbid,
          out AisManifest
        );
    } catch (Exception e) {
        Logger.WriteToLog(ssIntf, "AisInitModule", e, dbid, moduleName, moduleVersion);
        throw;
      }
      // The builder's result is only logged; the method reports through its out parameters.
      Logger.WriteToLog(ssIntf, "-AisInitModule", AisManifest.OuterXml, nginxReloadNeeded, result);
      return;

    }

    public void AisKeepAlive(
      Guid dbid
    ) {
    }

    public Guid AisSubscribe(
      string AisType,
      string AisUrl,
      string Certificate,
      out XmlElement AisManifest
    ) {
      Logger.WriteToLog(ssIntf, "+AisSubscribe", AisType, AisUrl, Certificate);
      AisManifest = null;
      // The returned id is parsed back from the generated database name, so it matches the name
      // the database gets; dbName2DbId throws if that name lacks the ais prefix or a GUID.
      Guid newDbId = Guid.NewGuid();
      string dbName = AisSubscribers.GenerateDbName(newDbId);
      Guid DbId = dbName2DbId(dbName);
      string adminConnectionString = string.Format(
          "Server=127.0.0.1;Port={2};Database=postgres;User ID={0};Password={1};Encoding=UTF8;Enlist=false;CommandTimeout=180;Pooling=True;MaxPoolSize=2",
          valvivexServerConfig.GetPostgresSuperUserName(),
          valvivexServerConfig.GetPostgresSuperUserPassword(),
          valvivexServerConfig.ResolvePostgressPort()
          );

      Guid existingAisDbId;
      string existingCertificate;
      // Registration is refused when AisGetDbId finds the URL with the same type. It goes ahead
      // when the first record with that URL has a different type, since the lookup then reports
      // false.
      var existingAis = AisGetDbId(AisType, AisUrl, out existingAisDbId, out existingCertificate);
      Logger.WriteToLog(ssIntf, "AisSubscribe", "AisGetDbId", existingAis);
      if (existingAis) {
        var exception = new ArgumentException(
          string.Format("Ambulantní systém se zadaným certifikátem byl již k VALVIVEX SERVERU připojen. Certifikát:{0}", Certificate),
          "Certificate"
          );
        Logger.WriteToLog(ssIntf, "AisSubscribe", exception);
        throw exception;
      }


      using (NpgsqlConnection conn = new NpgsqlConnection(adminConnectionString)) {
        conn.Open();
        using (NpgsqlCommand cmd = conn.CreateCommand()) {
          // CREATE DATABASE runs outside the try below, so a failure here leaves nothing to drop.
          cmd.CommandText = "CREATE DATABASE " + dbName + ";";
          Logger.WriteToLog(ssIntf, "AisSubscribe", "Create database", dbName, cmd.CommandText);
          cmd.ExecuteNonQuery();
        }

        // Any failure after the database exists, whether in setting the comment, parsing the
        // manifest or updating the service schema, drops the database again before rethrowing.
        try {
          using (NpgsqlCommand cmd = conn.CreateCommand()) {
            // The record is normalized and SQL-escaped before it becomes the database comment,
            // while the manifest returned to the caller is parsed from the unnormalized XML.
            string xml = AisDbWrapper.Create(
              AisType,
              AisUrl,
              Certificate
            );

            var normalizedXml = LdapToolbox.NormalizeAisUrl(xml);
            var escapedXml = LdapToolbox.EscapeSqlString(normalizedXml);
            cmd.CommandText = "COMMENT ON DATABASE " + dbName + " IS '" + escapedXml + "';";
            Logger.WriteToLog(ssIntf, "AisSubscribe", "Comment on Database", dbName, escapedXml, cmd.CommandText );
            cmd.ExecuteNonQuery();

            XmlDocument manifestDoc = new XmlDocument {
              XmlResolver = null
            };
            manifestDoc.LoadXml(xml);
            AisManifest = manifestDoc.DocumentElement;
          }
          Logger.WriteToLog(ssIntf, "AisSubscibe", "Before", "SchemaUpdater.UpdateServiceSchemaWithoutPgStartup");
          PostgresSchemaUpgrade.DbScema.SchemaUpdater.UpdateServiceSchemaWithoutPgStartup(valvivexServerConfig, null);
          Logger.WriteToLog(ssIntf, "AisSubscibe", "After", "SchemaUpdater.UpdateServiceSchemaWithoutPgStartup");
        } catch {
          Trace.WriteLine(string.Format("AisSubscribe|Drop database|{0}", dbName));
          using (NpgsqlCommand cmd = conn.CreateCommand()) {
            // Other sessions on the new database are terminated first because PostgreSQL refuses
            // DROP DATABASE while anyone is connected to it.
            cmd.CommandText = @"SELECT pg_terminate_backend(pg_stat_activity.pid) FROM pg_stat_activity WHERE pg_stat_activity.datname = '" + dbName + @"' AND pid <> pg_backend_pid()";
            Logger.WriteToLog(ssIntf, "AisSubscribe", "cmd.CommandText", cmd.CommandText);
            cmd.ExecuteNonQuery();
            cmd.CommandText = string.Format(@"DROP DATABASE {0};", dbName);
            Logger.WriteToLog(ssIntf, "AisSubscribe", "cmd.CommandText", cmd.CommandText);
            cmd.ExecuteNonQuery();
        }
          throw;
        }
      }
      Logger.WriteToLog(ssIntf, "-AisSubscribe", DbId);
      return DbId;
    }

    public bool AisUnsubscribe(
      Guid DbId
    ) {
      // Returns false instead of throwing on any error, including a database that does not exist;
      // sessions on it are terminated first so the drop is not refused.
      bool result = true;
      try {
        string dbName = AisSubscribers.GenerateDbName(DbId);
        Trace.WriteLine(string.Format("AisUnSubscribe|{0}", dbName));

        string adminConnectionString = string.Format(
          "Server=127.0.0.1;Port={2};Database=postgres;User ID={0};Password={1};Encoding=UTF8;Enlist=false;CommandTimeout=180;Pooling=True;MaxPoolSize=2",
          valvivexServerConfig.GetPostgresSuperUserName(),
          valvivexServerConfig.GetPostgresSuperUserPassword(),
          valvivexServerConfig.ResolvePostgressPort()
          );
        using (NpgsqlConnection conn = new NpgsqlConnection(adminConnectionString))
        using (NpgsqlCommand cmd = conn.CreateCommand()) {
          conn.Open();
          cmd.CommandText = @"SELECT pg_terminate_backend(pg_stat_activity.pid) FROM pg_stat_activity WHERE pg_stat_activity.datname = '" + dbName + @"' AND pid <> pg_backend_pid()";
          Logger.WriteToLog(ssIntf, "AisUnsubscribe", "cmd.CommandText", cmd.CommandText);
          cmd.ExecuteNonQuery();
          cmd.CommandText = string.Format("DROP DATABASE {0};", dbName);
          Logger.WriteToLog(ssIntf, "AisUnsubscribe", "cmd.CommandText", cmd.CommandText);
          cmd.ExecuteNonQuery();
        }
      } catch(Exception e) {
        Logger.WriteToLog(ssIntf, "AisUnsubscribe", e);
        result = false;
      }
      return result;
    }

    #region private: static methods
    private bool createMappingFile(
      Guid dbid,
      string moduleName,
      int moduleVersion
    ) {
      Logger.WriteToLog(ssIntf, "createMappingFile", dbid, moduleName, moduleVersion);
      bool fileChanged = false;
      // For module "lab" the file is data\core\<ID>.LAB.location under the server root, with the
      // id written as 32 upper-case hex digits.
      string locationFileName = string.Format("data\\core\\{0}.{1}.location", dbid.ToString("N").ToUpperInvariant(), moduleName.ToUpperInvariant());
      string locationFilePath = Path.Combine(valvivexServerConfig.ResolveValvivexServerRootDir(), locationFileName);

      string locationFile;
      using (TextWriter sw = new StringWriter()) {
        // ^~ makes nginx treat /a/<ID>/<MODULE> as a prefix match that skips regex locations; the
        // block includes the .aisloc file named with the module name and version.
        sw.WriteLine(string.Format("location ^~ /a/{0}/{1}", dbid.ToString("N").ToUpperInvariant(),
            moduleName.ToUpperInvariant()));
        sw.WriteLine("{");
        sw.WriteLine(string.Format("include ../bin/{0}-{1}.aisloc;", moduleName, moduleVersion));
        sw.WriteLine("}");
        sw.Flush();
        locationFile = sw.ToString();
      }

      // The file is rewritten only when it is missing or its text differs exactly, so the returned
      // flag shows whether nginx sees new content.
      if (!File.Exists(locationFilePath)) {
        fileChanged = true;
      } else {
        string oldContent = File.ReadAllText(locationFilePath);
        if (!string.Equals(locationFile, oldContent)) {
          fileChanged = true;
        }
      }
      if (fileChanged) {
        File.WriteAllText(locationFilePath, locationFile);
      }
      Logger.WriteToLog(ssIntf, "-createMappingFile");
      return fileChanged;
    }

    private Guid dbName2DbId(
      string dbName
    ) {
      Logger.WriteToLog(ssIntf, "+dbName2DbId", dbName);
      Guid id;
      // Expects "ais" followed by text the Guid constructor accepts, such as the 32-digit N form.
      // A bad GUID or a missing prefix becomes an ArgumentException, and for a bad GUID it wraps
      // the parse error.
      if (dbName.StartsWith(AISPREFIX)) {
        string idText = dbName.Remove(0, DatabaseManager.AISPREFIX.Length);
        try {
          id = new Guid(idText);
        } catch (Exception e) {
          Logger.WriteToLog(ssIntf, "dbName2DbId", e);
          throw new ArgumentException(string.Format("Zadané jméno databáze \"{0}\" neobsahuje platný guid.", dbName), e);
        }
      } else {
        var exception = new ArgumentException(string.Format("Zadané jméno databáze \"{0}\" neobsahuje očekávaný prefix \"{1}\".", dbName, AISPREFIX));
        Logger.WriteToLog(ssIntf, "dbName2DbId", exception);
        throw exception;
      }
      Logger.WriteToLog(ssIntf, "+dbName2DbId", id);
      return id;
    }
    #endregion
  }
}
