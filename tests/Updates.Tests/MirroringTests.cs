using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using System.Xml;
using feedbackDocument;
using Microsoft.Win32;
using serverupdates;
using SharpBits.Base;
using SynchroniseUpdates;
using valvivex.lib;
using valvivex.update;
using Xunit;
using static Updates.Tests.Packages;

namespace Updates.Tests
{
    /// <summary>
    /// Update mirroring of the server (UpdatesManager): the licences' update lists and packages of
    /// the update server are copied into the server's folders, from where the server core answers.
    /// </summary>
    public class MirroringTests
    {
        /// <summary>The server's settings as the server core hands them; its database is not reached here.</summary>
        private class ServerConfig : IValvivexServerConfig2
        {
            public readonly string Port = FreePort().ToString();
            public string GetPostgresSuperUserName() { return "valvivex"; }
            public string GetPostgresSuperUserPassword() { return "none"; }
            public string ResolveValvivexServerRootDir() { return null; }
            public string ResolvePostgressPort() { return Port; }
        }

        /// <summary>
        /// UpdatesManager as its constructor makes it: the constructor's first step, the check of
        /// the Windows BITS service (ServiceController), does not run under Mono, so the fields it
        /// sets are set the same way here.
        /// </summary>
        private static UpdatesManager CreateManager(IValvivexServerConfig2 config, string serverRoot)
        {
            var manager = (UpdatesManager)FormatterServices.GetUninitializedObject(typeof(UpdatesManager));
            Action<string, object> set = (name, value) => typeof(UpdatesManager).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(manager, value);
            set("aisInfosByDbid", new Dictionary<string, AisUpgradeInfo>());
            set("serverConfig", config);
            set("updateUrlWithFeedback", string.Format("{0}?{1}", WebPackages.UPDATE_URL,
                FeedbackDocument.CreateNewFeedbackDocument(Path.Combine(serverRoot, "deploy.xml"), OriginEnum.cgmserver)));
            var bits = new BitsManager();
            bits.OnJobTransferred += (EventHandler<NotificationEventArgs>)Delegate.CreateDelegate(typeof(EventHandler<NotificationEventArgs>), manager,
                typeof(UpdatesManager).GetMethod("scanJob_OnJobTransferred", BindingFlags.NonPublic | BindingFlags.Instance));
            set("jobsManager", bits);
            set("mednetSupport", new MedicalNetUpgrade());
            return manager;
        }

        [Fact]
        public void PackagesOfTheLicencesAreMirroredAndServedAsServerUpdates()
        {
            string root = ServerPackageTests.InstallServer();
            string folder = TempDir();
            Mxx(Path.Combine(folder, "packages", "valvivex"), "server.mxx", CGMSERVER, "I", "20200202120000");
            Mxx(Path.Combine(folder, "packages", "valvivex"), "client.mxx", PCDOKTOR, "I", "20200101120000");
            Mxx(Path.Combine(folder, "packages", "other"), "nis.mxx", "{DAE0BCBC-03F9-4D57-B35D-3EB401D9C551}", "I", "20200101120000");
            // What the server has installed of each licensed product (the setup keeps it in the registry).
            string[] products = { CGMSERVER, PCDOKTOR };
            foreach (string product in products)
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\DIALOG MIS LTD.\Hotfix\" + product))
                    key.SetValue("", "{OLD}|20100101000000|1.0");
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            string url;
            try
            {
                using (Server(folder, out url, "S1 K1 " + CGMSERVER + "," + PCDOKTOR))
                {
                    // The update server's address is a constant of the code: the proxy setting leads it to the stand-in.
                    WebRequest.DefaultWebProxy = new WebProxy(url, true);
                    UpdatesManager manager = CreateManager(new ServerConfig(), root);
                    manager.Start(new[] { new AisUpgradeInfo(Guid.NewGuid().ToString(), "S1", "K1", products) });

                    manager.SynchronizeUpdates(null); // lists fetched, downloads queued
                    string packages = Path.Combine(root, "data", "web", "package");
                    for (int i = 0; i < 100 && BitsManagerBusy(); i++) Thread.Sleep(100);
                    manager.SynchronizeUpdates(null); // finished downloads completed

                    Assert.True(File.Exists(Path.Combine(packages, "server.valvivex.mxx")));
                    Assert.True(File.Exists(Path.Combine(packages, "client.valvivex.mxx")));
                    Assert.False(File.Exists(Path.Combine(packages, "nis.other.mxx")));
                    string serialDocument = Path.Combine(root, "data", "updates", "available", "S1.xml");
                    Directory.CreateDirectory(Path.Combine(packages, "client"));

                    XmlElement served = ServerPackageUpgrade.getDownloadedServerUpdates(serialDocument, packages);

                    XmlNodeList locations = served.SelectNodes("updateInfo/hotfixInfo/@location");
                    Assert.Equal(1, locations.Count);
                    Assert.StartsWith("https://", locations[0].Value);
                    Assert.EndsWith(":12343/package/server.valvivex.mxx", locations[0].Value);
                    Assert.Throws<ArgumentException>(() => ServerPackageUpgrade.getDownloadedServerUpdates(Path.Combine(root, "none.xml"), packages));
                }
            }
            finally
            {
                WebRequest.DefaultWebProxy = proxy;
                foreach (string product in products)
                    Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\DIALOG MIS LTD.\Hotfix\" + product, false);
            }
        }

        private static bool BitsManagerBusy()
        {
            var bits = new BitsManager();
            foreach (BitsJob job in bits.EnumJobs(JobOwner.CurrentUser).Values)
                if (job.State == JobState.Transferring)
                    return true;
            return false;
        }
    }
}
