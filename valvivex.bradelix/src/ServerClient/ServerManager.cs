using valvivex.bradelix.Helpers;
using valvivex.bradelix.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;

namespace valvivex.bradelix.ServerClient
{
    /// <summary>
    /// Holds the server contract chosen for one module and server identifier. Disposing the manager
    /// disposes that contract.
    /// </summary>
    public class ServerManager : IDisposable
    {
        /// <summary>
        /// Konfigurační kontrakt připojení na servery.
        /// </summary>
        private IContractConfig _contractConfig = null;

        /// <summary>
        /// Identifikátor serveru spravujícího modul.
        /// </summary>
        /// <remarks>Pokud není k dispozici konfigurace kontraktu serveru, vrací se výchozí 1.</remarks>
        public int ServerId { get => _contractConfig?.ServerID ?? 1; }

        /// <summary>
        /// Implementující kontrakt připojení na server.
        /// </summary>
        /// <value>Hodnota serverový kontrakt.</value>
        public IServerContract Contract { get; private set; } = null;

        /// <summary>
        /// Every non-abstract, non-obsolete IServerClient in this assembly is created once and
        /// shared by all managers. Each type needs a public parameterless constructor. Ordering by
        /// full name keeps the scan order fixed, so when several handlers accept the same module
        /// and server, the first one by name always wins.
        /// </summary>
        private static readonly Lazy<IReadOnlyList<IServerClient>> _serverClients = new Lazy<IReadOnlyList<IServerClient>>(() => 
            Assembly.GetExecutingAssembly()
                .GetTypes()
                .Where(type => !type.IsAbstract && type.GetInterfaces().Contains(typeof(IServerClient)) && !type.GetCustomAttributes(typeof(System.ObsoleteAttribute), false).Any())
                .OrderBy(t => t.FullName)
                .Select(t => (IServerClient)Activator.CreateInstance(t))
                .ToList().AsReadOnly());

        /// <summary>
        /// Uvolnění instance serverového kontraktu.
        /// </summary>
        public void Dispose()
        {
            // Contract stays null when no handler matched, so nothing needs disposing in that
            // case.
            Contract?.Dispose();
        }

        /// <summary>
        /// Returns true only when a handler accepted the module and produced a non-null contract.
        /// Any exception is logged and reported as false.
        /// </summary>
        private bool GetAllocationContract(ModulesEnum modul, IContractConfig config)
        {
            // The config is stored before the loop because ServerId reads it. A null config makes
            // ServerId fall back to 1.
            this._contractConfig = config;
            // Clearing the contract first means a lookup with no match cannot leave a contract
            // from an earlier call in place.
            Contract = null;
            try
            {
                foreach (IServerClient handler in _serverClients.Value)
                {
                    // The first handler that accepts the module and ServerId is used, and the rest
                    // are not asked.
                    if (handler.IsMine(modul, ServerId))
                    {
                        Contract = handler.GetContract(config);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Logger.Exception(ex, false);
                Contract = null;
                return false;
            }

            return Contract != null;
        }

        /// <summary>
        /// Metoda sloužící pro získání serverového manažera.
        /// </summary>
        /// <remarks>Inicializuje implementaci serverových kontraktů pro rozdílné servery s různými implementacemi (REST, gRPC nebo jiné).</remarks>
        /// <param name="ezModul">Enum identifikující modul</param>
        /// <param name="config">Konfigurace IContractConfig připojení na server.</param>
        /// <returns>Instance serverového manažera.</returns>
        public static ServerManager GetServerManager(ModulesEnum ezModul, IContractConfig config)
        {
            ServerManager manager = new ServerManager();
            // A false result covers both a failed handler and a module that has no handler for
            // this server identifier.
            if (!manager.GetAllocationContract(ezModul, config))
            {
                throw new InvalidOperationException("Chyba při získávání kontraktu serveru.", new Exception($"Pro modul '{ezModul.ToString()}' a identifikátor '{config.ServerID}' " +
                    $"nebyla nalezena konfigurace připojení na vzdálený server."));
            }

            return manager;
        }
    }
}
