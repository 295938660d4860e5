using System;
using System.Diagnostics;

namespace PostgresSchemaUpgrade.Services {
    /// <summary>
    /// Class ServiceStatus.
    /// </summary>
    public class ServiceStatus {
        /// <summary>
        /// Tracing is on by default because of the "1" switch value, unless configuration overrides
        /// it.
        /// </summary>
        static BooleanSwitch ssIntf = new BooleanSwitch(typeof(ServiceStatus).Name.ToLowerInvariant(), "Protokoluje " + typeof(ServiceStatus).Name, "1");
        /// <summary>
        /// The service name
        /// </summary>
        public readonly string ServiceName;
        /// <summary>
        /// The service controller status
        /// </summary>
        public readonly System.Nullable<System.ServiceProcess.ServiceControllerStatus> Status;
        /// <summary>
        /// The this un expected exception
        /// </summary>
        public readonly System.Exception UnExpectedException;
        /// <summary>
        /// The this win32 error
        /// </summary>
        public readonly System.Nullable<int> Win32Error;
        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceStatus"/> class.
        /// </summary>
        /// <param name="serviceName">Name of the service.</param>
        /// <param name="ex">The ex.</param>
        public ServiceStatus(string serviceName, Exception ex) {
            // Only one of UnExpectedException, Status or Win32Error is set per instance. Callers
            // treat "no exception, no Win32Error, Status present" as a readable state.
            this.ServiceName = serviceName;
            this.UnExpectedException = ex;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceStatus"/> class.
        /// </summary>
        /// <param name="serviceName">Name of the service.</param>
        /// <param name="serviceStatus">The service status.</param>
        public ServiceStatus(string serviceName, System.ServiceProcess.ServiceControllerStatus serviceStatus) {
            this.ServiceName = serviceName;
            this.Status = serviceStatus;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceStatus" /> class.
        /// <para>1060 The specified service does not exist as an installed service.</para>
        /// </summary>
        /// <param name="serviceName">Name of the service.</param>
        /// <param name="win32Error">The win32 error.</param>
        public ServiceStatus(string serviceName, int win32Error) {
            // Callers test for 1060 to detect a service that is not installed.
            this.ServiceName = serviceName;
            this.Win32Error = win32Error;
        }
        /// <summary>
        /// Gets the name of the service name lower.
        /// </summary>
        /// <value>The name of the service name lower.</value>
        public string ServiceNameLower {
            get {
                // Throws if ServiceName is null.
                return this.ServiceName.ToLowerInvariant();
            }
        }
        /// <summary>
        /// Converts to string.
        /// </summary>
        /// <returns>A <see cref="System.String" /> that represents this instance.</returns>
        public override string ToString() {
            // Unset fields format as empty, for example
            // "ServiceStatus:valvivex.postgres|Running||".
            return string.Format("{0}:{1}|{2}|{3}|{4}", "ServiceStatus", ServiceName, this.Status, this.Win32Error, this.UnExpectedException);
        }
    }
}
