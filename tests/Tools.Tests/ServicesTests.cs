using System;
using System.IO;
using System.Text;
using System.Xml;
using valvivex.lib;
using valvivex.lib.Converters;
using valvivex.lib.Helpers;
using Xunit;

namespace Tools.Tests
{
    // The services valvivex.lib's container creates from VALVIVEX.Tools by name.
    public class ServicesTests
    {
        private static readonly ValvivexContainer Container = new ValvivexContainer();

        [Fact]
        public void ContainerCreatesConvertersAndHelpers()
        {
            var converter = (IConverter_v2)Container.Resolve<IConverter>();
            byte[] text = Encoding.UTF8.GetBytes("obsah souboru obsah souboru");
            Assert.Equal(text, converter.DecompressBz2BytesToBytes(converter.CompressBytesToBz2Bytes(text)));

            var zip = (IZipUtility_v1)Container.Resolve<IZipUtility>();
            Assert.Equal(text, zip.UnGzip(zip.Gzip(text)));

            var conversion = (IConversionHelper_v2)Container.Resolve<IConversionHelper>();
            var rectangle = conversion.ToRectangle("10;20;300;400");
            Assert.Equal(new System.Drawing.Rectangle(10, 20, 300, 400), rectangle);
            Assert.Equal("10;20;300;400", conversion.ToString(rectangle));
            Assert.Equal(7, conversion.ToInt("x", 7));
            int value = 500;
            conversion.Between(ref value, 0, 100);
            Assert.Equal(100, value);
        }

        [Fact]
        public void InitializeDocIsReadThroughTheWrapper()
        {
            var doc = new XmlDocument();
            doc.LoadXml("<initializeDoc><AisDbid>2f0c51f8d4cb4c2f9b1b0c9f5a2a6d11</AisDbid><ServerName>127.0.0.1</ServerName>" +
                "<ServerPort>12385</ServerPort><NetType>2</NetType><aisDb><aisType>MEDICUS</aisType><aisUrl>http://127.0.0.1/ais</aisUrl></aisDb></initializeDoc>");
            var wrapper = Container.Resolve<VALVIVEX.Tools.raldezo.IInitializeDoc>();
            wrapper.SetInitializeDoc(doc.DocumentElement);
            Assert.Equal(new Guid("2f0c51f8d4cb4c2f9b1b0c9f5a2a6d11"), wrapper.AisDbid);
            Assert.Equal("127.0.0.1", wrapper.ServerName);
            Assert.Equal("12385", wrapper.ServerPort);
            Assert.Equal("MEDICUS", wrapper.AisType);
            Assert.False(wrapper.TryGetDentistGuidZZ(out _));
        }

        [Fact]
        public void MedicalNetLicenceCheckRefusesDemoAndMissingLicences()
        {
            var configuration = Container.Resolve<IMedicalNetConfiguration>();
            string server = Path.Combine(Path.GetTempPath(), "medicalnet-" + Guid.NewGuid().ToString("N"));
            try
            {
                Assert.False(configuration.IsConfiguredMedicalNet(server));
                string licence = Path.Combine(server, "data", "medical-net", "License");
                Directory.CreateDirectory(licence);
                File.WriteAllText(Path.Combine(licence, "license.xml"),
                    "<MedicalNet><InstallationId>CZUNKNOWN.SERVER.S0001</InstallationId></MedicalNet>");
                Assert.False(configuration.IsConfiguredMedicalNet(server));
            }
            finally
            {
                Directory.Delete(server, true);
            }
        }

        [Fact]
        public void ManifestDocumentIsReadFromABackupArchive()
        {
            string dir = Path.Combine(Path.GetTempPath(), "manifest-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                File.WriteAllText(Path.Combine(dir, "manifest.xml"),
                    "<manifest backupType=\"FullBackup\"><aisDbs><aisDb dbid=\"2f0c51f8d4cb4c2f9b1b0c9f5a2a6d11\"><aisType>MEDICUS</aisType>" +
                    "<aisUrl>http://127.0.0.1/ais</aisUrl></aisDb></aisDbs></manifest>");
                using (var p = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("7z", "a -bd archive.7z manifest.xml")
                    { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardOutput = true }))
                {
                    p.StandardOutput.ReadToEnd();
                    p.WaitForExit();
                }
                var manifest = (altetro.ManifestDocument)Container.Resolve<altetro.IManifestDocumentFactory>().Create(Path.Combine(dir, "archive.7z"));
                Assert.Equal(new[] { "ais2f0c51f8d4cb4c2f9b1b0c9f5a2a6d11" }, manifest.DbNames);
                var ais = manifest.GetManifestForDbName("ais2f0c51f8d4cb4c2f9b1b0c9f5a2a6d11");
                Assert.Equal("MEDICUS", ais.AisType);
                Assert.Equal(new Uri("http://127.0.0.1/ais"), ais.AisUrl);
                Assert.Null(manifest.GetManifestForDbName("ais" + Guid.NewGuid().ToString("N")));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void CryptographySupportHashesSha224()
        {
            using (var sha224 = new VALVIVEX.Tools.Cryptography.SHA224Managed())
                Assert.Equal("23097d223405d8228642a477bda255b32aadbce4bda0b3f7e36c9da7",
                    BitConverter.ToString(sha224.ComputeHash(Encoding.ASCII.GetBytes("abc"))).Replace("-", "").ToLowerInvariant());
        }

        [Fact]
        public void UpdateConnectorNamesProductCodes()
        {
            var connector = Container.Resolve<IValvivexUpdateConnector>();
            Assert.Equal("{49420DC4-2353-4644-A9A3-B3FAA48BD8AC}", connector.GetProductCodeByProductName("adam"));
            Assert.Equal("{81F07A4F-A47E-4E0F-A75D-D24BD09BB2D8}", connector.GetProductCodeByProductName(null));
        }

        [Fact]
        public void InitializeDocWithoutAisDbCanBeSet()
        {
            var doc = new XmlDocument();
            doc.LoadXml("<initializeDoc><AisDbid>2f0c51f8d4cb4c2f9b1b0c9f5a2a6d11</AisDbid><ServerName>127.0.0.1</ServerName></initializeDoc>");
            var wrapper = Container.Resolve<VALVIVEX.Tools.raldezo.IInitializeDoc>();
            wrapper.SetInitializeDoc(doc.DocumentElement);
            Assert.Equal("127.0.0.1", wrapper.ServerName);
        }
    }
}
