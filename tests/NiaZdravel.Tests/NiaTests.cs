using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using System.Xml;
using valvivex.nia;
using Xunit;

namespace NiaZdravel.Tests
{
    /// <summary>
    /// nia through ComStarter.Sukl with the user XML, as NiaExample does: the login opens the wait
    /// form, which starts the browser loader stand-in; it signs in at the sign-in stand-in.
    /// </summary>
    [Collection("servers")]
    public class NiaTests
    {
        private readonly ComStarter starter;
        private readonly ComSuklNia nia;
        private readonly string hash;

        public NiaTests(Servers servers)
        {
            var certificate = NiaExample.Program.ClientCertificate();
            CertStore.ExternalStore = new List<X509Certificate2> { certificate };
            hash = certificate.GetCertHashString();
            starter = new ComStarter();
            starter.Init(string.Format(NiaExample.Program.InitializeDoc, Servers.Port));
            nia = starter.Sukl;
        }

        private static XmlNode Result(string output)
        {
            var xml = new XmlDocument();
            xml.LoadXml(output);
            return xml.DocumentElement;
        }

        /// <summary>Logs in and answers the user XML with the login's UUID and token.</summary>
        private string LoggedIn()
        {
            Assert.True(nia.LoginStr(NiaExample.Program.User(hash), out var output), output);
            var result = Result(output);
            Assert.NotEmpty(result.SelectSingleNode("Token").InnerText);
            Assert.NotEmpty(result.SelectSingleNode("PlatiDo").InnerText);
            return NiaExample.Program.User(hash, "<UUID>" + result.SelectSingleNode("UUID").InnerText + "</UUID><NiaToken>" + result.SelectSingleNode("Token").InnerText + "</NiaToken>");
        }

        [Fact]
        public void Login_SignsInThroughTheBrowserAndGivesTheToken()
        {
            LoggedIn();
        }

        [Fact]
        public void Status_AnswersTheGatewayState()
        {
            Assert.True(nia.StatusStr(NiaExample.Program.User(hash), out var output));
            Assert.Equal("OK", Result(output).SelectSingleNode("status").InnerText);
        }

        [Fact]
        public void Refresh_ProlongsTheToken()
        {
            var user = LoggedIn();
            Assert.True(nia.ReloadStr(user, out var output));
            Assert.Null(Result(output).SelectSingleNode("error"));
        }

        [Fact]
        public void Logout_EndsTheLogin_ThenRefreshIsRefused()
        {
            var user = LoggedIn();
            Assert.True(nia.LogoutStr(user, out var output));
            Assert.Equal("logout", Result(output).SelectSingleNode("status").InnerText);

            nia.ReloadStr(user, out output);
            Assert.Equal("401", Result(output).SelectSingleNode("statusCode").InnerText);
            Assert.Contains("token expiroval", Result(output).SelectSingleNode("error").InnerText);
        }

        [Fact]
        public void Logout_WithoutAToken_GivesTheGatewaysError()
        {
            nia.LogoutStr(NiaExample.Program.User(hash), out var output);
            var result = Result(output);
            Assert.Equal("400", result.SelectSingleNode("statusCode").InnerText);
            Assert.Equal("Token není platný.", result.SelectSingleNode("error").InnerText);
            Assert.Equal("TOKEN", result.SelectSingleNode("kodChyby").InnerText);
        }

        [Fact]
        public void Logout_WithoutAToken_ReturnsFalse()
        {
            // The gateway's refusal is the call's result too, not only its XML.
            Assert.False(nia.LogoutStr(NiaExample.Program.User(hash), out var output), output);
        }

        [Fact]
        public void Login_WithTheDefaultBrowserMissing_ReportsTheError()
        {
            bool success = true;
            string output = null;
            var dialogs = ErrorDialogs.Closed(() => success = nia.LoginStr(NiaExample.Program.User(hash, "<VALVIVEXBrowser>0</VALVIVEXBrowser>"), out output));
            // No desktop opener (xdg-open) here: the shell start fails, the host shows the error.
            Assert.False(success);
            Assert.NotNull(Result(output).SelectSingleNode("exception"));
            Assert.Equal(new[] { "Chyba" }, dialogs);
        }

        [Fact]
        public void InsertUpdateChild_OnAnEmptyElement_FillsIt()
        {
            // As the wait form sets the poll timeout in a user XML that has an empty Timeout.
            var user = new valvivex.nia.extended.Xml("<user><Timeout /></user>");
            user.InsertUpdateChild("Timeout", 1400);
            Assert.Equal("<user><Timeout>1400</Timeout></user>", user.OuterXml);
        }

        [Fact]
        public void ExceptionTypeConvert_GivesDerivedExceptionsTheirOwnCodes()
        {
            // The mapping has no caller in nia yet; it is internal, so it is reached by reflection. Each
            // type is tested ahead of its base, whose code (-3, -7, -52, -32, -36) it would otherwise get.
            var convert = typeof(ComStarter).Assembly.GetType("valvivex.nia.ExceptionTypeConvert", true);
            int code(System.Exception e) => (int)convert.GetProperty("ErrorCode").GetValue(System.Activator.CreateInstance(convert, e));
            Assert.Equal(-27, code(new System.Globalization.CultureNotFoundException()));
            Assert.Equal(-51, code(new System.ComponentModel.InvalidAsynchronousStateException()));
            Assert.Equal(-20, code(new System.UriFormatException()));
            Assert.Equal(-18, code(new System.Threading.Tasks.TaskCanceledException()));
            Assert.Equal(-34, code(new System.Xml.Schema.XmlSchemaInferenceException()));
            Assert.Equal(-37, code(new System.IO.FileLoadException()));
            Assert.Equal(-38, code(new System.IO.FileNotFoundException()));
            Assert.Equal(-40, code(new System.IO.EndOfStreamException()));
        }

        [Fact]
        public void VendorServer_Calls_CarryTheLoginClientAndVersionOfTheHost()
        {
            // The library writes each request's headers to the console; the host signed user 7 in.
            starter.Login("7");
            var log = new StringWriter();
            var console = Console.Out;
            Console.SetOut(log);
            try
            {
                nia.StatusStr(NiaExample.Program.User(hash), out _);
                nia.StatusStr(NiaExample.Program.User(hash), out _);
            }
            finally
            {
                Console.SetOut(console);
            }
            string[] Header(string name)
            {
                var values = new List<string>();
                foreach (Match m in Regex.Matches(log.ToString(), "Request.Headers." + name + ": >>(.*)<<"))
                    values.Add(m.Groups[1].Value);
                return values.ToArray();
            }
            Assert.Equal(new[] { "7", "7" }, Header("X-VALVIVEX-AISUSERID"));
            var clients = Header("X-VALVIVEX-CLIENTID");
            Assert.Equal(2, clients.Length);
            Assert.Equal(clients[0], clients[1]);
            var version = typeof(ComStarter).Assembly.GetName().Version.ToString();
            Assert.Equal(new[] { version, version }, Header("X-VALVIVEX-CLIENTVER"));
        }

        [Fact]
        public void VendorServer_WithoutTheCertificate_IsNotCalled()
        {
            nia.StatusStr(NiaExample.Program.User("00"), out var output);
            Assert.Equal("-1", Result(output).SelectSingleNode("statusCode").InnerText);
        }
    }
}
