using System;
using System.IO;
using System.Linq;
using System.Text;
using ERepositoryMedicusPersistor;
using ERepositoryServer;
using ERepositoryServer.Persistence;
using Xunit;

namespace Repository.Tests
{
    /// <summary>The warehouse plug-in's jobs against its Firebird database.</summary>
    public class WarehouseTests : IClassFixture<FirebirdFixture>
    {
        private readonly FirebirdFixture fb;
        private readonly Persistor warehouse = new Persistor();
        private readonly Tenant tenant;

        public WarehouseTests(FirebirdFixture fb)
        {
            this.fb = fb;
            tenant = new Tenant("MEDICUS", fb.AisUrl);
        }

        private FileIdentifier Add(string text, string visit = "DEK-10", string fileName = null)
        {
            var metadata = new FileNewMetadata { VisitID = visit, PatientID = "1", Creator = "ADM", FileName = fileName, FileExtension = "pdf",
                SignatureState = FileSignatureState.SignedWithoutTimestamp };
            return warehouse.AddFile(tenant, "eparafa", metadata, new MemoryStream(Encoding.UTF8.GetBytes(text)), null, null);
        }

        private string Read(FileIdentifier id)
        {
            using (var content = warehouse.LoadFileContent(tenant, id, new LogInfo(), null))
                return content == null ? null : new StreamReader(content).ReadToEnd();
        }

        [Fact]
        public void Add_StoresTheContentAndMetadata_ReadLogsIt()
        {
            var text = new string('x', 70000) + "end";
            var id = Add(text);

            Assert.Equal("eParafa", id.Repository);
            Assert.Equal(text, Read(id));
            Assert.Equal(1L, Convert.ToInt64(fb.Sql("select count(*) from EDOKUMENT_LOG where DOCID = @p0", int.Parse(id.FileID))));
            var md = Assert.Single(warehouse.ListFileMetadata(tenant, new[] { id }, 0, null));
            Assert.Equal(70003L, md.Length);
            Assert.Equal("DEK-10", md.VisitID);
            Assert.Equal("1", md.PatientID);
            Assert.Equal("ADM", md.Creator);
            Assert.Equal(FileSignatureState.SignedWithoutTimestamp, md.SignatureState);
            // The generated name holds the date, the patient and the visit type.
            Assert.Matches(@"^\d{8}/\d{8}_1_8001011234_Novák_Jan_DEK_\d{6}\.pdf$", md.FilePath);
        }

        [Fact]
        public void Add_RejectsUnknownVisitsRepositoriesAndTakenFiles()
        {
            Assert.Throws<ArgumentException>(() => Add("a", "DEK-99"));
            Assert.Throws<ArgumentException>(() => Add("a", "XYZ-10"));
            Assert.Throws<ArgumentException>(() => warehouse.AddFile(tenant, "other", new FileNewMetadata { VisitID = "DEK-10", Creator = "ADM", FileExtension = "pdf" }, new MemoryStream(), null, null));
            Assert.Throws<ArgumentException>(() => warehouse.AddFile(new Tenant("OTHER", fb.AisUrl), "eParafa", new FileNewMetadata(), new MemoryStream(), null, null));

            Add("a", fileName: "taken");
            var again = new FileNewMetadata { VisitID = "DEK-10", Creator = "ADM", FileName = "taken", FileExtension = "pdf" };
            Assert.Throws<FileExistsException>(() => warehouse.CheckNewFileMetadata(tenant, "eParafa", again, null));
        }

        [Fact]
        public void Update_ReplacesContentAndSignature()
        {
            var id = Add("old");

            warehouse.UpdateFileContent(tenant, id, new MemoryStream(Encoding.UTF8.GetBytes("new content")), null, null);
            Assert.Equal("new content", Read(id));
            warehouse.UpdateFileMetadata(tenant, id, new FileUpdateMetadata { SignatureState = FileSignatureState.SignedWithTimestamp, SignatureExpiration = new DateTime(2030, 1, 1) }, null);

            var md = warehouse.ListFileMetadata(tenant, new[] { id }, 0, null).Single();
            Assert.Equal(11L, md.Length);
            Assert.Equal(FileSignatureState.SignedWithTimestamp, md.SignatureState);
            Assert.Equal(new DateTime(2030, 1, 1), md.SignatureExpiration);
            Assert.True(md.Modified > md.Created);
            var missing = Assert.Throws<FileNotFoundException>(() => warehouse.UpdateFileContent(tenant, new FileIdentifier("eParafa", "999999"), new MemoryStream(), null, null));
            Assert.Equal("Soubor s ID 999999 nebyl v úložišti eParafa nalezen.", missing.Message);
        }

        [Fact]
        public void Delete_RemovesRowAndFile()
        {
            var id = Add("to delete");

            Assert.True(warehouse.DeleteFile(tenant, id, null, null));

            Assert.Null(Read(id));
            Assert.False(warehouse.DeleteFile(tenant, id, null, null));
            Assert.Empty(warehouse.ListFileMetadata(tenant, new[] { id }, 0, null));
        }

        [Fact]
        public void List_ByFilter()
        {
            var signed = Add("list", "DEK-11");
            var plain = warehouse.AddFile(tenant, "eParafa", new FileNewMetadata { VisitID = "DEK-11", Creator = "ADM", FileExtension = "pdf" }, new MemoryStream(new byte[] { 1 }), null, null);

            var byVisit = warehouse.ListFileMetadata(tenant, new MetadataFilter { VisitID = "DEK-11" }, 0, null);
            Assert.Equal(new[] { signed.FileID, plain.FileID }, byVisit.Select(M => M.FileID).OrderBy(I => int.Parse(I)));
            var notSigned = warehouse.ListFileMetadata(tenant, new MetadataFilter { VisitID = "DEK-11", SignatureStateInclude = FileSignatureStateInclude.NotSigned }, 0, null);
            Assert.Equal(plain.FileID, Assert.Single(notSigned).FileID);
            Assert.Empty(warehouse.ListFileMetadata(tenant, new MetadataFilter { VisitID = "DEK-11", LengthFrom = 5 }, 0, null));
        }

        [Fact]
        public void Restore_PutsTheDocumentBackUnderItsId_ChecksTheHash()
        {
            var md = new FileMetadata { Repository = "eParafa", FileID = "5000", FilePath = "20200101/restored.pdf", VisitID = "DEK-10", PatientID = "1",
                Creator = "ADM", Created = new DateTime(2020, 1, 1), Modified = new DateTime(2020, 1, 2), Length = 3,
                Sha256 = "ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad" };
            warehouse.CheckRestoreFileMetadata(tenant, md, null);
            warehouse.RestoreFile(tenant, md, new MemoryStream(Encoding.ASCII.GetBytes("abc")), null, null);

            Assert.Equal("abc", Read(new FileIdentifier("eParafa", "5000")));
            var back = warehouse.ListFileMetadata(tenant, new MetadataFilter { FileID = "5000" }, 0, null).Single();
            Assert.Equal("20200101/restored.pdf", back.FilePath);
            Assert.Equal(new DateTime(2020, 1, 2), back.Created);

            md.FileID = "5001";
            Assert.Throws<InvalidOperationException>(() => warehouse.RestoreFile(tenant, md, new MemoryStream(Encoding.ASCII.GetBytes("abd")), null, null));
            Assert.Empty(warehouse.ListFileMetadata(tenant, new MetadataFilter { FileID = "5001" }, 0, null));
            md.FilePath = "../outside.pdf";
            Assert.Throws<ArgumentException>(() => warehouse.CheckRestoreFileMetadata(tenant, md, null));
        }
    }
}
