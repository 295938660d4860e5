using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using altetro;
using valvivex.lib;
using Xunit;
using static altetro.RestoreHelper;

namespace Altetro.Tests
{
    public class RuleTests
    {
        private class Collection : IDatabaseCollection
        {
            private readonly Dictionary<string, IDatabaseAisInfo> infos = new Dictionary<string, IDatabaseAisInfo>();

            public Collection(params string[] nameAndUrl)
            {
                for (int i = 0; i < nameAndUrl.Length; i += 2)
                {
                    var manifest = new XmlDocument();
                    manifest.LoadXml("<manifest><aisDbs><aisDb dbid='" + nameAndUrl[i].Substring(3) + "'><aisType>MEDICUS</aisType><aisUrl>"
                        + nameAndUrl[i + 1] + "</aisUrl></aisDb></aisDbs></manifest>");
                    infos.Add(nameAndUrl[i], DatabaseAisInfo.CreateFromManifest(manifest, nameAndUrl[i]));
                }
            }

            public IEnumerable<string> DbNames { get { return infos.Keys; } }

            public IDatabaseAisInfo GetManifestForDbName(string dbName) { return infos[dbName]; }
        }

        private const string A = "ais11111111111111111111111111111111";
        private const string B = "ais22222222222222222222222222222222";
        private const string C = "ais33333333333333333333333333333333";

        [Fact]
        public void Recover_ReplacesExisting_CreatesMissing_DropsOtherHolderOfTheSameAis()
        {
            var current = new Collection(A, "http://h/1", C, "http://h/2/");
            var archived = new Collection(A, "http://h/1", B, "http://h/2");

            var ops = ResolveRestorePostgresOperations(current, archived, RestoreStrategy.Recover).ToList();

            Assert.Equal(new[] { "Update " + A, "Delete " + C, "Create " + B },
                ops.Select(o => o.Operation + " " + o.TargetDatabaseName));
            Assert.Equal("http://h/2", ops[2].TargetG2ServerUrl.OriginalString);
        }

        [Fact]
        public void Clone_CreatesEveryArchivedDatabaseUnderANewName()
        {
            var ops = ResolveRestorePostgresOperations(new Collection(A, "http://h/1"), new Collection(A, "http://h/1"), RestoreStrategy.Clone).ToList();

            var op = Assert.Single(ops);
            Assert.Equal(RestoreCrudOperation.Create, op.Operation);
            Assert.Equal(A, op.DatabaseName);
            Assert.Matches("^ais[0-9a-f]{32}$", op.TargetDatabaseName);
            Assert.NotEqual(A, op.TargetDatabaseName);
        }

        [Theory]
        [InlineData(new[] { "x.7z", "Nothing" }, "backuptype")]
        [InlineData(new[] { "x.7z", "Full", "not-a-url" }, "G2")]
        [InlineData(new[] { "x.7z", "Full", "http://h/", "ais-not-a-guid" }, "Guid")]
        [InlineData(new[] { "/o" }, "cesta")]
        public void CommandLine_RejectsBadArguments(string[] args, string mentioned)
        {
            var e = Assert.Throws<Program.ProgramArgumentException>(() => OperationConfig.ParseCommandLineArgs(args));
            Assert.Contains(mentioned, e.Message);
        }

        [Fact]
        public void CommandLine_ReadsSwitchesAnywhereAndAisPrefixedDbid()
        {
            var config = OperationConfig.ParseCommandLineArgs(new[] { "/clone", "x.7z", "g3ais", "/o", "http://h/", "ais" + A.Substring(3) });

            Assert.Equal(OperationConfig.BasicFunctionType.Clone, config.Function);
            Assert.Equal(BackupType.G3AIS, config.BackupType);
            Assert.Equal(new Guid(A.Substring(3)), config.DbId);
            Assert.True(config.OverwriteArchive);
        }
    }
}
