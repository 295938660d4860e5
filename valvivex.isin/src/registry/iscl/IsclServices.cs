namespace valvivex.isin.registry.iscl
{
	using System;
	using System.Diagnostics;
	using System.Runtime.InteropServices;
	using valvivex.isin.logger;
	using valvivex.isin.Tools.XmlAdaptor;
	using Newtonsoft.Json.Linq;

	/// <inheritdoc cref="IDisposable"/>
	/// <summary>
	/// Služby rozhraní ISCL.
	/// </summary>
	[System.Runtime.InteropServices.Guid("ED404D35-4D26-47DD-AB10-AA8F018607B3")]
	[System.Runtime.InteropServices.ComVisible(false)]
	public class IsclServices
	{
		#region Static & Application protocol

		internal static BooleanSwitch ssIntf = new BooleanSwitch(typeof(IsclServices).Name.ToLowerInvariant(), $"Protokoluje rozhraní {typeof(IsclServices)}", "1");

		/// <inheritdoc/>
		public bool Disposing { get; private set; }

		/// <summary>
		/// Data načtená ze serveru.
		/// Vrací se celkem za poskytovaných typů odpovědí / obsahu volání.
		/// </summary>
		public Xml XmlOutput { get; private set; } = null;
		#endregion

		/// <inheritdoc/>
		/// <inheritdoc cref="IsclServices"/>
		public IsclServices() : base() { Logger.Method(ssIntf); }

		/// <inheritdoc/>
		public void Dispose()
		{
			if (Disposing)
				return;

			Disposing = true;

			Logger.Result(ssIntf);
		}

		#region Logic code
		/// <inheritdoc/>
		/// <summary>
		/// Vrací data získaná ze serveru služby API ISCL.
		/// </summary>
		/// <param name="services">Název služby</param>
		/// <param name="provider">Poskytovatel konkrétních hodnot pro API ISCL.</param>
		/// <param name="xmlUser">User.xml jako string.</param>
		/// <param name="method">Volba HTTP metody přístupu.</param>
		/// <returns>Návratový kód přenosu dat ISlib./></returns>
		private int GetData(string services, IIsclDataProvider provider, Xml xmlUser, RequestMethod method = RequestMethod.GET)
		{
			Logger.Method(ssIntf);
			var lRet = 0;
			try
			{
				// The provider's JSON is the request body and the response comes back as an XML
				// string that replaces XmlOutput on every call.
				lRet = SendToServices.SendToService("Registr/ISCL/api", services, method, ResponseType.JSON, xmlUser.ToString(), null, out string xmlOutput, provider.ToJson(), true);
				XmlOutput = new Xml(xmlOutput);
			}
			catch (Exception e) when (!ComMainStarter.ShowErrorRequested)
			{
				Logger.Exception(e, false);
				throw;
			}
			catch (Exception e) when (ComMainStarter.ShowErrorRequested)
			{
				using (ExceptionWriter ew = new ExceptionWriter(e))
				{
					this.XmlOutput = ew.ToXml();
					// A non-zero code from SendToService is kept in preference to the exception's
					// error code.
					if (lRet == 0)
						lRet = ew.ErrorCode;
				}
			}

			Logger.Result(ssIntf, new LoggerParams[] { new LoggerParams("xmlOutput", this.XmlOutput),
														new LoggerParams("return", lRet) });

			return lRet;
		}

		/// <inheritdoc/>
		/// <summary>
		/// Vrací data získaná ze serveru služby API ISCL.
		/// </summary>
		/// <param name="services">Název služby</param>
		/// <param name="provider">Poskytovatel konkrétních hodnot pro API ISCL.</param>
		/// <param name="xmlUser">User.xml jako řetězec.</param>
		/// <param name="xmlData">Data.xml jako řetězec.</param>
		/// <param name="xmlOutput">Výstupní XML parametr získaný z API ISCL.</param>
		/// <param name="method">Volba HTTP metody přístupu.</param>
		/// <returns></returns>
		internal int GetData(string services, IIsclDataProvider provider, Xml xmlUser, Xml xmlData, System.Runtime.InteropServices.ComTypes.IStream xmlOutput, RequestMethod method = RequestMethod.POST)
		{
			Logger.MethodAndTrace(ssIntf);
			var lRet = 0;

			try
			{
				// The result of LoadFromXml is checked, so a failed load stops the call before
				// any request is sent.
				if (!provider.LoadFromXml(xmlData))
					throw new InvalidOperationException("Načtení dat z XML se nezdařilo.");

				lRet = this.GetData(services, provider, new Xml(xmlUser), method);

				// Writes the server answer into the caller's COM stream; on error with
				// ShowErrorRequested the error XML is written there instead.
				this.XmlOutput.ToIStream(xmlOutput);
			}
			catch (Exception e) when (!ComMainStarter.ShowErrorRequested)
			{
				Logger.Exception(e, false);
				throw;
			}
			catch (Exception e) when (ComMainStarter.ShowErrorRequested)
			{
				Logger.Exception(e, false);
				using (ExceptionWriter ew = new ExceptionWriter(e))
				{
					lRet = ew.ErrorCode;
					ew.ToXml()?.ToIStream(xmlOutput);
				}
			}

			Logger.ResultAndTrace(ssIntf);
			return lRet;
		}

		/// <inheritdoc/>
		/// <summary>
		/// Vrací data získaná ze serveru služby API ISCL.
		/// </summary>
		/// <param name="services">Název služby</param>
		/// <param name="provider">Poskytovatel konkrétních hodnot pro API ISCL.</param>
		/// <param name="xmlUser">User.xml jako XML objekt.</param>
		/// <param name="xmlData">Data.xml jako XML objekt</param>
		/// <param name="xmlOutput">Výstupní XML parametr získaný z API.</param>
		/// <param name="method">Volba HTTP metody přístupu.</param>
		/// <returns></returns>
		internal int GetData(string services, IIsclDataProvider provider, Xml xmlUser, Xml xmlData, out string xmlOutput, RequestMethod method = RequestMethod.POST)
		{
			Logger.MethodAndTrace(ssIntf);
			var lRet = 0;

			try
			{
				if (!provider.LoadFromXml(xmlData))
					throw new InvalidOperationException("Načtení dat z XML se nezdařilo.");

				lRet = this.GetData(services, provider, new Xml(xmlUser), method);

				// The out parameter must be assigned on every non-throwing path, which is why the
				// error branch sets it before returning.
				xmlOutput = this.XmlOutput.ToString();
			}
			catch (Exception e) when (ComMainStarter.ShowErrorRequested)
			{
				Logger.Exception(e, false);
				using (ExceptionWriter ew = new ExceptionWriter(e))
				{
					lRet = ew.ErrorCode;
					xmlOutput = ew.ToXml()?.ToString();
				}
				return lRet;
			}
			catch (Exception e) when (!ComMainStarter.ShowErrorRequested)
			{
				Logger.Exception(e, false);
				throw;
			}

			Logger.ResultAndTrace(ssIntf);
			return lRet;
		}
	}
		#endregion
}
