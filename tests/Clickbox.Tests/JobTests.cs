using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml;
using valvivex.clickbox;
using Xunit;

namespace Clickbox.Tests
{
    /// <summary>One test a job of ComStarter, as the host calls it, against the clickbox routes.</summary>
    [Collection("clickbox")]
    public class JobTests
    {
        private readonly ClickboxServer server;
        private ComStarter Starter => server.Starter;
        private static string User => ClickboxServer.User;

        public JobTests(ClickboxServer server)
        {
            this.server = server;
        }

        private static string Account((string Uid, string Key) account, string more = "") =>
            "<data><vxinstitutionuid>" + account.Uid + "</vxinstitutionuid><institutionkey>" + account.Key + "</institutionkey>" + more + "</data>";

        private static XmlDocument Xml(string text)
        {
            var doc = new XmlDocument();
            doc.LoadXml(text);
            return doc;
        }

        private static string Value(string xml, string path) => Xml(xml).SelectSingleNode(path)?.InnerText;

        [Fact]
        public void ServiceHealthReportsTheServices()
        {
            Assert.Equal(0, Starter.TestServiceStr(User, out string output));
            Assert.Equal("true", Value(output, "/result/clickbox"));
            Assert.Equal(0, Starter.TestServiceSyncStr(User, out output));
            Assert.Equal("true", Value(output, "/result/life"));
        }

        [Fact]
        public void InstitutionQueriesAnswerForTheAccount()
        {
            var account = server.Register("25596641", "queries@example.invalid");

            Assert.Equal(0, Starter.InstitutionDetailAccountStr(User, Account(account), out string detail, out Institution institution));
            Assert.Equal("25596641", institution.Ico);
            Assert.Equal(account.Uid, Value(detail, "//vxinstitutionuid"));

            Assert.Equal(0, Starter.InstitutionStatusStr(User, Account(account), out string status));
            Assert.Equal("true", Value(status, "/result/registered"));

            Assert.Equal(0, Starter.InstitutionCheckAccountStr(User, Account(account), out string check));
            Assert.Equal("true", Value(check, "/result/exists"));

            Assert.Equal(0, Starter.InstitutionActivateLinkStr(User, Account(account), out string link));
            Assert.Equal("queries@example.invalid", Value(link, "/result/email"));
        }

        [Fact]
        public void DetailOfAnUnknownAccountIsAnError()
        {
            int code = Starter.InstitutionDetailAccountStr(User, Account((Guid.NewGuid().ToString("N"), "x")), out string output);
            Assert.Equal(4040, code);
            Assert.Contains("Požadovaný záznam nebyl nalezen", output);
        }

        [Fact]
        public void TariffCheckAndInfoGiveTheTariffOfTheAccount()
        {
            var account = server.Register("45274649", "tariff@example.invalid");

            Assert.Equal(0, Starter.TarifCheckStr(User, Account(account), out string check));
            Assert.Equal("1", Value(check, "/result/tarif"));

            Starter.TarifInfoStr(User, "<data><ico>45274649</ico></data>", out string info);
            Assert.Equal("1", Value(info, "/result/tarif"));
        }

        [Fact]
        public void CompanyIdChangeMovesTheAccountAndRefusesAnInvalidId()
        {
            var account = server.Register("27082440", "ico@example.invalid");

            Starter.ZmenaIcoStr(User, Account(account, "<ico>1234567</ico>"), out string refused);
            Assert.Contains("IČ nemá platný formát", refused);

            Assert.Equal(0, Starter.ZmenaIcoStr(User, Account(account, "<ico>26185610</ico>"), out string changed));
            Starter.InstitutionDetailAccountStr(User, Account(account), out string detail, out Institution institution);
            Assert.Equal("26185610", institution.Ico);
        }

        [Fact]
        public void CompanyIdFormConfirmedMovesTheOrganisationOfTheSapId()
        {
            var account = server.Register("24829871", "icoform@example.invalid", "20024829");
            using (var user = new System.Windows.Forms.Timer { Interval = 300 })
            {
                user.Tick += (s, e) => System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>()
                    .OfType<valvivex.clickbox.UI.Forms.ChangeIcoForm>().FirstOrDefault()?.AcceptButton.PerformClick();
                user.Start();
                Assert.Equal(0, Starter.ZmenaIcoWStr(User, Account(account, "<oldsapid>20024829</oldsapid><ico>26185610</ico>"), out string output));
            }
            Starter.InstitutionDetailAccountStr(User, Account(account), out string detail, out Institution institution);
            Assert.Equal("26185610", institution.Ico);
        }

