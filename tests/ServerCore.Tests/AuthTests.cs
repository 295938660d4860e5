using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.Text;
using System.Xml;
using Npgsql;
using valvivex.servercore;
using Xunit;

namespace ServerCore.Tests
{
    [Collection("host")]
    public class AuthTests
    {
        private readonly ServerCoreHost host;

        public AuthTests(ServerCoreHost host)
        {
            this.host = host;
        }

        [Fact]
        public void GetCert_answers_the_certificate_and_its_port()
        {
            int port;
            var cert = host.Auth().GetCert(out port);
            Assert.Equal(12383, port);
            Assert.StartsWith("MIICMTCCAZoCCQC9reXBSMrOKjAN", cert);
        }

        [Fact]
        public void AisSubscribe_creates_the_database_that_info_and_list_describe()
        {
            var auth = host.Auth();
            var aisUrl = "http://127.0.0.1:1/ais-" + Guid.NewGuid().ToString("N");
            XmlElement manifest;
            var dbid = auth.AisSubscribe("AMICUS", aisUrl + "/", "CERT", out manifest);
            try
            {
                Assert.Equal(aisUrl, manifest.SelectSingleNode("/aisUrl|//aisUrl").InnerText);

                XmlElement byId;
                Assert.True(auth.AisGetInfoById(dbid, out byId));
                Assert.Contains(aisUrl, byId.OuterXml);

                XmlElement byUrl;
                string serverName, serverPort;
                Guid foundId;
                Assert.True(auth.AisGetInfoByUrl("AMICUS", aisUrl, out byUrl, out serverName, out serverPort, out foundId));
                Assert.Equal(dbid, foundId);
                Assert.Equal("12343", serverPort);

                var list = ServerCoreHost.Http(ServerCoreHost.G2Url + "/GetAisList", null);
                Assert.Equal(HttpStatusCode.OK, list.Item1);
                Assert.Contains(dbid.ToString("N"), list.Item2);

                // The same AIS again is refused and leaves no second database.
                Assert.Throws<FaultException<ExceptionDetail>>(() => auth.AisSubscribe("AMICUS", aisUrl, "CERT", out manifest));
                Assert.False(auth.AisGetInfoById(Guid.NewGuid(), out byId));
            }
            finally
            {
                DropDatabase(dbid);
            }
        }

        [Fact]
        public void AisUnsubscribe_drops_the_database()
        {
            var auth = host.Auth();
            XmlElement manifest;
            var dbid = auth.AisSubscribe("AMICUS", "http://127.0.0.1:1/unsubscribe-" + Guid.NewGuid().ToString("N"), "CERT", out manifest);
            try
            {
                Assert.True(new DatabaseManager().AisUnsubscribe(dbid));
                Assert.False(auth.AisGetInfoById(dbid, out manifest));
            }
            finally
            {
                DropDatabase(dbid);
            }
        }

        [Fact]
        public void AisInitModule_applies_the_module_change_file_and_maps_its_address()
        {
            var auth = host.Auth();
            XmlElement manifest;
            var dbid = auth.AisSubscribe("AMICUS", "http://127.0.0.1:1/module-" + Guid.NewGuid().ToString("N"), "CERT", out manifest);
            // The module's change file as a release ships it: an SQLite file with its schema version
            // and the commands up to it.
            var moduleDir = Path.Combine(host.Root, "bin", "ordering-2");
            Directory.CreateDirectory(moduleDir);
            try
            {
                using (var file = new System.Data.SQLite.SQLiteConnection("Data Source=" + Path.Combine(moduleDir, "ordering.pg")))
                {
                    file.Open();
                    foreach (var sql in new[] {
                        "CREATE TABLE manifest (property TEXT, value TEXT)", "INSERT INTO manifest VALUES ('version', '2')",
                        "CREATE TABLE commands (version INTEGER, command TEXT)",
                        "INSERT INTO commands VALUES (1, 'CREATE TABLE ordering.orders (id integer)')",
                        "INSERT INTO commands VALUES (2, 'ALTER TABLE ordering.orders ADD note text')" })
                    {
                        using (var cmd = file.CreateCommand())
                        {
                            cmd.CommandText = sql;
                            cmd.ExecuteScalar();
                        }
                    }
                }

                auth.AisInitModule(dbid, "ordering", 2, out manifest);
                Assert.NotNull(manifest);
                Sql("ais" + dbid.ToString("N"), "INSERT INTO ordering.orders (id, note) VALUES (1, 'x')");
                Assert.True(File.Exists(Path.Combine(host.Root, "data", "core", dbid.ToString("N").ToUpperInvariant() + ".ORDERING.location")));
                // The AIS manifest lists the module by that file.
                Assert.True(auth.AisGetInfoById(dbid, out manifest));
                Assert.Contains("name=\"ordering\"", manifest.OuterXml);
                // A module without a folder in bin is refused.
                Assert.Throws<FaultException<ExceptionDetail>>(() => auth.AisInitModule(dbid, "missing", 1, out manifest));
            }
            finally
            {
                System.Data.SQLite.SQLiteConnection.ClearAllPools();
                Directory.Delete(moduleDir, true);
                DropDatabase(dbid);
            }
        }

