/*
 * Chooses a reader for a response body by reflecting over the executing assembly. It finds classes
 * that implement IDataReaderClient and are not marked obsolete, creates each in full-name order
 * and asks it whether it handles the content type and body. The first to accept supplies Reader,
 * which stays null when none accepts or anything throws.
 */
using valvivex.bradelix.interfaces;
using valvivex.bradelix.Common.ServerClient.DataReaders;
using valvivex.bradelix.logger;
using System;
using System.Linq;
using System.Reflection;

namespace valvivex.bradelix.Common.DataReaders
{
    class DataReadersManager : IDisposable
    {
        public IDataReader Reader { get; private set; }

        public void Dispose()
        {
            Reader = null;
        }

        public bool GetAllocationContent(string responseContentType, string content)
        {
            Reader = null;
            try
            {
                // Sorting by full name fixes the probe order, so when several clients accept, the
                // alphabetically first wins.
                var types = Assembly.GetExecutingAssembly().GetTypes().Where(type => IsMine(type)).OrderBy(type => type.FullName);
                foreach (var type in types)
                {
                    // Creation by assembly and type name needs a public parameterless constructor;
                    // a failure here falls to the catch and ends the search.
                    IDataReaderClient client = (IDataReaderClient)Activator.CreateInstance(Assembly.GetAssembly(type).GetName().FullName, type.FullName).Unwrap();
                    if (client.IsMine(responseContentType, content)) { Reader = client.GetDataReader(); break; }
                    client = null;
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, false);
                Reader = null;
                // An exception from reflection, construction or a client's IsMine stops the loop
                // with Reader null and a false result.
                return false;
            }
            return Reader != null;
        }

        static internal bool IsMine(Type type)
        {
            Type iType = typeof(IDataReaderClient);
            // Inherit is false, so only an Obsolete attribute on the type itself excludes it.
            return type.GetInterfaces().Contains(iType) && !type.GetCustomAttributes(typeof(ObsoleteAttribute), false).Any();
        }
    }
}