        [Fact]
        public void MessagesGoFromOutboxThroughSynchronisationToTheInbox()
        {
            var sender = server.Register("61459445", "sender@example.invalid");
            var recipient = server.Register("00023752", "recipient@example.invalid");
            string message = "<recipient>" + recipient.Uid + "</recipient><subject>Výsledky</subject><body>Text</body>";

            Assert.Equal(0, Starter.InboxSendNewMessageStr(User, Account(sender, message), out string sent));
            Starter.InboxCountUnsendMessagesStr(User, Account(sender), out string unsent);
            Assert.Equal("1", Value(unsent, "/result/count"));

            Assert.Equal(0, Starter.MessagesCacheSynchorizeStr(User, Account(sender), out string sync));
            Assert.Equal("1", Value(sync, "/result/delivered"));

            Starter.InboxCountNewMessagesStr(User, Account(recipient), out string count);
            Assert.Equal("1", Value(count, "/result/new"));
            Assert.Equal(0, Starter.InboxListMessagesStr(User, Account(recipient), out string inbox));
            string id = Value(inbox, "//item/id");
            Assert.Equal("Výsledky", Value(inbox, "//item/subject"));

            Assert.Equal(0, Starter.InboxUpdateReadStr(User, Account(recipient, "<id>" + id + "</id>"), out string read));
            Starter.InboxCountNewMessagesStr(User, Account(recipient), out count);
            Assert.Equal("0", Value(count, "/result/new"));

            Starter.InboxSizeStr(User, Account(recipient), out string size);
            Assert.Equal("1", Value(size, "/result/count"));
            Assert.Equal(0, Starter.OutboxListMessagesStr(User, Account(sender), out string outbox));
            Assert.Equal("delivered", Value(outbox, "//item/state"));
            Assert.Equal(0, Starter.HistorieZpravStr(User, Account(sender), out string history));
            Assert.Equal("true", Value(history, "//item/read"));
        }

        [Fact]
        public void MessageToSomeoneWhoIsNoParticipantIsRefused()
        {
            var sender = server.Register("60193336", "nobody@example.invalid");
            int code = Starter.InboxSendNewMessageStr(User, Account(sender, "<recipient>unknown</recipient><subject>x</subject>"), out string output);
            Assert.NotEqual(0, code);
            Assert.Contains("není účastníkem", output);
        }

        [Fact]
        public void CountMonitorReportsTheNewMessages()
        {
            var account = server.Register("47114983", "monitor@example.invalid");
            var observable = (IObservable<string>)Starter.MonitorMessageCountStr(User, Account(account));
            var seen = new Counts();
            using (observable.Subscribe(seen))
                Assert.True(seen.Done.Wait(10000));
            Assert.Equal(new[] { "0" }, seen.Values);
            Assert.Equal("0", Starter.GetMessageCount());
        }

        [Fact]
        public void CountMonitorAsIntervalReportsAMessageThatArrivesLater()
        {
            var sender = server.Register("25083325", "intervalsender@example.invalid");
            var recipient = server.Register("00216224", "interval@example.invalid");
            var observable = (IObservable<string>)Starter.MonitorMessageCountAsIntervalStr(User, Account(recipient));
            var seen = new Counts();
            using (observable.Subscribe(seen))
            {
                Assert.True(SpinWait.SpinUntil(() => seen.Values.Count > 0, 10000));
                Assert.Equal("0", Starter.GetMessageCount());
                Starter.InboxSendNewMessageStr(User, Account(sender, "<recipient>" + recipient.Uid + "</recipient><subject>Později</subject>"), out string sent);
                Starter.MessagesCacheSynchorizeStr(User, Account(sender), out string sync);
                Assert.True(SpinWait.SpinUntil(() => seen.Done.IsSet || seen.Values.Contains("1"), 45000));
            }
            Assert.False(seen.Done.IsSet);
            Assert.Equal("1", Starter.GetMessageCount());
        }

