/*
 * Service locator that maps interface types to concrete classes in other assemblies and creates
 * them by reflection, unless an inner container was supplied, in which case every Resolve call
 * goes to it. The three shorter Resolve overloads all funnel into Resolve(key, args). Static
 * FailException and LogException build a fresh container, resolve a resolver or logger, and fall
 * back to Trace output when that yields null or throws. The static constructor registers the
 * black-box trace listener once, ignoring errors. One raldezo client instance can be kept
 * process-wide when requested with the key "singleton".
 */
namespace valvivex.lib
{
	using System;
	using System.Reflection;
	using System.Data;
	using System.Diagnostics;
	using System.Diagnostics.CodeAnalysis;
	using valvivex.lib.Distributor;
	using valvivex.lib.Alcatraz;
	using valvivex.lib.Certificates;
	using System.Runtime.CompilerServices;
	using Helpers;
	using valvivex.lib.Common;
	using valvivex.lib.Interfaces;
	using valvivex.lib.qrcode;
	using valvivex.lib.ValvivexAssist;
	using valvivex.lib.cgmbrowser;
	using valvivex.lib.ADEL;
	using valvivex.lib.cgmserver;
	using valvivex.lib.Gdpr;

	public class ValvivexContainer : IValvivexContainer, IValvivexContainerCore, IDisposable
	{
		/// <summary>
		/// Class name shared by the IClientGui, IClientDirect and IClient mappings; comparing
		/// against it is how Resolve recognises the raldezo client for singleton caching.
		/// </summary>
		private const string RALDEZO_CLIENT_NAME = "raldezo.Client";
		/// <summary>
		/// Key that makes Resolve return and keep one shared raldezo client instead of creating a
		/// new one each time.
		/// </summary>
		private const string SINGLETON_KEY = "singleton";

		/// <summary>
		/// When non-null, this container only delegates: Resolve and Dispose go straight to it and
		/// the built-in type table is skipped.
		/// </summary>
		private readonly IValvivexContainerCore inner;

		/// <summary>
		/// Cache for the raldezo client created with the singleton key; static, so every container
		/// instance shares it, and nothing in this class clears it.
		/// </summary>
		private static object raldezoClientNameSingleton;

		/// <summary>
		/// Konstruktor
		/// </summary>
		public ValvivexContainer() : this(null) { }
		/// <summary>
		/// Wraps another container; passing null, as the parameterless constructor does, makes this
		/// instance resolve from its own table.
		/// </summary>
		public ValvivexContainer(IValvivexContainerCore inner)
		{
			this.inner = inner;
		}

		/// <summary>
		/// Runs once before the type is first used: creates a container with no inner delegate,
		/// resolves IBlackBoxTraceListenerFactory from VALVIVEX.Tools and registers its listener.
		/// Any failure, such as a missing assembly, is swallowed, because an exception escaping a
		/// static constructor would leave the whole type unusable.
		/// </summary>
		static ValvivexContainer()
		{
			// zaregistrovat blackboxtracelistener vyvolanim blackBoxTraceListenerFactory

			ValvivexContainer container = new ValvivexContainer();
			try {
				// The ?. skips registration when Resolve returns null, which here happens when
				// CreateInstance does not find the class in the loaded assembly.
				container.Resolve<IBlackBoxTraceListenerFactory>()?.RegisterTraceListener();
			}
			catch {
				// ignorovat jakoukoli chybu
			}
		}

		public static void
		FailException(Exception ex, string detailMessage = null, StackTrace sourceStack = null, string[] trackLines = null,
					  object dlgOwner = null)
		{
			// A new container is built on each call, so this path never uses an inner delegate and
			// always resolves from the built-in table.
			ValvivexContainer container = new ValvivexContainer();
			IValvivexExceptionResolver resolver = container.Resolve<IValvivexExceptionResolver>();
			if (resolver != null) {
				try {
					// When no stack is given, new StackTrace(true) is captured here with file and
					// line info, so it starts in FailException rather than at the throw site.
					resolver.FailException(ex, detailMessage, sourceStack ?? new StackTrace(true), trackLines, dlgOwner);
				}
				catch {
					// The resolver itself failed, so the original exception is reported through
					// Trace.Fail instead; the resolver's own exception is dropped.
					Trace.Fail(ex.ToString(), detailMessage);
				}
			}
			else {
				Trace.Fail(ex.ToString(), detailMessage);
			}
		}

