/*
 * Drives one Windows service by name through System.ServiceProcess.ServiceController. Every method
 * opens its own controller on the stored name and disposes it, so no handle lives between calls.
 * Command only sends a start or stop request and returns, so callers follow it with WaitForStatus
 * or TryWaitForStatus to reach the target state. GetServiceStatus and IsServiceRegistered turn
 * failures into a result value, while Command and WaitForStatus log failures and rethrow them.
 */
namespace PostgresSchemaUpgrade.Services
{
	using System;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.ServiceProcess;
	using valvivex.lib;

	public class ServiceWrapper
	{
		/// <summary>
		/// Default value "1" enables tracing unless configuration disables the switch.
		/// </summary>
		private static BooleanSwitch ssIntf = new BooleanSwitch(typeof(ServiceWrapper).Name.ToLowerInvariant(), "Protokoluje " + typeof(ServiceWrapper).Name, "1");

		public enum ServiceCommand
		{
			Start,
			Stop
		}

		/// <summary>
		/// Set only by the constructor and used by each method to open a fresh controller.
		/// </summary>
		private string serviceName;

		#region constructors

		public ServiceWrapper(string serviceName)
		{
			this.serviceName = serviceName;
		}

		#endregion constructors

		#region Public methods

		/// <summary>
		/// Returns once the request is sent, not once the service reaches the new state.
		/// </summary>
		public void Command(ServiceCommand serviceCommand)
		{
			Trace.WriteLineIf(ssIntf.Enabled, "[" + ssIntf.DisplayName + "]|+Command|" + DateTime.Now.ToString("o") + "|" + this.serviceName);
			try
			{
				using (ServiceController serviceController = new ServiceController(this.serviceName))
				{
					try
					{
						switch (serviceCommand)
						{
							case ServiceCommand.Start:
								serviceController.Start();
								break;

							case ServiceCommand.Stop:
								serviceController.Stop();
								break;

							default:
								// Reached only when an int outside the enum is cast to
								// ServiceCommand; ArgumentException passes the inner catch, and
								// the outer catch logs and rethrows it.
								throw new ArgumentException($"Unexpected {nameof(ServiceCommand)} : {serviceCommand}", "serviceCommand");
						}
					}
					catch (InvalidOperationException invalidOperationException)
					{
						bool isExpectedError = false;
						// ServiceController reports control failures as InvalidOperationException
						// wrapping the Win32Exception, so the raw code is read from the inner
						// exception.
						var win32Exception = invalidOperationException.InnerException as Win32Exception;
						if (win32Exception != null)
						{
							Trace.WriteLineIf(ssIntf.Enabled, "[" + ssIntf.DisplayName + "]|" + "Win32Error" + "|" + DateTime.Now.ToString("o") + "|" + win32Exception.ErrorCode + " ");
							// This Win32 error is the only Win32 failure tolerated; the service is
							// mid-transition and the caller is expected to wait for the state
							// afterwards.
							if (win32Exception.NativeErrorCode == 1061)
							{
								// The service cannot accept control messages at this time
								isExpectedError = true;
								Trace.WriteLineIf(ssIntf.Enabled, "[" + ssIntf.DisplayName + "]|" + "ERROR_SERVICE_CANNOT_ACCEPT_CTRL" + ";" + "|" + DateTime.Now.ToString("o") + " ");
							}
						}

						Trace.WriteLineIf(ssIntf.Enabled, "[" + ssIntf.DisplayName + "]|" + "isExpectedError" + "|" + DateTime.Now.ToString("o") + "|" + isExpectedError + " ");
						// Any other InvalidOperationException, including one with no Win32 inner
						// exception, is rethrown and also logged by the outer catch.
						if (isExpectedError == false)
						{
							throw;
						}

						Trace.WriteLineIf(ssIntf.Enabled, "[" + ssIntf.DisplayName + "]|" + "Error is expected, continue waiting for service stop" + "|" + DateTime.Now.ToString("o") + "|" + invalidOperationException);
					}

					Trace.WriteLineIf(ssIntf.Enabled, "[" + ssIntf.DisplayName + "]|" + "požadavek na spuštění služby byl odeslan do sc" + "|" + DateTime.Now.ToString("o"));
				}
			}
			catch (Exception exception)
			{
				// Covers failures of the ServiceController constructor too, such as an invalid
				// service name.
				ValvivexContainer.LogException(exception, $"Command.EX - Selhalo příkaz {serviceCommand} služby {serviceName}", new StackTrace(true), null);
				throw;
			}

			Trace.WriteLineIf(ssIntf.Enabled, "[" + ssIntf.DisplayName + "]|" + "-Command" + "|" + DateTime.Now.ToString("o") + "|" + this.serviceName);
		}

