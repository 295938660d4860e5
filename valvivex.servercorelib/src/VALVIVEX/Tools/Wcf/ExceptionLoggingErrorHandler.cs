using System;
using System.Linq;
using System.Diagnostics;
using System.ServiceModel.Dispatcher;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Collections.ObjectModel;

namespace VALVIVEX.Tools.Wcf
{
    //https://social.msdn.microsoft.com/Forums/vstudio/en-US/819f0176-d0c7-433c-a3df-72c5c5cca204/withholding-unexpected-exceptions-details?forum=wcf
    public class ExceptionLoggingErrorHandler : IErrorHandler
    {
        /// <summary>
        /// Runs after the reply is sent and only traces the full exception; returning false lets
        /// other handlers on the dispatcher still process it.
        /// </summary>
        public bool HandleError(Exception error)
        {
            Trace.WriteLine(string.Format("EXCEPTION|{0}", DateTime.Now.ToString("o")));
            Trace.WriteLine(error.ToString());

            // Indicate that we've not handled the error.
            return false;
        }

        /// <summary>
        /// Leaving the fault untouched keeps WCF's default fault, so exception details reach the
        /// client only if the service is set to include them. The REST endpoints (MessageVersion.None)
        /// get an HTTP 500 with the message instead: Mono's default fault cannot be written without
        /// SOAP, and the exception that throws then ends the whole process.
        /// </summary>
        public void ProvideFault(Exception error,
                                  MessageVersion version,
                                  ref Message fault)
        {
            if (fault != null || version != MessageVersion.None)
                return;
            fault = Message.CreateMessage(version, (string)null, error.Message);
            fault.Properties[HttpResponseMessageProperty.Name] = new HttpResponseMessageProperty { StatusCode = System.Net.HttpStatusCode.InternalServerError };
        }
    }

    /// <summary>
    /// Attach to a service host so every channel dispatcher logs unhandled errors.
    /// </summary>
    public class ExceptionLoggingServiceBehavior : IServiceBehavior
    {
        public void AddBindingParameters(System.ServiceModel.Description.ServiceDescription serviceDescription, System.ServiceModel.ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
        {
            //not implemented
        }

        public void ApplyDispatchBehavior(System.ServiceModel.Description.ServiceDescription serviceDescription, System.ServiceModel.ServiceHostBase serviceHostBase)
        {
            // Dispatchers exist only once the host is opening, so the handler is added here and
            // not when the behavior is created.
            foreach (ChannelDispatcher dispatcher in serviceHostBase.ChannelDispatchers)
            {
                dispatcher.ErrorHandlers.Add(new ExceptionLoggingErrorHandler());
            }
        }

        public void Validate(System.ServiceModel.Description.ServiceDescription serviceDescription, System.ServiceModel.ServiceHostBase serviceHostBase)
        {
            //not implemented
        }
    }
}
