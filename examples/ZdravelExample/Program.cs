// Example of the host program's part for the zdravel library (001): the practice software creates
// ComStarter, hands it its initialise document (the vendor server at ServerName:ServerPort), logs
// the user in, hands it its credential store (SetAlcatrazService) and calls the jobs, printing what
// comes back. The vendor server is the stand-in stubs/VendorServer (/zdravel/), started here with
// the insured persons it answers from in its data folder.
using System;
using System.IO;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using System.Threading;
using System.Xml;
using VALVIVEX.Tools.Alcatraz;
using valvivex.zdravel;

namespace ZdravelExample
{
    public static class Program
    {
        public const string InitializeDoc =
            "<initializeDoc><AisDbid>6f1c1a52-3a55-4c3a-9f55-2b2d3f4e5a61</AisDbid><NetType>2</NetType>" +
            "<ServerName>127.0.0.1</ServerName><ServerPort>{0}</ServerPort><DeployServerName>127.0.0.1</DeployServerName>" +
            "<aisDb><aisType>AMB</aisType><aisUrl>http://127.0.0.1/ais</aisUrl></aisDb></initializeDoc>";

        /// <summary>The insured persons the vendor-server stand-in answers from.</summary>
        public const string Insured = "[{\"id\":\"8001011234\",\"akt\":\"A\",\"pv\":\"111\"},{\"id\":\"7552125678\",\"akt\":\"N\",\"pv\":\"201\"}]";

        [STAThread]
        public static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 12343;
            var data = Path.Combine(Path.GetTempPath(), "zdravel-example-data");
            Directory.CreateDirectory(Path.Combine(data, "zdravel"));
            File.WriteAllText(Path.Combine(data, "zdravel", "pojistenci.json"), Insured);
            // The stand-in answers until the program ends.
            VendorServer.Program.Start(port, data, "http://127.0.0.1:12385");

            var starter = Start(port);
            Console.WriteLine("== check (sync): " + starter.ZdravelCheckSingle(0, "ordinace", "8001011234", "11122333", "1"));
            Console.WriteLine("== check of a person no longer insured: " + starter.ZdravelCheckSingle(0, "ordinace", "7552125678", "11122333", "1"));

            using (var done = new ManualResetEvent(false))
            using (starter.ZdravelCheckSingleAsync(0, "ordinace", "8001011234", "11122333", "1")
                .Subscribe(new Observer(text => Console.WriteLine("== check (async): " + text), () => done.Set())))
                done.WaitOne(30000);

            var xml = new StreamOutput();
            Console.WriteLine("== check (XML): " + starter.ZdravelCheckSingleXml(0, xml, "ordinace", "8001011234", "11122333", "1"));
            Console.WriteLine(xml.Text);

            var folder = Path.Combine(Path.GetTempPath(), "zdravel-example-files");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "zprava.xml"), "<dasta ver_ds=\"04.37.01\"><is><ip id_pac=\"8001011234\"/></is></dasta>");
            File.WriteAllText(Path.Combine(folder, "nalez.txt"), "Nález: bez patologie.");
            File.WriteAllBytes(Path.Combine(folder, "snimek.png"), new byte[] { 0x89, 0x50, 0x4E, 0x47 });
            xml = new StreamOutput();
            Console.WriteLine("== DASTA send: " + starter.ZdravelGate(0, xml, "ordinace", "11122333", "1", Path.Combine(folder, "zprava.xml"),
                Path.Combine(folder, "nalez.txt") + ";" + Path.Combine(folder, "snimek.png")));
            Console.WriteLine(xml.Text);

            Console.WriteLine("== patient card view: " + starter.ZdravelView(0, "11122333", "8001011234", "12345678", "000"));
            starter.Close();
            return 0;
        }

        /// <summary>The host's start of the library: create, initialise, log in, hand in the credential store.</summary>
        public static ComStarter Start(int port)
        {
            var starter = new ComStarter();
            var doc = new XmlDocument();
            doc.LoadXml(string.Format(InitializeDoc, port));
            starter.Initialize(doc.DocumentElement);
            starter.Login("12|MUDr. Example");
            starter.SetAlcatrazService(new CredentialPackage());
            return starter;
        }

        /// <summary>An observer of the asynchronous check.</summary>
        public class Observer : IObserver<string>
        {
            private readonly Action<string> next;
            private readonly Action completed;

            public Observer(Action<string> next, Action completed)
            {
                this.next = next;
                this.completed = completed;
            }

            public void OnNext(string value) => next(value);
            public void OnError(Exception error) { next("error: " + error.Message); completed(); }
            public void OnCompleted() => completed();
        }

        /// <summary>The host's output stream (a COM IStream) that the XML calls write to.</summary>
        public class StreamOutput : IStream
        {
            private readonly MemoryStream data = new MemoryStream();

            public string Text => Encoding.UTF8.GetString(data.ToArray());

            public void Write(byte[] pv, int cb, IntPtr pcbWritten) => data.Write(pv, 0, cb);
            public void Read(byte[] pv, int cb, IntPtr pcbRead) => throw new NotSupportedException();
            public void Seek(long dlibMove, int dwOrigin, IntPtr plibNewPosition) => data.Seek(dlibMove, (SeekOrigin)dwOrigin);
            public void SetSize(long libNewSize) => data.SetLength(libNewSize);
            public void CopyTo(IStream pstm, long cb, IntPtr pcbRead, IntPtr pcbWritten) => throw new NotSupportedException();
            public void Commit(int grfCommitFlags) { }
            public void Revert() { }
            public void LockRegion(long libOffset, long cb, int dwLockType) { }
            public void UnlockRegion(long libOffset, long cb, int dwLockType) { }
            public void Stat(out STATSTG pstatstg, int grfStatFlag) => pstatstg = new STATSTG { cbSize = data.Length };
            public void Clone(out IStream ppstm) => throw new NotSupportedException();
        }
    }
}
