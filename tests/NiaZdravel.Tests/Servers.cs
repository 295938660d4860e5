using System;
using System.IO;
using System.Net;
using Xunit;

namespace NiaZdravel.Tests
{
    /// <summary>
    /// The vendor-server stand-in on https://127.0.0.1:12361 with a throwaway data folder (the
    /// insured persons of the zdravel example in it) and the NIA sign-in stand-in on 12362.
    /// </summary>
    public sealed class Servers : IDisposable
    {
        public const int Port = 12361;
        public string Data { get; } = Path.Combine(Path.GetTempPath(), "niazdravel-tests-" + Guid.NewGuid().ToString("N"));
        private readonly HttpListener vendor;
        private readonly HttpListener signIn;

        public Servers()
        {
            Directory.CreateDirectory(Path.Combine(Data, "zdravel"));
            File.WriteAllText(Path.Combine(Data, "zdravel", "pojistenci.json"), ZdravelExample.Program.Insured);
            vendor = VendorServer.Program.Start(Port, Data, "http://127.0.0.1:12385");
            signIn = NiaSignIn.Program.Start(12362);
        }

        public void Dispose()
        {
            signIn.Stop();
            Directory.Delete(Data, true);
        }
    }

    [CollectionDefinition("servers")]
    public class ServersCollection : ICollectionFixture<Servers> { }
}
