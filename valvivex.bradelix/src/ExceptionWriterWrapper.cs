/*
 * Wraps an IExceptionWriter obtained from the IExceptionWriterFactory of a new ValvivexContainer
 * and passes its members through. OnUserMessageModify events of the inner writer are raised again
 * from this wrapper.
 */
using valvivex.lib;
using Newtonsoft.Json.Linq;
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Xml;

namespace valvivex.bradelix
{
    [ComVisible(false)]
    internal class ExceptionWriterWrapper : IExceptionWriter
    {
        public event EventHandler<ExceptionMessageEvent> OnUserMessageModify;

        private IExceptionWriter innerExceptionWriter { get; set; }

        public int? ErrorCode => innerExceptionWriter?.ErrorCode;

        public string ExceptionType => innerExceptionWriter?.ExceptionType;

        public Exception Exception => innerExceptionWriter?.Exception;

        public string Content => innerExceptionWriter.Content;

        public ExceptionWriterWrapper(Exception ex)
        {
            var container = new ValvivexContainer();
            var factory = container.Resolve<IExceptionWriterFactory>();

            innerExceptionWriter = factory.ExceptionWriter(ex);
            innerExceptionWriter.OnUserMessageModify += InnerExceptionWriter_OnUserMessageModify;
        }

        private void InnerExceptionWriter_OnUserMessageModify(object sender, ExceptionMessageEvent e)
        {
            // Forwarding keeps the inner writer's sender, so handlers see the inner object, not
            // the wrapper.
            OnUserMessageModify?.Invoke(sender, e);
        }

        public void Dispose()
        {
            innerExceptionWriter.Dispose();
        }

        public JObject ToJson()
        {
            return innerExceptionWriter?.ToJson();
        }

        public XmlDocument ToXml()
        {
            try
            {
                // Reflection looks for a ToXml(string) overload on the runtime type of the inner
                // writer. When the overload exists it is called with "response"; otherwise the
                // parameterless ToXml is used.
                var methodToXml = innerExceptionWriter?.GetType().GetMethod("ToXml", new Type[] { typeof(string) });
                return methodToXml != null
                    ? methodToXml.Invoke(innerExceptionWriter, new object[] { "response" }) as XmlDocument
                    : innerExceptionWriter?.ToXml();
            }
            catch
            {
                // Any exception from the lookup or from the invoked overload leads to the
                // parameterless ToXml instead.
                return innerExceptionWriter?.ToXml();
            }
        }

        public void ToIStream(IStream toStream)
        {
            innerExceptionWriter?.ToIStream(toStream);
        }
    }
}
