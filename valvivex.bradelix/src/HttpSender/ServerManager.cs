/*
 * Finds the server contract for a module and server id. It scans the executing assembly for
 * IServerClient implementations without the Obsolete attribute and asks each one whether it
 * handles that pair. GetServerManager is the entry point: it creates the manager, runs the scan,
 * and throws when no contract is found, so a manager it returns always has Contract set.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
#nullable enable

namespace valvivex.bradelix.HttpSender
{
    [ComVisible(false)]
    public class ServerManager : IDisposable
    {


        public int ServerId
        {
            // Falls back to 1 until a configuration is stored. The scan stores the configuration
            // first, so IsMine receives config.ServerID.
            get => _contractConfig?.ServerID ?? 1;
        }

        private interfaces.IContractConfig? _contractConfig;

        private bool GetAllocationContract(ModulesEnum modul, interfaces.IContractConfig config)
        {
            _contractConfig = config;
            Contract = null;
            try
            {
                // Candidates are tried in FullName order and the first whose IsMine returns true
                // wins. For example, SN_CustomContract claims SN with id 0 and
                // SN_ProductionContract claims SN with id 1.
                var types = Assembly.GetExecutingAssembly().GetTypes().Where(x => IsSuitableHelper(x)).OrderBy(x => x.FullName);
                foreach (var type in types)
                {
                    // Each candidate needs a public parameterless constructor. A type that cannot
                    // be constructed ends the whole scan through the catch below, and the method
                    // returns false.
                    var client = (interfaces.IServerClient)Activator.CreateInstance(Assembly.GetAssembly(type).GetName().FullName, type.FullName).Unwrap();
                    if (client.IsMine(modul, ServerId))
                    {
                        Contract = client.GetContract(config);
                        break;
                    }
                    client = null;
                }
            }
            catch (Exception ex)
            {
                valvivex.bradelix.logger.Logger.Exception(ex);
                Contract = null;
                return false;
            }

            return Contract != null;
        }

        private static bool IsSuitableHelper(Type type)
        {
            var interfaceType = typeof(interfaces.IServerClient);
            return type.GetInterfaces().Contains(interfaceType) && !type.GetCustomAttributes(typeof(ObsoleteAttribute), inherit: false).Any();
        }


        public static ServerManager GetServerManager(ModulesEnum ezModul, interfaces.IContractConfig config)
        {

            var retval = new ServerManager();

            if (!retval.GetAllocationContract(ezModul, config))
            {
                throw new InvalidOperationException("Chyba při získávání kontraktu serveru.",
                    new Exception($"Pro modul '{ezModul.ToString()}' a identifikátor '{config.ServerID}' " +
                        "nebyla nalezena konfigurace připojení na vzdálený server."));
            }

            return retval;
        }

        public interfaces.IServerContract? Contract { get; private set; }

        public void Dispose()
        {
            // Disposes the found contract; for BradelixContract that drops its Config and cached
            // certificate.
            Contract!.Dispose();
        }

    }
}