		/// <summary>
		/// Logs through the resolved IValvivexExceptionLogger; if it is null or throws, logger ends
		/// up null and the fallback writes an EXCEPTION line with an "o" round-trip timestamp and
		/// the detail message, then the exception text, to Trace.
		/// </summary>
		public static void
		LogException(Exception ex, string detailMessage = null, StackTrace sourceStack = null, string[] trackLines = null)
		{
			ValvivexContainer container = new ValvivexContainer();
			IValvivexExceptionLogger logger = container.Resolve<IValvivexExceptionLogger>();
			if (logger != null) {
				try {
					logger.LogException(ex, detailMessage, sourceStack ?? new StackTrace(true), trackLines);
				}
				catch {
					// Clearing logger routes a failed logging attempt into the same Trace fallback
					// as a missing logger.
					logger = null;
				}
			}

			if (logger == null) {
				Trace.WriteLine($"EXCEPTION|{DateTime.Now:o}|{detailMessage}");
				Trace.WriteLine(ex.ToString());
			}
		}

		/// <summary>
		/// Loads by the full name; a build that does not carry the strong-name key is found by its
		/// simple name.
		/// </summary>
		private static Assembly LoadAssembly(string assembly)
		{
			try {
				return Assembly.Load(assembly);
			}
			catch (System.IO.IOException) {
				// FileNotFoundException and FileLoadException both derive from IOException, so
				// either retries with the simple name parsed from the display name, e.g.
				// "VALVIVEX.Tools, PublicKeyToken=78e00a37dbb6a03f" becomes "VALVIVEX.Tools".
				return Assembly.Load(new AssemblyName(assembly).Name);
			}
		}

		/// <summary>
		/// Disposes only the inner container; instances this class creates are not tracked, so
		/// nothing else is released here.
		/// </summary>
		public void Dispose()
		{
			this.inner?.Dispose();
		}

		/// <summary>
		/// Spojuje Interface a jeho implementaci. Na základě zadaného Interfacu vrací pro něj implementaci.
		/// </summary>
		/// <typeparam name="T">Interface pro který vracíme implementace</typeparam>
		/// <returns>Instance implementace zadaného Interfacu</returns>
		public T Resolve<T>() where T : class
		{
			// With key and arguments both null, IValvivexServerConfig resolves to the ixberen
			// class, MSQL.ISqlClient to msqlcnet, and IDbConnection to null because no switch case
			// accepts null.
			return this.Resolve<T>(null, null);
		}

		public T Resolve<T>(object argumentsAsAnonymousType) where T : class
		{
			return this.Resolve<T>(null, argumentsAsAnonymousType);
		}

		public T Resolve<T>(string key) where T : class
		{
			return this.Resolve<T>(key, null);
		}

