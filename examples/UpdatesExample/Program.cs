using System;
using System.Net;
using System.Text;
using System.Xml;
using valvivex.lib;
using valvivex.update;

namespace UpdatesExample
{
    /// <summary>
    /// Does the host program's part for valvivex.update: creates the update classes through the
    /// container and calls the jobs, printing what comes back.
    /// </summary>
    public static class Program
    {
        private const string USAGE =
            "UpdatesExample share DIR PRODUCTCODE DEPLOYXML         updates from a share folder\n" +
            "UpdatesExample web URL SERIAL KEY PRODUCTCODE DEPLOYXML  updates from the update server\n" +
            "UpdatesExample medicalnet URL SERIAL KEY                 medical-net upgrade\n" +
            "UpdatesExample serverupdates SERIAL SERVER PORT [any]    install the server's packages (progress screen; any: accept its certificate)";

        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length < 4)
            {
                Console.Error.WriteLine(USAGE);
                return 2;
            }
            var container = new ValvivexContainer();
            switch (args[0])
            {
                case "share":
                    var found = new UpgradeTool.Hfx2InstallStruct();
                    bool any = ((UpgradeTool)container.Resolve<IUpgradeTool>()).GetUpdatesFromApplicationServer(args[2], args[3], args[1], null,
                        "install.log", "", "", "1", "0", null, false, false, found);
                    Console.WriteLine("updates: {0}", any);
                    Print(found.Result);
                    break;
                case "web":
                    Print(container.Resolve<IUpgradeTool>().GetXmlDocumentOfApplicablePackages(args[4], args[2], args[3],
                        args.Length > 5 ? args[5] : null, null, null, args[1], "0"));
                    break;
                case "medicalnet":
                    var upgrade = container.Resolve<IMedicalNetUpgrade>();
                    bool active = upgrade.CanApplyUpgrade();
                    Console.WriteLine("medical-net active: {0}", active);
                    if (!active)
                        break;
                    var list = new XmlDocument();
                    list.LoadXml(Encoding.UTF8.GetString(WebPackages.rawWebRequest(args[1], args[2], args[3])));
                    Print(upgrade.GetMedicalNetUpgradeXml(list.DocumentElement));
                    break;
                case "serverupdates":
                    if (args.Length > 4)
                        ServicePointManager.ServerCertificateValidationCallback = (s, c, ch, e) => true;
                    try
                    {
                        ((IServerUpdatsRemotely)container.Resolve<IUpgradeTool>()).GetServerUpdatesRemotely(args[1], args[2], args[3]);
                    }
                    catch (WebException e)
                    {
                        // E.g. the server keeps no list for the serial: what it answered.
                        Console.Error.WriteLine(e.Message);
                        return 1;
                    }
                    break;
                default:
                    Console.Error.WriteLine(USAGE);
                    return 2;
            }
            return 0;
        }

        private static void Print(XmlElement el)
        {
            Console.WriteLine(el == null ? "(none)" : el.OuterXml);
        }
    }
}
