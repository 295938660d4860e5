// Example of the host's part for the warehouse plug-in of 005 (Persistor : IWarehouse): it loads the
// plug-in by its type name as the document repository server does (appSetting "ERepository.Warehouse", as
// stubs/ERepository reads it) and, on one practice database, adds a document to the repository "eParafa"
// for each file given, updates the first one's content and metadata, reads it back, lists the documents by
// filter and by ids, deletes the first one and restores it. The database is the one scripts/firebird-medicus.sh
// makes; VISIT ("DEK-10": DEKURS row 10) and CREATOR (a UZIVATEL.ZKRATKA) must be in it.
//   WarehouseExample.exe AISURL VISIT CREATOR FILE...
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Text;
using ERepository;
using ERepositoryServer;
using ERepositoryServer.Persistence;

namespace WarehouseExample
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 4)
            {
                Console.Error.WriteLine("usage: WarehouseExample.exe AISURL VISIT CREATOR FILE...   (AISURL: 127.0.0.1/3050:/var/tmp/medicus/medicus.fdb)");
                return 2;
            }
            var warehouse = (IWarehouse)Activator.CreateInstance(Type.GetType(ConfigurationManager.AppSettings[Starter.WarehouseSetting] ?? Starter.DefaultWarehouse, true));
            var tenant = new Tenant("MEDICUS", args[0]);
            var log = new LogInfo { User = Environment.UserName };
            var ids = new List<FileIdentifier>();
            for (int i = 3; i < args.Length; i++)
            {
                try
                {
                    var md = new FileNewMetadata { VisitID = args[1], Creator = args[2], FileName = Path.GetFileNameWithoutExtension(args[i]), FileExtension = Path.GetExtension(args[i]).TrimStart('.') };
                    warehouse.CheckNewFileMetadata(tenant, "eParafa", md, null);
                    using (var content = File.OpenRead(args[i]))
                        ids.Add(warehouse.AddFile(tenant, "eParafa", md, content, log, null));
                    Console.WriteLine("added " + args[i] + " as " + ids[ids.Count - 1].Repository + "/" + ids[ids.Count - 1].FileID);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(args[i] + ": error: " + ex.Message);
                }
            }
            if (ids.Count == 0)
                return 1;

            var id = ids[0];
            warehouse.UpdateFileContent(tenant, id, new MemoryStream(Encoding.UTF8.GetBytes("updated " + DateTime.Now.ToString("s"))), log, null);
            warehouse.UpdateFileMetadata(tenant, id, new FileUpdateMetadata { SignatureState = FileSignatureState.SignedWithTimestamp, SignatureExpiration = DateTime.Today.AddYears(1) }, null);
            byte[] data;
            using (var content = warehouse.LoadFileContent(tenant, id, log, null))
            using (var copy = new MemoryStream())
            {
                content.CopyTo(copy);
                data = copy.ToArray();
            }
            Console.WriteLine("read back " + id.FileID + ": \"" + Encoding.UTF8.GetString(data) + "\"");

            Print("listed by filter (visit " + args[1] + ", creator " + args[2] + ")", warehouse.ListFileMetadata(tenant, new MetadataFilter { VisitID = args[1], Creator = args[2] }, 0, null));
            var byIds = warehouse.ListFileMetadata(tenant, ids.ToArray(), 0, null);
            Print("listed by ids", byIds);

            Console.WriteLine("deleted " + id.FileID + ": " + warehouse.DeleteFile(tenant, id, log, null) + ", left: " + warehouse.ListFileMetadata(tenant, new[] { id }, 0, null).Length);
            warehouse.CheckRestoreFileMetadata(tenant, byIds[0], null);
            warehouse.RestoreFile(tenant, byIds[0], new MemoryStream(data), log, null);
            Print("restored", warehouse.ListFileMetadata(tenant, new[] { id }, 0, null));
            return 0;
        }

        private static void Print(string title, FileMetadata[] list)
        {
            Console.WriteLine(title + ": " + list.Length);
            foreach (var md in list)
                Console.WriteLine("  " + md.FileID + " " + md.FilePath + " " + md.Length + " B, visit " + md.VisitID + ", by " + md.Creator + ", " + md.SignatureState + " until " + md.SignatureExpiration?.ToString("d") + ", modified " + md.Modified.ToString("s"));
        }
    }
}
