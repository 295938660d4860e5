using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.logger;

namespace valvivex.bradelix.ServerClient
{
    /// <summary>
    /// Picks the content transformer for a response: every IContentTransformerProvider of this
    /// assembly is asked in full-name order and the first that accepts the content type and the
    /// content gives its transformer.
    /// </summary>
    [ComVisible(false)]
    internal class ContentTransformerResolver : IDisposable
    {
        public IContentTransformer Reader { get; private set; }

        public void Dispose()
        {
            Reader = null;
        }

        public bool GetAllocationContent(string responseContentType, string content)
        {
            Reader = null;
            try
            {
                var types = Assembly.GetExecutingAssembly().GetTypes()
                    .Where(t => !t.IsAbstract && typeof(IContentTransformerProvider).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null
                        && !t.GetCustomAttributes(typeof(ObsoleteAttribute), false).Any())
                    .OrderBy(t => t.FullName);
                foreach (var type in types)
                {
                    var provider = (IContentTransformerProvider)Activator.CreateInstance(type);
                    if (provider.IsMine(responseContentType, content)) { Reader = provider.GetDataReader(); break; }
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, false);
                Reader = null;
                return false;
            }
            return Reader != null;
        }
    }
}
