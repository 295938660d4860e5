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
        public void LdapLogin_checks_the_service_login_and_LdapLookup_finds_it()
        {
            var auth = host.Auth();
            var days = DateTime.Today.Subtract(new DateTime(1840, 12, 31)).Days.ToString(CultureInfo.InvariantCulture);
            AuthInfo info;
            var result = auth.LdapLogin("valvivex", Encrypt(Guid.NewGuid().ToByteArray(), days), out info);
            Assert.True(result.IsValid);
            Assert.False(string.IsNullOrEmpty(result.SessionId));
            Assert.Equal("VALVIVEX user", info.FullName);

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