		/// <summary>
		/// Turns failures into the returned ServiceStatus rather than throwing: a status value on
		/// success, a native Win32 code, or the exception itself.
		/// </summary>
		public ServiceStatus GetServiceStatus()
		{
			Trace.WriteLineIf(ssIntf.Enabled, "[" + ssIntf.DisplayName + "]|+GetServiceStatus" + "|" + DateTime.Now.ToString("o"));
			ServiceStatus ss;
			try
			{
				using (ServiceController serviceController = new ServiceController(this.serviceName))
				{
					try
					{
						// Reading Status is what contacts the service manager, so a missing or
						// inaccessible service fails here.
						ServiceControllerStatus serviceControllerStatus = serviceController.Status;
						ss = new ServiceStatus(this.serviceName, serviceControllerStatus);
					}
					catch (InvalidOperationException invalidOperationException)
					{
						var win32Exception = invalidOperationException.InnerException as Win32Exception;
						if (win32Exception != null)
						{
							// NativeErrorCode is the raw Win32 code, the same form that Command
							// compares against.
							int serviceSpecficErrorCode = win32Exception.NativeErrorCode;
							ss = new ServiceStatus(this.serviceName, serviceSpecficErrorCode);
						}
						else
						{
							// The explicit cast selects the exception-taking ServiceStatus
							// constructor for an InvalidOperationException with no Win32 cause.
							ss = new ServiceStatus(this.serviceName, (Exception)invalidOperationException);
						}
					}
				}
			}
			catch (Exception exception)
			{
				// Failures outside the inner catch are also logged, but still come back as a
				// status instead of being thrown.
				ss = new ServiceStatus(this.serviceName, exception);
				ValvivexContainer.LogException(exception, $"GetServiceStatus.EX - Selhalo Zjišťování stavu služby {serviceName}", new StackTrace(true), null);
			}

			Trace.WriteLineIf(ssIntf.Enabled, "[" + ssIntf.DisplayName + "]|-GetServiceStatus" + "|" + DateTime.Now.ToString("o") + "|" + ss);
			return ss;
		}

		/// <summary>
		/// Constructing a ServiceController does not contact the service; reading Status does, so
		/// a service that is not installed throws there and the result is false.
		/// </summary>
		public bool IsServiceRegistered()
		{
			Trace.WriteLineIf(ssIntf.Enabled, "[" + ssIntf.DisplayName + "]|+IsServiceRegistered" + "|" + DateTime.Now.ToString("o") + "|" + this.serviceName);
			bool result;
			try
			{
				using (ServiceController serviceController = new ServiceController(this.serviceName))
				{
					ServiceControllerStatus serviceControllerStatus = serviceController.Status;
					result = true;
				}
			}
			catch (Exception exception)
			{
				Trace.WriteLineIf(ssIntf.Enabled, "[" + ssIntf.DisplayName + "]|" + "IsServiceRegistered.EX" + "|" + DateTime.Now.ToString("o") + "|" + this.serviceName + "|" + exception);
				// Any exception yields false, so a service that exists but cannot be queried also
				// reports as not registered.
				result = false;
			}

			Trace.WriteLineIf(ssIntf.Enabled, "[" + ssIntf.DisplayName + "]|-IsServiceRegistered" + "|" + DateTime.Now.ToString("o") + "|" + result);
			return result;
		}

		/// <summary>
		/// Converts only a timeout into false; any other failure propagates after WaitForStatus has
		/// logged it.
		/// </summary>
		public bool TryWaitForStatus(ServiceControllerStatus serviceControllerStatus, TimeSpan timeSpan)
		{
			Trace.WriteLineIf(ssIntf.Enabled, "[" + ssIntf.DisplayName + "]|+TryWaitForStatus" + "|" + DateTime.Now.ToString("o") + "|" + this.serviceName + "|" + serviceControllerStatus + "|" + timeSpan);
			bool result;
			try
			{
				WaitForStatus(serviceControllerStatus, timeSpan);
				result = true;
			}
			catch (System.ServiceProcess.TimeoutException)
			{
				// This is System.ServiceProcess.TimeoutException, a separate type from
				// System.TimeoutException, so the full name selects the one
				// ServiceController.WaitForStatus throws.
				result = false;
			}

			Trace.WriteLineIf(ssIntf.Enabled, "[" + ssIntf.DisplayName + "]|-TryWaitForStatus" + "|" + DateTime.Now.ToString("o") + "|" + this.serviceName + "|" + serviceControllerStatus + "|" + timeSpan + "|" + result);
			return result;
		}

		public void WaitForStatus(ServiceControllerStatus serviceControllerStatus, TimeSpan timeSpan)
		{
			Trace.WriteLineIf(ssIntf.Enabled, "[" + ssIntf.DisplayName + "]|+WaitForStatus" + "|" + DateTime.Now.ToString("o") + "|" + this.serviceName + "|" + serviceControllerStatus + "|" + timeSpan);
			try
			{
				using (ServiceController serviceController = new ServiceController(this.serviceName))
				{
					// Polls the service until it reaches the requested status, and throws
					// System.ServiceProcess.TimeoutException once timeSpan has elapsed.
					serviceController.WaitForStatus(serviceControllerStatus, timeSpan);
				}
			}
			catch (Exception exception)
			{
				ValvivexContainer.LogException(exception, $"WaitForStatus.EX - Selhalo čekání na nový stav služby {serviceName}", new StackTrace(true), null);
				throw;
			}

			Trace.WriteLineIf(ssIntf.Enabled, "[" + ssIntf.DisplayName + "]|-WaitForStatus" + "|" + DateTime.Now.ToString("o") + "|" + this.serviceName + "|" + serviceControllerStatus + "|" + timeSpan);
		}

		#endregion Public methods
	}
}
