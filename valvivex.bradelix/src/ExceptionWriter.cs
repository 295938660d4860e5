/*
 * Wraps an exception writer created by a factory resolved from a new ValvivexContainer, forwarding
 * its properties, serializers and message-modify event. The constructor does the resolution, so
 * every member depends on the inner writer it stores. ToXml looks up a ToXml(string) overload by
 * reflection and calls it with the root name "response". When that overload is absent or anything
 * in the attempt throws, it falls back to the parameterless ToXml.
 */
using System;

namespace valvivex.bradelix {
    /// <summary>
    /// Obalí informaci o výjímce do XmlDocumentu
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class ExceptionWriter : valvivex.lib.IExceptionWriter, IDisposable {
        public event EventHandler<lib.ExceptionMessageEvent> OnUserMessageModify;

        private valvivex.lib.IExceptionWriter innerExceptionWriter { get; set; }

        public int? ErrorCode => innerExceptionWriter?.ErrorCode;
        public string ExceptionType => innerExceptionWriter?.ExceptionType;
        public Exception Exception => innerExceptionWriter?.Exception;
        public string Content => innerExceptionWriter.Content;

        public ExceptionWriter(Exception ex)
            : base()
        {
            var factory = new valvivex.lib.ValvivexContainer().Resolve<valvivex.lib.IExceptionWriterFactory>();
            innerExceptionWriter = factory.ExceptionWriter(ex);
            // Subscribing here lets clients of this wrapper see the inner writer's message-modify
            // events.
            innerExceptionWriter.OnUserMessageModify += InnerExceptionWriter_OnUserMessageModify;
        }

        private void InnerExceptionWriter_OnUserMessageModify(object sender, lib.ExceptionMessageEvent e) {
            // The inner writer's sender is passed on unchanged, so handlers see the inner object
            // and not this wrapper.
            OnUserMessageModify?.Invoke(sender, e);
        }

        /// <summary>
        /// Obsah výjímky se serializuje do Json.
        /// </summary>
        public Newtonsoft.Json.Linq.JObject ToJson() {
            return innerExceptionWriter?.ToJson();
        }

        /// <summary>
        /// Obsah výjímky se serializuje do Xml.
        /// </summary>
        public System.Xml.XmlDocument ToXml() {
            try {
                Type type = innerExceptionWriter?.GetType();

                // The lookup needs an exact single-string parameter list; when the inner writer is
                // null, type is null and so is the method.
                var methodToXml = type?.GetMethod("ToXml", new Type[] { typeof(string) });

                // Má-li vnitřní writer metodu ToXml(string), zavolá se s kořenem "response", jinak se vrátí innerExceptionWriter?.ToXml()
                return methodToXml != null
                    ? methodToXml.Invoke(innerExceptionWriter, new object[] { "response" }) as System.Xml.XmlDocument
                    : innerExceptionWriter?.ToXml();
            }
            catch {
                // This also catches an exception thrown by the invoked overload, which reflection
                // wraps in a TargetInvocationException.
                return innerExceptionWriter?.ToXml();
            }
        }

        /// <summary>
        /// Obsah výjímky se serializuje do IStream
        /// </summary>
        public void ToIStream(System.Runtime.InteropServices.ComTypes.IStream toStream) {
            innerExceptionWriter?.ToIStream(toStream);
        }    

        public void Dispose() {
            ((IDisposable)innerExceptionWriter).Dispose();
        }
    }
}