        [Fact]
        public void AisSubscribe_of_a_MEDICUS_AIS_passes_over_the_shipped_change_files()
        {
            // The change files as servercore.sh lays them out from 016's changefiles/*.sql.
            var dirs = new System.Collections.Generic.List<string>();
            foreach (var sql in Directory.GetFiles(Path.Combine(host.RepoDir, "valvivex.servercore", "changefiles"), "*.sql"))
            {
                var name = Path.GetFileNameWithoutExtension(sql);
                dirs.Add(Path.Combine(host.Root, "bin", name + "-1"));
                Directory.CreateDirectory(dirs[dirs.Count - 1]);
                using (var file = new System.Data.SQLite.SQLiteConnection("Data Source=" + Path.Combine(dirs[dirs.Count - 1], name + ".pg")))
                {
                    file.Open();
                    using (var cmd = file.CreateCommand())
                    {
                        cmd.CommandText = File.ReadAllText(sql);
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            var dbid = Guid.Empty;
            try
            {
                XmlElement manifest;
                dbid = host.Auth().AisSubscribe("MEDICUS", "127.0.0.1/3050:/var/tmp/" + Guid.NewGuid().ToString("N") + ".fdb", "CERT", out manifest);
                Sql("ais" + dbid.ToString("N"), "INSERT INTO integration.patient (id) VALUES (1)");
            }
            finally
            {
                System.Data.SQLite.SQLiteConnection.ClearAllPools();
                dirs.ForEach(d => Directory.Delete(d, true));
                if (dbid != Guid.Empty)
                    DropDatabase(dbid);
            }
        }

        [Fact]
        public void LdapLogin_refuses_a_wrong_service_password_and_LdapLookup_finds_the_service_user()
        {
            var auth = host.Auth();
            AuthInfo info;
            Assert.False(auth.LdapLogin("valvivex", Encrypt(new byte[0], "1"), out info).IsValid);
            Assert.Null(info);

            AuthInfo found;
            Assert.True(auth.LdapLookup(new Guid("D443BB3A-6F64-454C-915D-7D12BF203694"), out found).IsSucessful);
            auth.Logout();
        }

        /// <summary>The password as the client sends it: salt and text, CMS-enveloped for the server's certificate.</summary>
        private static string Encrypt(byte[] salt, string password)
        {
            byte[] pfx;
            using (var s = typeof(Auth).Assembly.GetManifestResourceStream("valvivex.servercorelib.certificate.pfx"))
            using (var ms = new MemoryStream())
            {
                s.CopyTo(ms);
                pfx = ms.ToArray();
            }
            var cert = new X509Certificate2(new X509Certificate2(pfx, "PFX_PASSWORD_PLACEHOLDER").RawData);
            var text = Encoding.UTF8.GetBytes(password);
            var content = new byte[salt.Length + text.Length];
            salt.CopyTo(content, 0);
            text.CopyTo(content, salt.Length);
            var cms = new EnvelopedCms(new ContentInfo(content));
            cms.Encrypt(new CmsRecipient(cert));
            return Convert.ToBase64String(cms.Encode());
        }

        internal static void DropDatabase(Guid dbid)
        {
            Sql("postgres", "DROP DATABASE IF EXISTS ais" + dbid.ToString("N") + " WITH (FORCE)");
        }

        internal static void Sql(string database, string sql)
        {
            var cfg = new ixberen.ValvivexServerConfig2();
            using (var con = new NpgsqlConnection(string.Format("Server=127.0.0.1;Port={0};Database={1};User ID={2};Password={3};Pooling=false;Enlist=false",
                cfg.ResolvePostgressPort(), database, cfg.GetPostgresSuperUserName(), cfg.GetPostgresSuperUserPassword())))
            {
                con.Open();
                using (var cmd = con.CreateCommand())
                {
                    cmd.CommandText = sql;
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }
}
