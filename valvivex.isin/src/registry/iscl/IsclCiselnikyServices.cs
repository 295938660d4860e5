/*
 * Sends the request named by services to the Registr/ISCL/api/Ciselniky path through
 * SendToServices.SendToService and keeps the reply as Xml in XmlOutput. The private GetCiselnik
 * makes the call, and the two internal overloads run it on a copy of the caller's Xml and then
 * pass XmlOutput on as an IStream or a string. The value of ComMainStarter.ShowErrorRequested when
 * an exception is thrown decides what happens: the failure either becomes error XML or is logged
 * and rethrown.
 */
using System;
using System.Runtime.InteropServices;
using valvivex.isin.Tools;
using valvivex.isin.Tools.XmlAdaptor;
using System.Xml;
using Newtonsoft.Json.Linq;
using System.Runtime.InteropServices.ComTypes;

namespace valvivex.isin.registry.iscl
{
	using logger = valvivex.isin.logger.Logger;
	[ComVisible(false)]
	[Guid("54A5C707-030B-4A1F-BBD0-28FB30F75ABA")]
	public class IsclCiselnikyServices
	{
		#region Private field
		/// <summary>
		/// Trace switch named after the lower-cased class name. Its default value "1" turns it on
		/// unless configuration sets it otherwise.
		/// </summary>
		internal static System.Diagnostics.BooleanSwitch ssIntf =
			new System.Diagnostics.BooleanSwitch
			(
				typeof(IsclCiselnikyServices).Name.ToLowerInvariant(),
				$"Protokoluje rozhraní {typeof(IsclCiselnikyServices)}",
				"1"
			);

		#endregion
		#region Public attribute
		public bool Disposing { get; private set; }
		/// <summary>
		/// Result data of services
		/// Output of Services
		/// </summary>
		public Xml XmlOutput { get; private set; }

		#endregion
		#region Constructor
		public IsclCiselnikyServices()
		{
			logger.Method(ssIntf);
		}

		#endregion
		#region IDisposable Support
		public void Dispose()
		{
			// Dispose sets Disposing, so a second call returns at once and the result is logged
			// only once.
			if (Disposing)
				return;
			Disposing = true;
			logger.Result(ssIntf);
		}
		#endregion
		#region Method
		private int GetCiselnik(string services, Xml xmlUser, RequestMethod method = RequestMethod.GET)
		{
			int err = 0;
			try
			{
				// If the timeout is missing, or SelectSingleInt cannot read it as an int, it is
				// set to 20 before the document is serialized into the request. An existing
				// integer value is kept.
				if (!xmlUser.SelectSingleInt("timeout", null).HasValue)
					xmlUser.CreateOrEditSingleValue("timeout", "20");
				err = SendToServices.SendToService
				(
					"Registr/ISCL/api/Ciselniky"
					, services
					, method
					, ResponseType.JSON
					, xmlUser.ToString()
					, null
					, out string output
					, null
					, true
				);
				// The reply text replaces the previous XmlOutput, and both overloads read
				// XmlOutput right after this call.
				XmlOutput = new Xml(output);
			}
			catch (Exception e) when (ComMainStarter.ShowErrorRequested)
			{
				using (ExceptionWriter ew = new ExceptionWriter(e))
				{
					XmlOutput = ew.ToXml();
					// If SendToService itself threw, err is still 0 here, so it takes the
					// exception's error code. XmlOutput then holds the error XML in place of a
					// reply.
					if (err == 0)
						err = ew.ErrorCode;
				}
			}
			catch (Exception e) when (!ComMainStarter.ShowErrorRequested)
			{
				logger.Exception(e, false);
				throw;
			}
			logger.Method(new valvivex.isin.logger.LoggerParams("xmlOutput", XmlOutput), new valvivex.isin.logger.LoggerParams("return", err.ToString()));
			return err;
		}
		internal int GetCiselnik(string services, Xml xmlUser, IStream xmlOutput, RequestMethod method = RequestMethod.GET)
		{
			logger.MethodAndTrace();
			int err = 0;
			try
			{
				// Passes a copy of xmlUser so the added timeout does not change the caller's
				// document; the method argument is passed on.
				err = GetCiselnik(services, new Xml(xmlUser), method);
				// If the inner call turned an exception into error XML, that error XML is what
				// gets written to the stream.
				XmlOutput.ToIStream(xmlOutput);
			}
			catch (Exception e) when (ComMainStarter.ShowErrorRequested)
			{
				logger.Exception(e, false);
				using (ExceptionWriter ew = new ExceptionWriter(e))
				{
					err = ew.ErrorCode;
					ew.ToXml()?.ToIStream(xmlOutput);
				}
			}
			catch (Exception e) when (!ComMainStarter.ShowErrorRequested)
			{
				logger.Exception(e, false);
				throw;
			}
			logger.ResultAndTrace();
			return err;
		}
		internal int GetCiselnik(string services, Xml xmlUser, out string xmlOutput, RequestMethod method = RequestMethod.GET)
		{
			logger.MethodAndTrace();
			int err = 0;
			try
			{
				// Passes the given method on, and works on a copy of xmlUser.
				err = GetCiselnik(services, new Xml(xmlUser), method);
				xmlOutput = XmlOutput.ToString();
			}
			catch (Exception e) when (ComMainStarter.ShowErrorRequested)
			{
				logger.Exception(e, false);
				using (ExceptionWriter ew = new ExceptionWriter(e))
				{
					err = ew.ErrorCode;
					xmlOutput = ew.ToXml()?.ToString();
				}
			}
			catch (Exception e) when (!ComMainStarter.ShowErrorRequested)
			{
				logger.Exception(e, false);
				throw;
			}
			logger.ResultAndTrace();
			return err;
		}

		#endregion
	}
}