		/// <summary>
		/// Looks up T's full name in a fixed if/else chain where each branch sets an assembly
		/// display name, a class name and sometimes constructor arguments; only the first match
		/// applies. A type absent from the chain, or a key no switch case accepts, leaves assembly
		/// null and returns null rather than throwing.
		/// </summary>
		public T     Resolve<T>(string key, object argumentsAsAnonymousType) where T : class
		{
			if (this.inner != null) {
				return this.inner.Resolve<T>(key, argumentsAsAnonymousType);
			}
			else {
				string assembly = null;
				string className = null;
				object[] arguments = null;

				// Matching is by FullName string, which also lets the MSQL interfaces be named as
				// plain strings without a compile-time type.
				string tName = typeof(T).FullName;
				if (typeof(IValvivexServerConfig).FullName.Equals(tName)) {
					// Only key "client" selects the raldezo direct config; any other key, null
					// included, selects the ixberen one.
					if (key == "client") {
						assembly = "raldezo, PublicKeyToken=78e00a37dbb6a03f";
						className = "raldezo.ValvivexServerConfigDirect";
						arguments = new object[0];
					}
					else {
						assembly = "ixberen, PublicKeyToken=78e00a37dbb6a03f";
						className = "ixberen.ValvivexServerConfig";
						arguments = new object[0];
					}
				}
				else if (typeof(IValvivexServerConfig2).FullName.Equals(tName)) {
					assembly = "ixberen, PublicKeyToken=78e00a37dbb6a03f";
					className = "ixberen.ValvivexServerConfig2";
					arguments = new object[0];
				}
				else if (typeof(IValvivexServerClient).FullName.Equals(tName)) {
					assembly = "raldezo, PublicKeyToken=78e00a37dbb6a03f";
					className = "raldezo.ValvivexServerClient";
					arguments = new object[0];
				}
				else if (typeof(IDbConnection).FullName.Equals(tName)) {
					// The key picks the provider: "db3" SQLite, "ms" SqlClient, "pg" Npgsql; any
					// other key leaves assembly null, so Resolve returns null.
					switch (key) {
						case "db3":
							assembly = "System.Data.SQLite, PublicKeyToken=db937bc2d44ff139";
							className = "System.Data.SQLite.SQLiteConnection";
							arguments = new object[0];
							break;
						case "ms":
							assembly = "System.Data, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089";
							className = "System.Data.SqlClient.SqlConnection";
							arguments = new object[0];
							break;
						case "pg":
							assembly = "Npgsql, PublicKeyToken=5d8b90d52f46fda7";
							className = "Npgsql.NpgsqlConnection";
							arguments = new object[0];
							break;
					}
				}
				else if ("MSQL.ISqlClient".Equals(tName)) {
					switch (key) {
						// A null key selects msqlcnet's SqlClientSharp and "clio" selects
						// msqlclio's SqlClient; other keys resolve to null.
						case null:
							assembly = "msqlcnet, PublicKeyToken=78e00a37dbb6a03f";
							className = "MSQL.SqlClientSharp";
							arguments = new object[0];
							break;
						case "clio":
							assembly = "msqlclio, PublicKeyToken=78e00a37dbb6a03f";
							className = "MSQL.SqlClient";
							arguments = new object[0];
							break;
					}
				}
				else if ("MSQL.ISqlServer".Equals(tName)) {
					assembly = "msqlsrvo, PublicKeyToken=78e00a37dbb6a03f";
					className = "MSQL.SqlServer";
					// Needs argumentsAsAnonymousType with a readable baseDir property, e.g. new {
					// baseDir = path }, whose value becomes the only constructor argument. A null
					// argument object, or one without baseDir (GetProperty then returns null),
					// ends in a NullReferenceException here.
					arguments = new[] { argumentsAsAnonymousType.GetType().GetProperty("baseDir").GetValue(argumentsAsAnonymousType, BindingFlags.GetProperty, null, null, System.Globalization.CultureInfo.InvariantCulture) };
				}
				else if (typeof(IBlackBoxTraceListenerFactory).FullName.Equals(tName)) {
					assembly = "VALVIVEX.Tools, PublicKeyToken=78e00a37dbb6a03f";
					className = "VALVIVEX.Tools.BlackBoxTraceListenerFactory";
					arguments = new object[0];

				}
				else if(typeof(IValvivexG2ErrorResolver).FullName.Equals(tName))
				{
					// Branches that leave arguments null get the public parameterless constructor,
					// the same as an empty array.
					assembly = "VALVIVEX.Tools.UI, PublicKeyToken=78e00a37dbb6a03f";
					className = "VALVIVEX.Tools.UI.DefaultExceptionResolver";
				}
				else if (typeof(IValvivexG2CriticalErrorResolver).FullName.Equals(tName)) {
					assembly = "VALVIVEX.Tools.UI, PublicKeyToken=78e00a37dbb6a03f";
					className = "VALVIVEX.Tools.UI.CriticalError.DefaultCriticalExceptionResolver2";
				}
				else if(typeof(IValvivexExceptionResolver).FullName.Equals(tName))
				{
					// IValvivexExceptionResolver maps to the same class as
					// IValvivexG2ErrorResolver, so that class must implement both interfaces for
					// the final cast to succeed.
					assembly = "VALVIVEX.Tools.UI, PublicKeyToken=78e00a37dbb6a03f";
					className = "VALVIVEX.Tools.UI.DefaultExceptionResolver";
				}
				else if(typeof(IValvivexExceptionLogger).FullName.Equals(tName))
				{
					assembly = "VALVIVEX.Tools, PublicKeyToken=78e00a37dbb6a03f";
					className = "VALVIVEX.Tools.DefaultValvivexExceptionLogger";
				}
				else if (typeof(IDatabaseClusterManager).FullName.Equals(tName)) {
					assembly = "valvivex.servermanager, PublicKeyToken=78e00a37dbb6a03f";
					className = "valvivex.servercore.AisSubscribers";
				}
				else if (typeof(valvivex.update.IUpgradeTool).FullName.Equals(tName)) {
					assembly = "valvivex.update, PublicKeyToken=78e00a37dbb6a03f";
					className = "valvivex.update.UpgradeTool";
				}
				else if (typeof(valvivex.update.IServerModuleClientUpdate).FullName.Equals(tName)) {
					assembly = "valvivex.update, PublicKeyToken=78e00a37dbb6a03f";
					className = "valvivex.update.ServerModuleClientUpdate";
				}
				else if (typeof(valvivex.update.IServerModuleClientUpdate2).FullName.Equals(tName)) {
					assembly = "valvivex.update, PublicKeyToken=78e00a37dbb6a03f";
					className = "valvivex.update.ServerModuleClientUpdate";
				}
				else if (typeof(valvivex.update.IMedicalNetUpgrade).FullName.Equals(tName)) {
					assembly = "valvivex.update, PublicKeyToken=78e00a37dbb6a03f";
					className = "valvivex.update.MedicalNetUpgrade";
				}
				else if (typeof(ServerUpdates.IServerUpdatesFactory).FullName.Equals(tName)) {
					assembly = "valvivex.update, PublicKeyToken=78e00a37dbb6a03f";
					className = "ServerUpdates.ServerUpdatesFactory";
				}
				else if (typeof(EMessage.Sms.IEMessage).FullName.Equals(tName)) {
					assembly = "eMessage, PublicKeyToken=78e00a37dbb6a03f";
					className = "EMessage.Sms.Starter";
				}
				else if (typeof(altetro.IManifestDocumentFactory).FullName.Equals(tName)) {
					assembly = "VALVIVEX.Tools, PublicKeyToken=78e00a37dbb6a03f";
					className = "VALVIVEX.Tools.AlteTro.ManifestDocumentFactory";
				}
				else  if (typeof(raldezo.IClientGui).FullName.Equals(tName)) {
					// IClientGui, IClientDirect and IClient all use RALDEZO_CLIENT_NAME, so with
					// key "singleton" they share the one cached instance whichever interface asked
					// first.
					assembly = "raldezo, PublicKeyToken=78e00a37dbb6a03f";
					className = RALDEZO_CLIENT_NAME;
				}
				else if (typeof(IG2ConnectorIndependentFactory).FullName.Equals(tName)) {
					assembly = "valvivex.servermanager, PublicKeyToken=78e00a37dbb6a03f";
					className = "ixberen.G2ConnectorFactory";
				}
				else  if (typeof(raldezo.IClientDirect).FullName.Equals(tName)) {
					assembly = "raldezo, PublicKeyToken=78e00a37dbb6a03f";
					className = RALDEZO_CLIENT_NAME;
				}
				else if (typeof(raldezo.IClient).FullName.Equals(tName)) {
					assembly = "raldezo, PublicKeyToken=78e00a37dbb6a03f";
					className = RALDEZO_CLIENT_NAME;
				}
				else if (typeof(IValvivexUpdateConnector).FullName.Equals(tName)) {
					assembly = "VALVIVEX.Tools, PublicKeyToken=78e00a37dbb6a03f";
					className = "VALVIVEX.Tools.Helpers.cgmupdateConnector";
					arguments = new object[0];
				}
				else if (typeof(IValvivexServerServicesStatusAnalyzer).FullName.Equals(tName)) {
					assembly = "MSQLdp, PublicKeyToken=78e00a37dbb6a03f";
					className = "MSQLdp.ValvivexServerSupport";
					arguments = new object[0];
				}
				else if (typeof(IMedicalNetConfiguration).FullName.Equals(tName)) {
					assembly = "VALVIVEX.Tools, PublicKeyToken=78e00a37dbb6a03f";
					className = "VALVIVEX.Tools.MedicalNetConfiguration";
				}
				else if (typeof(ICertificateUI).FullName.Equals(tName)) {
					assembly = "VALVIVEX.Tools.UI, PublicKeyToken=78e00a37dbb6a03f";
					className = "VALVIVEX.Tools.UI.Certificates.CertificateUI";
					arguments = new object[0];
				}
				else if (typeof(IValvivexCertificateUI).FullName.Equals(tName)) {
					assembly = "VALVIVEX.Tools.UI, PublicKeyToken=78e00a37dbb6a03f";
					className = "VALVIVEX.Tools.UI.Certificates.ValvivexCertificateUI";
					arguments = new object[0];
				}
				else if (typeof(IValvivexCertificateUI2).FullName.Equals(tName)) {
					assembly = "VALVIVEX.Tools.UI, PublicKeyToken=78e00a37dbb6a03f";
					className = "VALVIVEX.Tools.UI.Certificates.ValvivexCertificateUI";
					arguments = new object[0];
				}
				else if (typeof(ICertificateRepositoryFactory).FullName.Equals(tName)) {
					assembly = "VALVIVEX.Tools, PublicKeyToken=78e00a37dbb6a03f";
					className = "VALVIVEX.Tools.cgmserver.CertificateRepositoryFactory";
					arguments = new object[0];
				}
				else if (typeof(ICertificateRepositoryFactory2).FullName.Equals(tName)) {
					assembly = "VALVIVEX.Tools, PublicKeyToken=78e00a37dbb6a03f";
					className = "VALVIVEX.Tools.cgmserver.CertificateRepositoryFactory";
					arguments = new object[0];
				}
				else if (typeof(ISecretManager2).FullName.Equals(tName)) {
					assembly = "VALVIVEX.Tools, PublicKeyToken=78e00a37dbb6a03f";
					className = "VALVIVEX.Tools.Alcatraz.SecretManager";
					arguments = new object[0];
				}
				else if (typeof(IAlcatrazTools2).FullName.Equals(tName)) {
					assembly = "VALVIVEX.Tools, PublicKeyToken=78e00a37dbb6a03f";
					className = "VALVIVEX.Tools.Alcatraz.AlcatrazTools";
					arguments = new object[0];
				}
				else if (typeof(ICgmserverInvokerFactory).FullName.Equals(tName)) {
					assembly = "VALVIVEX.Tools, PublicKeyToken=78e00a37dbb6a03f";
					className = "VALVIVEX.Tools.cgmserver.CgmserverInvokerFactory";
					arguments = new object[0];
				}
				else if (typeof(IGdprZpracovatelskaSmlouvaKlient).FullName.Equals(tName)) {
					assembly = "VALVIVEX.Tools, PublicKeyToken=78e00a37dbb6a03f";
					className = "VALVIVEX.Tools.Gdpr.GdprZpracovatelskaSmlouvaKlient";
					arguments = new object[0];
				}
				else if (typeof(IDpAsyncConnector).FullName.Equals(tName)) {
					assembly = "raldezo, PublicKeyToken=78e00a37dbb6a03f";
					className = "raldezo.ValvivexAssist.ValvivexAssitConnectorAsync";
					arguments = new object[0];
				}
				else if (typeof(IValvivexBrowser2).FullName.Equals(tName)) {
					assembly = "VALVIVEXBrowser, PublicKeyToken=78e00a37dbb6a03f";
					className = "VALVIVEXBrowser.ComStarter";
					arguments = new object[0];
				}
				else if (typeof(IAdelClient).FullName.Equals(tName)) {
					assembly = "VALVIVEX.Tools, PublicKeyToken=78e00a37dbb6a03f";
					className = "VALVIVEX.Tools.ADEL.AdelComStarter";
					arguments = new object[0];
				}
				else if (typeof(IDownloadInvokerFactory).FullName.Equals(tName)) {
					assembly = "VALVIVEX.Tools, PublicKeyToken=78e00a37dbb6a03f";
					className = "VALVIVEX.Tools.cgmserver.DownloadInvokerFactory";
					arguments = new object[0];
				}
				else if (typeof(IConversionHelper).FullName.Equals(tName)) {
					assembly = "VALVIVEX.Tools, PublicKeyToken=78e00a37dbb6a03f";
					className = "VALVIVEX.Tools.HelpersWrap.ConversionHelperWrapper";
					arguments = new object[0];
				}
				else if (typeof(valvivex.lib.Converters.IConverter).FullName.Equals(tName)) {
					assembly = "VALVIVEX.Tools, PublicKeyToken=78e00a37dbb6a03f";
					className = "VALVIVEX.Tools.Converters.Converter";
					arguments = new object[0];
				}
				else if (typeof(valvivex.lib.Converters.IZipUtility).FullName.Equals(tName)) {
					assembly = "VALVIVEX.Tools, PublicKeyToken=78e00a37dbb6a03f";
					className = "VALVIVEX.Tools.Converters.ZipUtility";
					arguments = new object[0];
				}
				else if (typeof(IDistributor).FullName.Equals(tName)) {
					assembly = "VALVIVEX.Tools, PublicKeyToken=78e00a37dbb6a03f";
					className = "VALVIVEX.Tools.Distributor.DistributorController";
					arguments = new object[0];
				}
				else if (typeof(IDistributorServerManager).FullName.Equals(tName)) {
					assembly = "VALVIVEX.Tools, PublicKeyToken=78e00a37dbb6a03f";
					className = "VALVIVEX.Tools.Distributor.DistributorServerManager";
					arguments = new object[0];
				}
				else if (typeof(IWaitFormFactory).FullName.Equals(tName)) {
					assembly = "VALVIVEX.Tools, PublicKeyToken=78e00a37dbb6a03f";
					className = "VALVIVEX.Tools.UI.Forms.WaitFormFactory";
					arguments = new object[0];
				}
				else if (typeof(ICoreService).FullName.Equals(tName)) {
					assembly = "raldezo, PublicKeyToken=78e00a37dbb6a03f";
					className = "raldezo.ClientServices.ClientService";
					arguments = new object[0];
				}
				else if (typeof(IAdvert2Tool).FullName.Equals(tName)) {
					assembly = "Dialog.Advert2, PublicKeyToken=78e00a37dbb6a03f";
					className = "Dialog.Advert2.BannerTools";
					arguments = new object[0];
				}
				else if (typeof(IExceptionWriterFactory).FullName.Equals(tName)) {
					assembly = "VALVIVEX.Tools, PublicKeyToken=78e00a37dbb6a03f";
					className = "VALVIVEX.Tools.Exceptions.ExceptionWriterFactory";
					arguments = new object[0];
				}
				else if (typeof(VALVIVEX.Tools.raldezo.IInitializeDoc).FullName.Equals(tName)) {
					assembly = "VALVIVEX.Tools, PublicKeyToken=78e00a37dbb6a03f";
					className = "VALVIVEX.Tools.raldezo.InitializeDocWrapper";
					arguments = new object[0];
				}
				else if (typeof(IFhirConverter).FullName.Equals(tName)) {
					assembly = "valvivex.fhir, PublicKeyToken=78e00a37dbb6a03f";
					className = "valvivex.fhir.FhirConverter";
					arguments = new object[0];
				}
				else if (typeof(IQRCodeGenerator).FullName.Equals(tName)) {
					assembly = "valvivex.qrcode, PublicKeyToken=78e00a37dbb6a03f";
					className = "valvivex.qrcode.QrCodeGenerator";
					arguments = new object[0];
				}

				// With a mapping found: a singleton request for the raldezo client returns the
				// cached object if there is one; otherwise a new instance is created and, for that
				// key, cached.
				if (assembly != null) {
					// Checks class name and key, not T, so a client cached for IClient is returned
					// for IClientGui too.
					if (RALDEZO_CLIENT_NAME.Equals(className) && SINGLETON_KEY.Equals(key) && raldezoClientNameSingleton != null) {
						return (T)raldezoClientNameSingleton;
					}
					// Assembly.Load throws on failure instead of returning null, so load errors
					// surface as its exceptions. CreateInstance matches the class name
					// case-sensitively, uses public instance constructors, and returns null if the
					// class is missing.
					object res = (LoadAssembly(assembly) ??
									throw new DllNotFoundException("Nepodařilo se zavést knihovnu " + assembly))
					   .CreateInstance(className, false, BindingFlags.Instance | BindingFlags.Public, null, arguments, System.Globalization.CultureInfo.CurrentCulture, null);
					// A null result is stored too, and because the check above requires a non-null
					// cache, the next singleton request creates again.
					if (RALDEZO_CLIENT_NAME.Equals(className) && SINGLETON_KEY.Equals(key)) {
						raldezoClientNameSingleton = res;
					}
					// The cast throws InvalidCastException when the created class does not
					// implement T; a null result passes through as null.
					return (T)res;
				}
				else {
					// No mapping for this T and key.
					return null;
				}
			}
		}
	}
}
