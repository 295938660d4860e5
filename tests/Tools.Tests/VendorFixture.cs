using System;
using System.IO;
using System.Net;
using System.Threading;
using Xunit;

namespace Tools.Tests
{
    /// <summary>The vendor-server stand-in (HTTPS) on 127.0.0.1:12463 for the tests of the "vendor" collection.</summary>
    public sealed class VendorFixture : IDisposable
    {
        public const int Port = 12463;
        public readonly string Data = Path.Combine(Path.GetTempPath(), "vendor-" + Guid.NewGuid().ToString("N"));
        private readonly HttpListener listener;

        public VendorFixture()
        {
            RenewCertificate(Port);
            listener = VendorServer.Program.Start(Port, Data, "http://127.0.0.1:1");
        }

        /// <summary>
        /// Drops the port's certificate so that the stand-in makes and trusts a new one: the user's
        /// trusted certificates are shared with other programs that may have replaced them.
        /// </summary>
        public static void RenewCertificate(int port)
        {
            var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".mono", "httplistener");
            File.Delete(Path.Combine(folder, port + ".cer"));
            File.Delete(Path.Combine(folder, port + ".pvk"));
        }

        /// <summary>The distributor configuration a host hands in for the vendor server (id 3).</summary>
        public static string DistributorConfig =>
            $"<config><serverid>3</serverid><servername>127.0.0.1</servername><serverport>{Port}</serverport><aistype>PCDOKTOR</aistype></config>";

        /// <summary>Publishes a version of a resource in the distributor's repository.</summary>
        public void Publish(string code, string version, string text) => Publish(code, version, System.Text.Encoding.UTF8.GetBytes(text));

        public void Publish(string code, string version, byte[] content)
        {
            var folder = Path.Combine(Data, "distributor", code);
            Directory.CreateDirectory(folder);
            File.WriteAllBytes(Path.Combine(folder, version), content);
        }

        public void Dispose()
        {
            listener.Stop();
            try { Directory.Delete(Data, true); } catch (IOException) { }
        }
    }

    [CollectionDefinition("vendor")]
    public class VendorCollection : ICollectionFixture<VendorFixture>
    {
    }
}
