/*
 * Sends Zdravel check, gate and view requests to a cgmserver and returns each reply wrapped in a
 * typed response object. Each public method takes the JObject from its request builder and passes
 * it, with a fixed function name, to the shared Invoke helper. Invoke serializes the request to
 * text, calls the invoker under the /zdravel/ context path with the stored window handle, and
 * parses the reply back into a JObject.
 */
using System.Diagnostics;
using valvivex.lib.cgmserver;
using valvivex.lib.Certificates;
using VALVIVEX.Tools.cgmserver;
using valvivex.zdravel.cgmserver.JsonAdaptors.ZdravelCheck;
using valvivex.zdravel.cgmserver.JsonAdaptors.ZdravelGate;
using valvivex.zdravel.cgmserver.JsonAdaptors.ZdravelView;
using Newtonsoft.Json.Linq;

namespace valvivex.zdravel.cgmserver {

    public class ZdravelServiceClient {
        private const string CHECK_FUNC_NAME = "zdr-zdravelcheck";
        private const string GATE_FUNC_NAME = "zdr-zdravelgate";
        private const string LOGIN_FUNC_NAME = "zdr-login";
        private const string VIEW_FUNC_NAME = "zdr-zdravelview";
        private const string ZDRAVEL_CONTEXT_PATH = "/zdravel/";

        private ICgmserverInvoker cgmserverInvoker;
        private ICertificateRepositoryFactoryCore core;
        private int hwnd;

        public ZdravelServiceClient(int hwnd, ICertificateRepositoryFactoryCore core) {
            this.hwnd = hwnd;
            this.core = core;
            // The core must also implement ICgmserverInvokerCore; otherwise this cast throws
            // InvalidCastException and the client is not constructed.
            cgmserverInvoker = new CgmserverInvoker(hwnd, (ICgmserverInvokerCore)core);
        }

        public CheckResponseWrapper Check(CheckRequestBuilder requestBuilder) {
            var input = requestBuilder.getObject();
            var jObject = Invoke(hwnd, CHECK_FUNC_NAME, input);
            return new CheckResponseWrapper(jObject);
        }

        public GateResponseWrapper Gate(GateRequestBuilder requestBuilder) {
            var input = requestBuilder.getObject();
            var jObject = Invoke(hwnd, GATE_FUNC_NAME, input);
            return new GateResponseWrapper(jObject);
        }

        public ViewResponseWrapper View(ViewRequestBuilder requestBuilder) {
            var input = requestBuilder.getObject();
            var jObject = Invoke(hwnd, VIEW_FUNC_NAME, input);
            return new ViewResponseWrapper(jObject);
        }

        //use this method to invoke any functions of the cgmserver, if not implemented in the other methods
        private JObject Invoke(int hwnd, string function, JObject input) {
            var inputMessageString = input.ToString();
            var text = cgmserverInvoker.Invoke(hwnd, ZDRAVEL_CONTEXT_PATH, function, inputMessageString);
            // JObject.Parse throws if the reply is not a single JSON object, so a malformed reply
            // or an array reply reaches the caller as an exception.
            return JObject.Parse(text);
        }

        /// <summary>
        /// Trace switch named after the lowercased class name, enabled by default through the value
        /// 1 unless configuration overrides it.
        /// </summary>
        private static BooleanSwitch ssIntf =
            new BooleanSwitch(typeof(ZdravelServiceClient).Name.ToLowerInvariant(),
                "Protokoluje rozhranni " + typeof(ZdravelServiceClient),
                "1");
    }
}