        private sealed class Counts : IObserver<string>
        {
            public readonly System.Collections.Generic.List<string> Values = new System.Collections.Generic.List<string>();
            public readonly System.Threading.ManualResetEventSlim Done = new System.Threading.ManualResetEventSlim();
            public void OnNext(string value) => Values.Add(value);
            public void OnError(Exception error) => Done.Set();
            public void OnCompleted() => Done.Set();
        }

        [Fact]
        public void ParticipantsRefreshSyncAsyncFileAndVersion()
        {
            server.Register("25788001", "participant@example.invalid");

            Assert.Equal(0, Starter.ParticipantsRefreshSyncStr(User, out string refreshed));
            int version = int.Parse(Value(refreshed, "/result/version"));
            Assert.Equal(0, Starter.ParticipantsVersionStr(User, out string current));
            Assert.Equal(version, int.Parse(Value(current, "/result/version")));

            Assert.Equal(0, Starter.ParticipantsRefreshStr(User, out string async));
            Assert.True(int.Parse(Value(async, "//version")) > version);

            Assert.Equal(0, Starter.ParticipantsFileStr(User, out string file));
            Assert.Contains("25788001", file);
        }

        [Fact]
        public void SsoLinkNamesTheAccount()
        {
            var account = server.Register("00006947", "sso@example.invalid");
            string link = Starter.LoginLinkSsoStr(User, Account(account));
            Assert.StartsWith("https://127.0.0.1:" + server.Port + "/clickbox/sso?uid=" + account.Uid, link);
        }

        [Fact]
        public void ConfigExportThenImportGivesTheAccountBack()
        {
            var account = server.Register("00064581", "config@example.invalid");
            Assert.Equal(0, Starter.ConfigExportStr(User, Account(account), out string exported));
            Assert.Equal(account.Key, Value(exported, "//institutionkey"));

            Assert.Equal(0, Starter.ConfigImportStr(User, Account(account), out string imported));
            Assert.Equal("00064581", Value(imported, "//ico"));

            // An import that the server refuses answers the server's code and answer.
            Assert.Equal(4040, Starter.ConfigImportStr(User, Account((account.Uid, "x")), out string refused));
            Assert.Equal("False", Value(refused, "//configSaved"));
        }

        [Fact]
        public void RegistrationWhoseTariffTheServerRefusesIsNoSuccess()
        {
            // The wizard signs the contract with the example's test certificate, and the example's user plays it.
            ClickboxServer.Run("sh", "\"" + System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "test-certificate.sh") + "\" \"" + System.IO.Path.GetTempPath() + "\"");
            string input = "<data><ico>64384128</ico><availableico>64384128</availableico><sapid>10064384</sapid><organisationname>Ordinace Tarif s.r.o.</organisationname>"
                + "<zarizeni>Ordinace Tarif s.r.o.</zarizeni><pracoviste>Ambulance</pracoviste><communicationemail>tarif@example.invalid</communicationemail><email>tarif@example.invalid</email>"
                + "<city>Brno</city><street>Lidická</street><popisne>12</popisne><postalcode>602 00</postalcode><phoneoffice>542 123 456</phoneoffice><phonemobile>602 123 456</phonemobile>"
                + "<tarif>1</tarif><doktor><firstname>Jana</firstname><lastname>Nováková</lastname><idclk>123456789</idclk><odb>001</odb><icp>12345678</icp><participant>1</participant></doktor></data>";
            server.RefusedCall = "contract-tarif";
            // Controls the wizard makes off its window's thread would leave those worker threads a Windows Forms
            // context that nothing pumps, and a later test's calls continuing there would wait for good.
            System.Windows.Forms.WindowsFormsSynchronizationContext.AutoInstall = false;
            try
            {
                ClickboxExample.WizardUser.Start(null);
                Starter.InstitutionRegisterStr(0, User, input, out string output);
                Assert.Contains(ClickboxServer.Refusal, output);
                Assert.NotEqual("true", Value(output, "/result/life-registered"));
            }
            finally
            {
                ClickboxExample.WizardUser.Stop();
                System.Windows.Forms.WindowsFormsSynchronizationContext.AutoInstall = true;
                server.RefusedCall = null;
            }
        }

        [Fact]
        public void ContractFetchListsTheContractsOfTheCompany()
        {
            Assert.Equal(0, Starter.InstitutionContractFetchStr(User, "<data><sapid>00000000</sapid></data>", out string output));
            Assert.Equal("result", Xml(output).DocumentElement.Name);
        }
    }
}
