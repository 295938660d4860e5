using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using valvivex.zdravel;
using Xunit;
using ZdravelExample;

namespace NiaZdravel.Tests
{
    /// <summary>zdravel through ComStarter as ZdravelExample's host does it (initialise, login, credential store).</summary>
    [Collection("servers")]
    public class ZdravelTests
    {
        private readonly Servers servers;
        private readonly ComStarter starter = Program.Start(Servers.Port);

        public ZdravelTests(Servers servers)
        {
            this.servers = servers;
        }

        [Fact]
        public void Initialize_PointsTheCallsAtTheServerOfTheDocument()
        {
            var other = new ComStarter();
            other.Initialize(System.Xml.Linq.XElement.Parse(string.Format(Program.InitializeDoc, 1)).ToXmlElement());
            other.Login("12");
            string answer = null;
            Assert.Equal(new[] { "Chyba" }, ErrorDialogs.Closed(() => answer = other.ZdravelCheckSingle(0, "ordinace", "8001011234", "11122333", "1")));
            Assert.StartsWith("0|", answer);
            Assert.Equal("1|A|111", starter.ZdravelCheckSingle(0, "ordinace", "8001011234", "11122333", "1"));
        }

        [Fact]
        public void CheckSingle_AnswersTheKeptInsuredPerson()
        {
            Assert.Equal("1|N|201", starter.ZdravelCheckSingle(0, "ordinace", "7552125678", "11122333", "1"));
            Assert.Equal("1|N|", starter.ZdravelCheckSingle(0, "ordinace", "6001010000", "11122333", "1"));
        }

        [Fact]
        public void CheckSingleAsync_GivesTheAnswerToTheObserver()
        {
            string answer = null;
            using (var done = new ManualResetEvent(false))
            using (starter.ZdravelCheckSingleAsync(0, "ordinace", "8001011234", "11122333", "1").Subscribe(new Program.Observer(t => answer = t, () => done.Set())))
                Assert.True(done.WaitOne(30000));
            Assert.Equal("1|A|111", answer);
        }

        [Fact]
        public void CheckSingleXml_WritesTheServersXmlToTheStream()
        {
            var output = new Program.StreamOutput();
            Assert.Equal("1|A|111", starter.ZdravelCheckSingleXml(0, output, "ordinace", "8001011234", "11122333", "1"));
            var kl = XElement.Parse(output.Text).Element("kl");
            Assert.Equal("8001011234", (string)kl.Attribute("id"));
            Assert.Equal("111", (string)kl.Attribute("pv"));
        }

        [Fact]
        public void Gate_SendsTheDastaMessageWithItsAttachments()
        {
            var folder = Path.Combine(servers.Data, "soubory");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "zprava.xml"), "<dasta/>");
            File.WriteAllText(Path.Combine(folder, "nalez.txt"), "nález");
            var output = new Program.StreamOutput();
            Assert.Equal("1", starter.ZdravelGate(0, output, "ordinace", "11122333", "1", Path.Combine(folder, "zprava.xml"), Path.Combine(folder, "nalez.txt")));

            var id = (string)XElement.Parse(output.Text).Attribute("id");
            var kept = Path.Combine(servers.Data, "zdravel", "gate", id);
            Assert.Equal("<dasta/>", File.ReadAllText(Path.Combine(kept, "dasta.xml")));
            Assert.Equal("nález", File.ReadAllText(Path.Combine(kept, "prilohy", "nalez.txt")));
        }

        [Fact]
        public void Gate_WithoutTheDastaFile_AnswersTheError()
        {
            string answer = null;
            Assert.Single(ErrorDialogs.Closed(() => answer = starter.ZdravelGate(0, new Program.StreamOutput(), "ordinace", "11122333", "1", Path.Combine(servers.Data, "chybi.xml"), "")));
            Assert.StartsWith("0|", answer);
            Assert.Contains("chybi.xml", answer);
        }

        [Fact]
        public void View_AnswersTheAddressOfThePatientCard()
        {
            var answer = starter.ZdravelView(0, "11122333", "8001011234", "12345678", "000");
            Assert.StartsWith("1|https://127.0.0.1:" + Servers.Port + "/zdravel/karta/8001011234", answer);
            using (var client = new WebClient())
                Assert.Contains("Karta pacienta 8001011234", client.DownloadString(answer.Substring(2)));
            Assert.Single(ErrorDialogs.Closed(() => answer = starter.ZdravelView(0, "11122333", "", "12345678", "000")));
            Assert.StartsWith("0|", answer);
        }

        [Fact]
        public void Forms_OpenWithTheirResources()
        {
            using (var password = new ServerPasswordForm())
            {
                password.SetText("lekar@example.cz");
                password.Show();
                Application.DoEvents();
                Assert.NotNull(password.Icon);
            }
            using (var backups = new BackupListForm())
            {
                var table = new System.Data.DataTable();
                foreach (var column in new[] { "backup_timestamp", "backupID", "zdravel_user", "email_address_com", "description", "email_address_key", "licenseID" })
                    table.Columns.Add(column);
                table.Rows.Add("2026-01-01", "7", "u1", "a@b.cz", "", "a@b.cz", "L1");
                backups.Show();
                backups.SetData(table);
                Application.DoEvents();
                Assert.Equal("", backups.GetSelectedBackup());
            }
        }
    }

    /// <summary>The error dialogs the host shows (VALVIVEX.Tools.UI), closed as they open.</summary>
    static class ErrorDialogs
    {
        /// <summary>Runs the call and answers the captions of the dialogs it showed.</summary>
        public static List<string> Closed(Action call)
        {
            var captions = new List<string>();
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        captions.Add(form.Text);
                        form.Close();
                    }
                };
                timer.Start();
                call();
            }
            return captions;
        }
    }

    static class XmlExtensions
    {
        public static System.Xml.XmlElement ToXmlElement(this XElement element)
        {
            var doc = new System.Xml.XmlDocument();
            doc.LoadXml(element.ToString());
            return doc.DocumentElement;
        }
    }
}
