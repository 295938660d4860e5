/*
 * Exposes one WCF service object that handles AIS database subscription, backup jobs, LDAP login
 * and lookup, update delivery, and JSON calls forwarded to an AIS. The ServiceBehavior makes a
 * single instance serve all requests concurrently, so its fields are shared state: backup
 * archivers kept per job id, a lazily built AdConfig, and a cached LDAP listing. Most operations
 * follow one pattern. They register a TextWriterTraceListener that copies Trace output into a
 * StringWriter, delegate to DatabaseManager or a helper, wrap any failure in an
 * InvalidOperationException carrying that captured text, and remove the listener in finally. A
 * backup job must be created by AisBackupInit before AisBackupGetStatus or AisBackupCancel can
 * find it by JobId.
 */
using valvivex.lib;
using valvivex.lib.backup;
using valvivex.servercorelib.Postgres;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Resources;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Web;
using System.Xml;
using valvivex.servermanager;
using ixberen;
using altetro;
using serverupdates;
using valvivex.servercorelib;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net;

namespace valvivex.servercore
{
	[ServiceBehavior(
		 ConcurrencyMode = ConcurrencyMode.Multiple,
		 InstanceContextMode = InstanceContextMode.Single)]
	public class Auth : IAuth, IUpgrade, IG2Server
	{
		/// <summary>
		/// Text written to the log instead of a value that is null, so a null value still shows up
		/// as visible text.
		/// </summary>
		private static string c_null = "<null>";
		/// <summary>
		/// Guards the lazy creation of _adConfig in GetAdConfig.
		/// </summary>
		private object adConfigLock = new object();
		/// <summary>
		/// Makes AisInitModule calls run one at a time across all callers and all database ids.
		/// </summary>
		private object aisInitModuleLock = new object();
		/// <summary>
		/// Makes AisSubscribe calls run one at a time, whatever AIS type or URL they carry.
		/// </summary>
		private object aisSubscribeLock = new object();
		/// <summary>
		/// May be null. AisStart, GetUpdates and GetLocalUpdates check it and log "NOT yet
		/// initialized" instead of failing, while GetAdConfig passes it on unchecked.
		/// </summary>
		private IAisStart aisUpgradeSubscribers;
		/// <summary>
		/// Maps JobId to its archiver. It is read and written only while locked on itself
		/// (AisBackupInit and TryGetArchiver), because one instance serves concurrent calls.
		/// </summary>
		private Dictionary<Guid, ValvivexArchiver> valvivexArchivers = new Dictionary<Guid, ValvivexArchiver>();
		private G2ConnectorFactory g2ConnectorFactory = new G2ConnectorFactory(true);
		/// <summary>
		/// Last full LDAP listing. LdapList replaces it only after a new lookup and search have
		/// both succeeded.
		/// </summary>
		LdapCachedResult ldapCachedResult;
		/// <summary>
		/// Switch named "auth" (the class name in lower case), on by default. It gates every Logger
		/// call in this class.
		/// </summary>
		private static BooleanSwitch ssIntf = new BooleanSwitch(typeof(Auth).Name.ToLowerInvariant(), String.Format("Protokoluje rozhraní {0}", typeof(Auth)), "1");
		/// <summary>
		/// Switch named "authData", off by default.
		/// </summary>
		private static BooleanSwitch ssIntfData = new BooleanSwitch(typeof(Auth).Name.ToLowerInvariant() + "Data", String.Format("Protokoluje DATA rozhraní {0}", typeof(Auth)), "0");
		/// <summary>
		/// Built on first use by GetAdConfig and then reused for all LDAP operations.
		/// </summary>
		private AdConfig _adConfig;
		/// <summary>
		/// Static, so every Auth instance shares one Postgres upgrader. UpgradePostgres and
		/// UpgradePostgresStatus only delegate to it.
		/// </summary>
		public static readonly PostgresUpgradeServer postgresUpgrade = new PostgresUpgradeServer();

		public Auth(IAisStart aisUpgradeSubscribers)
		{
			this.aisUpgradeSubscribers = aisUpgradeSubscribers;
		}

		/// <summary>
		/// An unknown JobId does nothing and raises no error. Exceptions from the archiver are
		/// logged and rethrown unchanged.
		/// </summary>
		public void AisBackupCancel(Guid JobId)
		{
			Logger.WriteToLog(ssIntf, "+Auth.AisBuckupCancel", JobId);
			try
			{
				ValvivexArchiver valvivexArchiver;
				if (TryGetArchiver(JobId, out valvivexArchiver))
				{
					valvivexArchiver.CancelBackup();
				}
			}
			catch (Exception e)
			{
				Logger.WriteToLog(ssIntf, "Auth.AisBuckupCancel", e);
				throw;
			}
			Logger.WriteToLog(ssIntf, "-Auth.AisBuckupCancel");
		}

		/// <summary>
		/// Builds a backup manifest from a fresh server config, adding one subscription per
		/// registered AIS database (its Dbid and document). The manifest's root element is
		/// returned.
		/// </summary>
		public void AisBackupGetManifest(out XmlElement BackupManifest)
		{
			Logger.WriteToLog(ssIntf, "+Auth.AisBackupGetManifest");
			try
			{
				using (var sw = new StringWriter())
				using (var trl = new TextWriterTraceListener(sw, Guid.NewGuid().ToString()))
				{
					// Trace.Listeners is process-wide. While registered, this listener also
					// collects trace output written by other concurrent calls.
					Trace.Listeners.Add(trl);
					try
					{
						var config = new ValvivexServerConfig();
						var opConfig = new OperationConfig(config);
						var creator = new ManifestCreator(opConfig);
						IDatabaseClusterManager subs = new AisSubscribers();
						var aisInfos = subs.GetDatabaseAisInfos(config);
						foreach (var ai in aisInfos)
						{
							creator.AddAisSubscription(ai.Dbid, ai.Doc);
						}
						BackupManifest = creator.Doc.DocumentElement;
					}
					catch (Exception inner)
					{
						// The wrapper message includes everything traced during the attempt, so
						// the caller sees the diagnostic output and not just the inner message.
						throw new InvalidOperationException(
							 string.Format(
									"AisBackupGetManifest selhal s chybou {0}\r\n" + "\r\nTrace:\r\n" + "{1}", inner.Message,
									sw.GetStringBuilder().ToString()), inner);
					}
					finally
					{
						// Removed in finally, before the using blocks dispose the writer, so the
						// listener never stays registered after the call.
						Trace.Listeners.Remove(trl);
					}
				}
			}
			catch (Exception e)
			{
				Logger.WriteToLog(ssIntf, "Auth.AisBackupGetManifest", e);
				throw;
			}
			Logger.WriteToLog(ssIntf, "-Auth.AisBackupGetManifest", BackupManifest.OuterXml ?? c_null);
		}

		/// <summary>
		/// Returns false with empty progress when no archiver is registered for JobId. Otherwise it
		/// returns the archiver's own status, which may be null.
		/// </summary>
		public bool? AisBackupGetStatus(Guid JobId, out string progress, int? limit, int? offset)
		{
			Logger.WriteToLog(ssIntf, "+Auth.AisBackupGetStatus", JobId, limit, offset);
			bool? ret = false;
			try
			{
				// Assigned before the lookup so the out parameter has a value even when no
				// archiver is found.
				progress = string.Empty;
				ValvivexArchiver valvivexArchiver;
				if (TryGetArchiver(JobId, out valvivexArchiver) && valvivexArchiver != null)
					ret = valvivexArchiver.GetBackupStatus(out progress, limit, offset);
			}
			catch (Exception e)
			{
				Logger.WriteToLog(ssIntf, "Auth.AisBuckupGetStatus", e);
				throw;
			}
			// Logs the progress length, or -1 when progress is blank, instead of the whole text.
			Logger.WriteToLog(ssIntf, "-Auth.AisBackupGetStatus", JobId, ret, string.IsNullOrWhiteSpace(progress) ? -1 : (int?)progress.Length);
			return ret;
		}

		/// <summary>
		/// Registers a new archiver under JobId without starting any work itself. Function and
		/// BackupType are parsed case-insensitively; blank values default to Backup and
		/// BackupType.None, and unparsable ones throw.
		/// </summary>
		public void AisBackupInit(Guid JobId, string BackupType, Guid? Dbid, string Function, string G2ServerUrl)
		{
			Logger.WriteToLog(ssIntf, "+Auth.AisBackupInit", BackupType, Dbid, Function, G2ServerUrl);
			try
			{
				using (var sw = new StringWriter())
				using (var trl = new TextWriterTraceListener(sw, Guid.NewGuid().ToString()))
				{
					Trace.Listeners.Add(trl);
					try
					{
						var config = new ValvivexServerConfig();
						// The "N" format gives 32 hex digits with no hyphens, so a job's archive
						// is named "<32 lower-case hex digits>.7z".
						var zipFileName = string.Format("{0}.7z", JobId.ToString("N").ToLowerInvariant());
						string path;
						OperationConfig.BasicFunctionType function;
						// Enum.TryParse also accepts a numeric string, so a number is matched
						// against the enum's underlying values rather than rejected.
						if (string.IsNullOrWhiteSpace(Function))
							function = OperationConfig.BasicFunctionType.Backup;
						else if (!Enum.TryParse(Function, true, out function))
							throw new ArgumentException("Neočekávaná hodnota parametru.", "Function");
						BackupType backupType;
						if (string.IsNullOrWhiteSpace(BackupType))
							backupType = altetro.BackupType.None;
						else if (!Enum.TryParse(BackupType, true, out backupType))
							throw new ArgumentException("Neočekávaná hodnota parametru.", "BackupType");
						// Restore and TestRestore read from <root>/data/restore, while Backup
						// writes to <root>/data/backup. Any other parsed function value is
						// rejected here.
						switch (function)
						{
							case OperationConfig.BasicFunctionType.Restore:
							case OperationConfig.BasicFunctionType.TestRestore:
								path = Path.Combine(config.ResolveValvivexServerRootDir(), "data", "restore", zipFileName);
								break;
							case OperationConfig.BasicFunctionType.Backup:
								path = Path.Combine(config.ResolveValvivexServerRootDir(), "data", "backup", zipFileName);
								break;
							default:
								throw new ArgumentException(
									 String.Format("Zadána nepodporovaná operace: {0}", function), "Function");
						}
						var opConfig = new OperationConfig(path, config, backupType, Dbid, function, true, false, true, G2ServerUrl);
						// Dictionary.Add throws on a JobId that is already registered. The catch
						// below wraps that into InvalidOperationException, so a job id can be
						// initialised only once.
						lock (valvivexArchivers)
							valvivexArchivers.Add(JobId, new ValvivexArchiver(opConfig));
					}
					catch (Exception inner)
					{
						throw new InvalidOperationException(
							 string.Format(
									"AisBackupGetManifest selhal s chybou {0}\r\n" + "\r\nTrace:\r\n" + "{1}", inner.Message,
									sw.GetStringBuilder().ToString()), inner);
					}
					finally
					{
						Trace.Listeners.Remove(trl);
					}

				}
			}
			catch (Exception e)
			{
				Logger.WriteToLog(ssIntf, "Auth.AisBackupInit", e);
				throw;
			}
			Logger.WriteToLog(ssIntf, "-Auth.AisBackupInit");
		}

		/// <summary>
		/// Normalises AisUrl before the try block, so a failure during normalisation is neither
		/// logged nor wrapped here. The exit log shows the normalised URL together with the found
		/// DbId and certificate.
		/// </summary>
		public bool AisGetDbId(string AisType, string AisUrl, out Guid DbId, out string Certificate)
		{

			Logger.WriteToLog(ssIntf, "+Auth.AisGetDbId", AisType, AisUrl);
			AisUrl = LdapToolbox.NormalizeAisUrlValue(AisUrl, AisType);
			bool ret;
			try
			{
				using (var sw = new StringWriter())
				using (var trl = new TextWriterTraceListener(sw, Guid.NewGuid().ToString()))
				{
					Trace.Listeners.Add(trl);
					try
					{
						var config = new ValvivexServerConfig2();
						var manager = new DatabaseManager(config);
						ret = manager.AisGetDbId(AisType, AisUrl, out DbId, out Certificate);
					}
					catch (Exception inner)
					{
						throw new InvalidOperationException(
							 string.Format(
									"AisGetDbId selhal s chybou {0}\r\n" + "\r\nTrace:\r\n" + "{1}", inner.Message,
									sw.GetStringBuilder().ToString()), inner);
					}
					finally
					{
						Trace.Listeners.Remove(trl);
					}

				}
			}
			catch (Exception e)
			{
				Logger.WriteToLog(ssIntf, "Auth.AisGetDbId", e);
				throw;
			}
			Logger.WriteToLog(ssIntf, "-Auth.AisGetDbId", AisType, AisUrl, DbId, Certificate, ret);
			return ret;
		}

		/// <summary>
		/// Looks up the manifest of an already subscribed AIS by its database id. The boolean
		/// result comes straight from DatabaseManager.
		/// </summary>
		public bool AisGetInfoById(Guid AisDbId, out XmlElement AisManifest)
		{
			Logger.WriteToLog(ssIntf, "+Auth.AisGetInfoById", AisDbId);
			bool ret;
			try
			{
				using (var sw = new StringWriter())
				using (var trl = new TextWriterTraceListener(sw, Guid.NewGuid().ToString()))
				{
					Trace.Listeners.Add(trl);
					try
					{
						ValvivexServerConfig2 config = new ValvivexServerConfig2();
						var manager = new DatabaseManager(config);
						ret = manager.AisGetInfoById(AisDbId, out AisManifest, config);
					}
					catch (Exception inner)
					{
						throw new InvalidOperationException(
							 string.Format(
									"AisGetInfoById selhal s chybou {0}\r\n" + "\r\nTrace:\r\n" + "{1}", inner.Message,
									sw.GetStringBuilder().ToString()), inner);
					}
					finally
					{
						Trace.Listeners.Remove(trl);
					}
				}
			}
			catch (Exception e)
			{
				Logger.WriteToLog(ssIntf, "Auth.AisGetInfoById", e);
				throw;
			}
			Logger.WriteToLog(ssIntf, "+Auth.AisGetInfoById", (AisManifest != null ? AisManifest.OuterXml : null) ?? c_null, AisDbId, ret);
			return ret;
		}

		/// <summary>
		/// Unlike its neighbours, this method captures no trace. A failure is logged, then wrapped
		/// with only the inner message.
		/// </summary>
		public bool AisGetInfoByUrl(string AisType, string AisUrl, out XmlElement AisManifest,
			 out string ServerName,
			 out string ServerPort,
			 out Guid AisDbId)
		{
			Logger.WriteToLog(ssIntf, "+Auth.AisGetInfoByUrl", AisType, AisUrl);
			AisUrl = LdapToolbox.NormalizeAisUrlValue(AisUrl, AisType);
			// Logs the URL after normalisation, so the input and its normalised form can be
			// compared in the log.
			Logger.WriteToLog(ssIntf, "Auth.AisGetInfoByUrl", "NormalizedAisUrl", AisType, AisUrl);

			bool ret;
			try
			{
				var config = new ValvivexServerConfig2();
				// Both server outputs are set before the database lookup, so they are already set
				// if the lookup throws. ServerPort is always the fixed text "12343".
				ServerName = valvivex.serverupdatelib.ServerHostNameResolver.GetServerHostName();
				ServerPort = "12343";
				var manager = new DatabaseManager(config);
				ret = manager.AisGetInfoByUrl(AisType, AisUrl, out AisManifest, out AisDbId);
			}
			catch (Exception e)
			{
				Logger.WriteToLog(ssIntf, "Auth.AisGetInfoByUrl", e);
				throw new InvalidOperationException(
					 string.Format(
							"AisGetInfoByUrl selhal s chybou {0}", e.Message), e);
			}
			Logger.WriteToLog(ssIntf, "-Auth.AisGetInfoByUrl", ServerName, ServerPort, AisDbId, ret,
				 (AisManifest != null ? AisManifest.OuterXml : null) ?? c_null);
			return ret;
		}

		/// <summary>
		/// The whole body runs under aisInitModuleLock, so concurrent module initialisations queue
		/// behind each other. The first log line marks the request and the ".Lock" line marks entry
		/// into the lock, which shows time spent waiting.
		/// </summary>
		public void AisInitModule(Guid DbId, string ModuleName, int ModuleVersion, out XmlElement AisManifest)
		{
			Logger.WriteToLog(ssIntf, "+Auth.AisInitModule", DbId, ModuleName, ModuleVersion);
			lock (aisInitModuleLock)
			{
				Logger.WriteToLog(ssIntf, "Auth.AisInitModule.Lock", DbId, ModuleName, ModuleVersion);
				using (var sw = new StringWriter())
				using (var trl = new TextWriterTraceListener(sw, Guid.NewGuid().ToString()))
				{
					Trace.Listeners.Add(trl);
					try
					{
						var config = new ValvivexServerConfig2();
						var manager = new DatabaseManager(config);
						string valvivexRootDir = config.ResolveValvivexServerRootDir();
						bool needSynchronize;
						manager.AisInitModule(DbId, ModuleName, ModuleVersion, out AisManifest, out needSynchronize);
					}
					catch (Exception inner)
					{
						Logger.WriteToLog(ssIntf, "Auth.AisInitModule", inner);
						throw new InvalidOperationException(
							 string.Format(
									"AisInitModule selhal s chybou {0}\r\n" + "\r\nTrace:\r\n" + "{1}", inner.Message,
									sw.GetStringBuilder().ToString()), inner);
					}
					finally
					{
						Trace.Listeners.Remove(trl);
					}
				}
			}
			Logger.WriteToLog(ssIntf, "-Auth.AisInitModule", (AisManifest != null ? AisManifest.OuterXml : null) ?? c_null);
		}

		/// <summary>
		/// Writes no entry or exit log. Only a failure is logged, then wrapped together with the
		/// captured trace.
		/// </summary>
		public void AisKeepAlive(Guid DbId)
		{
			using (var sw = new StringWriter())
			using (var trl = new TextWriterTraceListener(sw, Guid.NewGuid().ToString()))
			{
				Trace.Listeners.Add(trl);
				try
				{
					var config = new ValvivexServerConfig2();
					var manager = new DatabaseManager(config);
					manager.AisKeepAlive(DbId);
					// Returning inside try still runs the finally below, so the listener is
					// removed on success too.
					return;
				}
				catch (Exception inner)
				{
					Logger.WriteToLog(ssIntf, "Auth.AisKeepAlive", inner);
					throw new InvalidOperationException(
						 string.Format(
								"AisUnsubscribe selhal s chybou {0}\r\n" + "\r\nTrace:\r\n" + "{1}", inner.Message,
								sw.GetStringBuilder().ToString()), inner);
				}
				finally
				{
					Trace.Listeners.Remove(trl);
				}
			}
		}

		/// <summary>
		/// Forwards to the upgrade subscribers when they are set; otherwise it only logs and
		/// returns normally. For the log, productCode is joined with '^', so {"A","B"} appears as
		/// "A^B".
		/// </summary>
		public void AisStart(Guid dbId, string serial, string key, string[] productCode)
		{
			Logger.WriteToLog(ssIntf, "+Auth.AisStart", dbId, serial, key, productCode == null ? c_null : String.Join("^", productCode));
			if (aisUpgradeSubscribers != null)
			{
				aisUpgradeSubscribers.AisStart(dbId, serial, key, productCode);
			}
			else
			{
				Logger.WriteToLog(ssIntf, "Auth.AisStart", "aisUpgradeSubscribers NOT yet initialized");
			}
			Logger.WriteToLog(ssIntf, "-Auth.AisStart");
		}

		/// <summary>
		/// Normalises the URL, then creates the subscription under aisSubscribeLock, so two
		/// subscriptions never run at the same time.
		/// </summary>
		public Guid AisSubscribe(string AisType, string AisUrl, string Certificate, out XmlElement AisManifest)
		{
			Logger.WriteToLog(ssIntf, "+Auth.AisSubscribe");
			AisUrl = LdapToolbox.NormalizeAisUrlValue(AisUrl, AisType);
			// Written straight to Trace as
			// "[switch]|+Auth.AisSubscribe|<timestamp>|type|url|certificate", using the sortable
			// "s" time format. This happens before this call's listener is registered, so the line
			// is not part of the captured text.
			Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+Auth.AisSubscribe|{1}|{2}|{3}|{4}", ssIntf.DisplayName, DateTime.Now.ToString("s"), AisType, AisUrl, Certificate));
			Guid ret;
			lock (aisSubscribeLock)
			{
				Logger.WriteToLog(ssIntf, "Auth.AisSubscribe.Lock", AisType, AisUrl, Certificate);
				using (var sw = new StringWriter())
				using (var trl = new TextWriterTraceListener(sw, Guid.NewGuid().ToString()))
				{
					Trace.Listeners.Add(trl);
					try
					{
						var config = new ValvivexServerConfig2();
						var manager = new DatabaseManager(config);
						ret = manager.AisSubscribe(AisType, AisUrl, Certificate, out AisManifest);

					}
					catch (Exception inner)
					{
						Logger.WriteToLog(ssIntf, "Auth.AisSubscribe", inner);
						throw new InvalidOperationException(
							 string.Format(
									"AisSubscribe selhal s chybou {0}\r\n" + "\r\nTrace:\r\n" + "{1}", inner.Message,
									sw.GetStringBuilder().ToString()), inner);
					}
					finally
					{
						Trace.Listeners.Remove(trl);
					}
				}
			}
			Logger.WriteToLog(ssIntf, "-Auth.AisSubscribe", ret, AisManifest != null ? AisManifest.OuterXml ?? c_null : c_null);
			return ret;
		}

		/// <summary>
		/// Unsubscribes by database id and returns DatabaseManager's result. Failures are logged
		/// and wrapped together with the captured trace.
		/// </summary>
		public bool AisUnsubscribe(Guid DbId)
		{
			Logger.WriteToLog(ssIntf, "+Auth.AisUnsubscribe", DbId);
			bool ret;
			using (var sw = new StringWriter())
			using (var trl = new TextWriterTraceListener(sw, Guid.NewGuid().ToString()))
			{
				Trace.Listeners.Add(trl);
				try
				{
					var manager = new DatabaseManager();
					var config = new ValvivexServerConfig2();
					ret = manager.AisUnsubscribe(DbId);
				}
				catch (Exception inner)
				{
					Logger.WriteToLog(ssIntf, "Auth.AisUnsubscribe", inner);
					throw new InvalidOperationException(
						 string.Format(
								"AisUnsubscribe selhal s chybou {0}\r\n" + "\r\nTrace:\r\n" + "{1}", inner.Message,
								sw.GetStringBuilder().ToString()), inner);
				}
				finally
				{
					Trace.Listeners.Remove(trl);
				}
			}
			Logger.WriteToLog(ssIntf, "-Auth.AisUnsubscribe", DbId, ret);
			return ret;
		}

		/// <summary>
		/// Exceptions are not rethrown. They are logged and reported to the HTTP client only as
		/// status 500.
		/// </summary>
		public void CleanInstallLogs()
		{
			Logger.WriteToLog(ssIntf, "+Auth.CleanInstallLogs");
			try
			{
				ServerPackageUpgrade.Clean();
			}
			catch (Exception e)
			{
				Logger.WriteToLog(ssIntf, "Auth.CleanInstallLogs", e);
				WebOperationContext.Current.OutgoingResponse.StatusCode = HttpStatusCode.InternalServerError;
			}
			Logger.WriteToLog(ssIntf, "-Auth.CleanInstallLogs");
		}

		/// <summary>
		/// Passes no path dbid, so the target AIS must be named in the JSON body, either by aistype
		/// and aisurl or by dbid.
		/// </summary>
		public Stream G2Invoke(Stream input)
		{
			return G2Invoke2(null, input);
		}

		/// <summary>
		/// Reads the whole body as UTF-8 JSON, picks the target AIS, forwards "func" and "input"
		/// through a G2 connector, and returns the connector's text as a UTF-8 stream. There is no
		/// try/catch, so any failure reaches the caller unwrapped and without a log entry.
		/// </summary>
		public Stream G2Invoke2(string dbid, Stream input)
		{
			Logger.WriteToLog(ssIntf, "+Auth.G2Invoke2", dbid);
			// Set before any work, so it applies to the response this method returns.
			WebOperationContext.Current.OutgoingResponse.ContentType = "application/json;charset=utf-8";
			var inputJsonString = string.Empty;
			using (StreamReader sr = new StreamReader(input, Encoding.UTF8))
			{
				inputJsonString = sr.ReadToEnd();
			}
			var inputJsonObject = JObjectParser.Parse(inputJsonString);
			Logger.WriteToLog(ssIntf, "Auth.G2Invoke2", "inputJsonString", inputJsonObject);

			IDatabaseAisInfo aisInfo;
			var valvivexServerConfig = new ValvivexServerConfig2();
			var subscribers = new AisSubscribers();
			JToken aistype;
			JToken aisurl;
			// Type and URL take priority, but only when both are present and non-blank. Otherwise
			// the method falls back to a database id.
			if (inputJsonObject.TryGetValue("aistype", out aistype) &&
				 inputJsonObject.TryGetValue("aisurl", out aisurl) &&
					!string.IsNullOrWhiteSpace(aistype.ToString()) && !string.IsNullOrWhiteSpace(aisurl.ToString()))
			{
				var aisTypeV = aistype.ToString();
				var aisUrlV = aisurl.ToString();
				aisInfo = subscribers.GetDatabaseAisInfoByAisTypeAndUrl(valvivexServerConfig, aisTypeV, aisUrlV);
				Logger.WriteToLog(ssIntf, "Auth.G2Invoke2", "#invoke-target-ais", aisUrlV, aisTypeV);
			}
			else
			{
				// A non-blank "dbid" in the body overrides the dbid from the path. For example, an
				// empty body dbid with path dbid "abc" keeps "abc", which then fails to parse
				// below.
				var bodyDbid = Convert.ToString(inputJsonObject["dbid"]);
				if (!string.IsNullOrWhiteSpace(bodyDbid))
					dbid = bodyDbid;
				// new Guid throws when dbid is null or not in a valid Guid format, for example
				// when neither the body nor the path supplied one.
				Guid aisDbId = new Guid(dbid);
				aisInfo = subscribers.GetDatabaseAisInfoByDbId(valvivexServerConfig, aisDbId);
				Logger.WriteToLog(ssIntf, "Auth.G2Invoke2", "#invoke-target-dbidc", aisDbId);
			}
			// The JObject indexer returns null for a missing property, so a body without "func" or
			// "input" fails here. For a JSON string, ToString gives the raw text without quotes;
			// for an object or array it gives the JSON text.
			var func = inputJsonObject["func"].ToString();
			var funcInput = inputJsonObject["input"].ToString();
			Logger.WriteToLog(ssIntf, "Auth.G2Invoke2", "func", funcInput, func, aisInfo);

			string result;
			byte[] resultBytes;
			// The connector is disposed before the stream is returned, so the result is fully read
			// into bytes inside the using block.
			using (var g2ic = g2ConnectorFactory.Create(aisInfo))
			{
				result = g2ic.Invoke(func, funcInput);
				resultBytes = Encoding.UTF8.GetBytes(result);
				Logger.WriteToLog(ssIntf, "Auth.G2Invoke2", "result", g2ic, result, resultBytes.Length);
			}
			var ms = new MemoryStream(resultBytes);
			Logger.WriteToLog(ssIntf, "-Auth.G2Invoke2");
			return ms;
		}

		/// <summary>
		/// Returns {"aisinfos":[...]} with one object per subscribed AIS: aistype, aisurl, dbid in
		/// "N" format, and dbname.
		/// </summary>
		public Stream GetAisList()
		{
			Logger.WriteToLog(ssIntf, "+Auth.GetAisList");
			WebOperationContext.Current.OutgoingResponse.ContentType = "application/json;charset=utf-8";
			var config = new ValvivexServerConfig();
			IDatabaseClusterManager subscribers = new AisSubscribers();
			var aisInfos = subscribers.GetDatabaseAisInfos(config);
			var arr = new JArray();
			var root = new JObject
			{
				{"aisinfos", arr}
			};
			foreach (var aisInfo in aisInfos)
			{
				var obj = new JObject { { "aistype", aisInfo.AisType }, { "aisurl", aisInfo.AisUrl }, { "dbid", aisInfo.Dbid.ToString("N") } };
				obj.Add("dbname", aisInfo.DbName);
				// "doc" is added only when the AIS document has a root element, so consumers must
				// treat it as optional.
				if (aisInfo.Doc != null && aisInfo.Doc.DocumentElement != null)
					obj.Add("doc", aisInfo.Doc.DocumentElement.OuterXml);
				// Only DatabaseAisInfo instances carry ApplicationInfo. For other implementations,
				// or without a root element, "applicationinfo" is left out.
				var aisInfoValvivex = aisInfo as DatabaseAisInfo;
				if (aisInfoValvivex != null && aisInfoValvivex.ApplicationInfo != null && aisInfoValvivex.ApplicationInfo.DocumentElement != null)
					obj.Add("applicationinfo", aisInfoValvivex.ApplicationInfo.DocumentElement.OuterXml);
				arr.Add(obj);
			}
			var jsonText = root.ToString();
			var resultBytes = Encoding.UTF8.GetBytes(jsonText);
			var stream = new MemoryStream(resultBytes);
			Logger.WriteToLog(ssIntf, "-Auth.GetAisList", resultBytes.Length);
			return stream;
		}

		/// <summary>
		/// Returns a fixed multi-line Base64 block built line by line (each line ends with
		/// Environment.NewLine, and there are no header or footer lines). The port is the fixed
		/// value 12383.
		/// </summary>
		public string GetCert(out int serverPort)
		{
			Logger.WriteToLog(ssIntf, "+Auth.GetCert");
			StringBuilder cert = new StringBuilder();
			cert.AppendLine("MIICMTCCAZoCCQC9reXBSMrOKjANBgkqhkiG9w0BAQUFADBdMQswCQYDVQQGEwJD");
			cert.AppendLine("WjEOMAwGA1UECAwFUHJhaGExDjAMBgNVBAcMBVByYWhhMQwwCgYDVQQKDANDR00x");
			cert.AppendLine("DDAKBgNVBAsMA0FTVzESMBAGA1UEAwwJY2dtc2VydmVyMB4XDTEyMTAwODA2NTIz");
			cert.AppendLine("MloXDTEzMTAwODA2NTIzMlowXTELMAkGA1UEBhMCQ1oxDjAMBgNVBAgMBVByYWhh");
			cert.AppendLine("MQ4wDAYDVQQHDAVQcmFoYTEMMAoGA1UECgwDQ0dNMQwwCgYDVQQLDANBU1cxEjAQ");
			cert.AppendLine("BgNVBAMMCWNnbXNlcnZlcjCBnzANBgkqhkiG9w0BAQEFAAOBjQAwgYkCgYEA3q4h");
			cert.AppendLine("6Yhs4D5SchaXGCS/QbVGXKfVhAsEktmph6kFWUXEQGG01askqqLC6gaXUDB69Ko6");
			cert.AppendLine("A5LMZmUXnnCWRzPiFJj/BpyBTu3/CFniFhI+8bwYHxkn16/aNBZ00GkTCYkoCbnC");
			cert.AppendLine("A91qPqlRqM2hT2m0aXBiMQX1hiSw6xhD5fYUfN8CAwEAATANBgkqhkiG9w0BAQUF");
			cert.AppendLine("AAOBgQALEcnUHJn1yf7X7kRwsJ/ajEKOc2pzp3HC21iT/JWmj1mSnSXK4fjrNObB");
			cert.AppendLine("C2aIlSinDx6gxv2nFsJ0XLXgofaRMUxWexf/yVBzbiv2Hzzsb1SnDVm7F4FZr7wA");
			cert.AppendLine("iDP3dYScwT9BRoJ/Of/xTJN2Rc2VQFNOqAEo98t+1paDGqaE1g==");
			serverPort = 12383;
			var certs = cert.ToString();
			Logger.WriteToLog(ssIntf, "-Auth.GetCert", serverPort, certs);
			return certs;
		}

		/// <summary>
		/// Takes the user name from an HTTP Basic Authorization header and asks the upgrade
		/// subscribers for local updates, passing the raw query string.
		/// </summary>
		public XmlElement GetLocalUpdates()
		{
			Logger.WriteToLog(ssIntf, "+Auth.GetLocalUpdates");
			XmlElement returnValue;

			Guid aisDbId = Guid.Empty;

			string username = null;

			string authHeader = null;
			string qs = null;

			object prop;
			if (OperationContext.Current.IncomingMessageProperties.TryGetValue("httpRequest", out prop))
			{
				var reqProp = (HttpRequestMessageProperty)prop;
				qs = reqProp.QueryString;
				authHeader = reqProp.Headers["Authorization"];
				// The prefix check ignores case, so "Basic " and "BASIC " both match. A header
				// that is not Base64 makes FromBase64String throw, and nothing here catches that.
				if (!String.IsNullOrEmpty(authHeader) && authHeader.ToLowerInvariant().StartsWith("basic "))
				{
					byte[] credentialBytes = System.Convert.FromBase64String(authHeader.Remove(0, "basic ".Length));
					string credentials = System.Text.Encoding.ASCII.GetString(credentialBytes);
					// The user name is the text before the first colon, so decoded credentials
					// "user:pw" give "user".
					string[] loginPass = credentials.Split(':');
					if (loginPass.Length > 0)
					{
						username = loginPass[0];
					}
				}
			}
			// Return Status Unauthorized if Auth header wasn't sent
			if (string.IsNullOrEmpty(authHeader))
			{
				WebOperationContext.Current.OutgoingResponse.StatusCode = HttpStatusCode.Unauthorized;
				returnValue = NullElement();
			}
			else
			{

				// Reached when a header was sent but is not Basic or decodes to an empty user
				// name. In that case the method throws instead of answering 401.
				if (String.IsNullOrEmpty(username))
				{
					var ex = new ApplicationException("Nenalezen uživatel");
					Logger.WriteToLog(ssIntf, "Auth.GetLocalUpdates", ex);
					throw ex;
				}

				Logger.WriteToLog(ssIntf, "Auth.GetLocalUpdates",
					 "calling AisUpgradeSubscribers.GetLocalUpdates", username, qs);
				if (aisUpgradeSubscribers != null)
				{
					XmlDocument updates = aisUpgradeSubscribers.GetLocalUpdates(username, qs);
					returnValue = updates.DocumentElement;
				}
				else
				{
					Logger.WriteToLog(ssIntf, "Auth.GetLocalUpdates", "aisUpgradeSubscribers NOT yet initialized");
					// Without subscribers it returns a <null/> element instead of failing; unlike
					// the missing-header case, the HTTP status is not changed.
					var notInitXml = new XmlDocument { XmlResolver = null };
					notInitXml.LoadXml("<null/>");
					returnValue = notInitXml.DocumentElement;
				}
			}
			Logger.WriteToLog(ssIntf, "-Auth.GetLocalUpdates", qs,
				 (returnValue != null ? returnValue.OuterXml : null) ?? c_null);
			return returnValue;
		}

		/// <summary>
		/// Reads the "serial" attribute and returns the downloaded updates listed in
		/// &lt;download&gt;/available/&lt;serial&gt;.xml. Any failure becomes status 500 with a
		/// &lt;null/&gt; element.
		/// </summary>
		public XmlElement GetServerUpdates(XmlElement el)
		{
			Logger.WriteToLog(ssIntf, "+Auth.GetServerUpdates", (el != null ? el.OuterXml : null) ?? c_null);
			XmlElement ret;
			try
			{
				if (el == null)
				{
					throw new ArgumentNullException(string.Format("Vstupní xml nesmí být null."));
				}
				// GetAttribute returns an empty string when the attribute is missing, which yields
				// the file name "available\.xml".
				var serial = el.GetAttribute("serial");
				Logger.WriteToLog(ssIntf, "Auth.GetServerUpdates", "serial", serial);
				string updateDir = valvivex.serverupdatelib.CgmserverInfo.GetMxxDirPath(valvivex.serverupdatelib.CgmserverInfo.DirType.Update);
				string downloadDir = valvivex.serverupdatelib.CgmserverInfo.GetMxxDirPath(valvivex.serverupdatelib.CgmserverInfo.DirType.Download);
				string availableUpdates = Path.Combine(downloadDir,
					 string.Format("available\\{0}.xml", serial));
				// A separator is appended to the folder path so a sibling folder such as
				// "available2" cannot pass the prefix test below.
				string availableDirFull = Path.GetFullPath(Path.Combine(downloadDir, "available")).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
				// Rejects a serial whose resolved path leaves the available folder. For example,
				// "..\x" resolves to <download>\x.xml, fails the test, and is answered with 500.
				if (!Path.GetFullPath(availableUpdates).StartsWith(availableDirFull, StringComparison.OrdinalIgnoreCase))
				{
					throw new ArgumentException("Neočekávaná hodnota parametru.", "serial");
				}
				Logger.WriteToLog(ssIntf, "Auth.GetServerUpdates", "GetServerUpdates", availableUpdates, updateDir);

				ret = ServerPackageUpgrade.getDownloadedServerUpdates(availableUpdates, updateDir);
			}
			catch (Exception e)
			{
				Logger.WriteToLog(ssIntf, "Auth.GetServerUpdates", e);
				WebOperationContext.Current.OutgoingResponse.StatusCode = HttpStatusCode.InternalServerError;
				return NullElement();
			}
			Logger.WriteToLog(ssIntf, "-Auth.GetServerUpdates", "serial", (ret != null ? ret.OuterXml : null) ?? c_null);
			return ret;
		}

		/// <summary>
		/// Follows the same header handling and subscriber check as GetLocalUpdates, but calls
		/// GetUpdates on the subscribers.
		/// </summary>
		public XmlElement GetUpdates()
		{
			Logger.WriteToLog(ssIntf, "+Auth.GetUpdates");

			XmlElement returnValue;

			Guid aisDbId = Guid.Empty;

			string username = null;

			string authHeader = null;
			string qs = null;

			object prop;
			if (OperationContext.Current.IncomingMessageProperties.TryGetValue("httpRequest", out prop))
			{
				var reqProp = (HttpRequestMessageProperty)prop;
				qs = reqProp.QueryString;
				authHeader = reqProp.Headers["Authorization"];
				if (!String.IsNullOrEmpty(authHeader) && authHeader.ToLowerInvariant().StartsWith("basic "))
				{
					byte[] credentialBytes = System.Convert.FromBase64String(authHeader.Remove(0, "basic ".Length));
					string credentials = System.Text.Encoding.ASCII.GetString(credentialBytes);
					string[] loginPass = credentials.Split(':');
					if (loginPass.Length > 0)
					{
						username = loginPass[0];
					}
				}
			}
			// Return Status Unauthorized if Auth header wasn't sent
			if (string.IsNullOrEmpty(authHeader))
			{
				WebOperationContext.Current.OutgoingResponse.StatusCode = HttpStatusCode.Unauthorized;
				returnValue = NullElement();
			}
			else
			{
				if (String.IsNullOrEmpty(username))
				{
					var ex = new ApplicationException("Nenalezen uzivatel");
					Logger.WriteToLog(ssIntf, "Auth.GetUpdates", ex);
					throw ex;
				}

				Logger.WriteToLog(ssIntf, "Auth.GetUpdates",
					 "calling AisUpgradeSubscribers.GetUpdates", username, qs);
				if (aisUpgradeSubscribers != null)
				{
					XmlDocument updates = aisUpgradeSubscribers.GetUpdates(username, qs);
					returnValue = updates.DocumentElement;
				}
				else
				{
					Logger.WriteToLog(ssIntf, "Auth.GetUpdates", "aisUpgradeSubscribers NOT yet initialized");
					var notInitXml = new XmlDocument { XmlResolver = null };
					notInitXml.LoadXml("<null/>");
					returnValue = notInitXml.DocumentElement;
				}
			}
			Logger.WriteToLog(ssIntf, "-Auth.GetUpdates", qs, (returnValue != null ? returnValue.OuterXml : null) ?? c_null);
			return returnValue;
		}

		/// <summary>
		/// Hands the whole element to the package installer. A null element or any failure is
		/// logged with the element's inner text and answered with 500 and &lt;null/&gt;.
		/// </summary>
		public XmlElement InstallServerUpdate(XmlElement el)
		{
			Logger.WriteToLog(ssIntf, "+Auth.InstallServerUpdate", (el != null ? el.OuterXml : null) ?? c_null);
			XmlElement ret = null;
			try
			{
				if (el == null)
				{
					throw new ArgumentNullException("InstallServerUpdates: Vstupní xml nesmí být null.");
				}
				ret = ServerPackageUpgrade.installServerUpdate(el);
			}
			catch (Exception e)
			{
				Logger.WriteToLog(ssIntf, "Auth.InstallServerUpdate", e, el != null ? el.InnerText : c_null);
				WebOperationContext.Current.OutgoingResponse.StatusCode = HttpStatusCode.InternalServerError;
				ret = NullElement();
			}
			Logger.WriteToLog(ssIntf, "-Auth.InstallServerUpdate", ret, (el != null ? el.OuterXml : null) ?? c_null);
			return ret;
		}

		/// <summary>
		/// Serves a page of directory entries from the cached LDAP listing, which is rebuilt when
		/// it is missing or older than maxDocumentAge. The captured trace is returned in the
		/// result's Trace property.
		/// </summary>
		public LookupAllResult LdapList(out AuthInfo[] authInfos, string filter, AuthInfo firstAuthInfo, Direction direction, int count, int maxDocumentAge)
		{

			Logger.WriteToLog(ssIntf, "+Auth.LdapList");

			authInfos = null;
			var la = new LookupAllResult();

			using (var sw = new StringWriter())
			using (var trl = new TextWriterTraceListener(sw, Guid.NewGuid().ToString()))
			{
				Trace.Listeners.Add(trl);
				try
				{
					// Works on a local copy so that one call uses one snapshot, even if another
					// call replaces the field meanwhile.
					LdapCachedResult ldapCachedResult = this.ldapCachedResult;
					bool isNew = ldapCachedResult == null || ldapCachedResult.IsExpired(maxDocumentAge);
					if (isNew)
					{
						ldapCachedResult = new LdapCachedResult(LdapLookupTool.LookupAll(GetAdConfig()));
					}
					authInfos = ldapCachedResult.FindCount(filter, firstAuthInfo, direction, count);
					// The field is updated only after FindCount has succeeded, so a failing call
					// keeps the previous cache.
					if (isNew) this.ldapCachedResult = ldapCachedResult;
					la.Trace = sw.GetStringBuilder().ToString();
				}
				catch (Exception inner)
				{
					Logger.WriteToLog(ssIntf, "+Auth.LdapList", inner);
					throw new InvalidOperationException(
						 String.Format(
								"LdapList selhal s chybou {0}\r\n" +
								"\r\nTrace:\r\n" +
								"{1}", inner.Message,
								sw.GetStringBuilder().ToString()), inner);
				}
				finally
				{
					Trace.Listeners.Remove(trl);
				}
			}
			Logger.WriteToLog(ssIntf, "-Auth.LdapList");
			return la;
		}

		/// <summary>
		/// Logs the password only as "***" or &lt;null&gt;. The result object returned to the
		/// caller carries the trace captured during the login.
		/// </summary>
		public AuthResult LdapLogin(string username, string passwordEnc, out AuthInfo authInfo)
		{
			Logger.WriteToLog(ssIntf, "+Auth.LdapLogin", username, string.IsNullOrEmpty(passwordEnc) ? c_null : "***");

			using (var sw = new StringWriter())
			using (var trl = new TextWriterTraceListener(sw, Guid.NewGuid().ToString()))
			{
				Trace.Listeners.Add(trl);
				try
				{
					var auth = new AuthResultWrapper();
					Logger.WriteToLog(ssIntf, "Auth.LdapLogin", "Creating adConfig");
					var adConfig = GetAdConfig();
					auth.Login(username, passwordEnc, out authInfo, adConfig);
					var authResult = auth.Result;
					authResult.Trace = sw.GetStringBuilder().ToString();
					Logger.WriteToLog(ssIntf, "-Auth.LdapLogin", authResult, authInfo);
					// Returning inside try still runs finally, so the listener is removed before
					// the result leaves the method.
					return authResult;
				}
				catch (Exception inner)
				{
					Logger.WriteToLog(ssIntf, "Auth.LdapLogin", inner);
					throw new InvalidOperationException(
						 String.Format(
								"LdapLogin selhal s chybou {0}\r\n" +
								"\r\nTrace:\r\n" +
								"{1}", inner.Message,
								sw.GetStringBuilder().ToString()), inner);
				}
				finally
				{
					Trace.Listeners.Remove(trl);
				}
			}
		}

		public LookupResult LdapLookup(Guid ObjectGuid, out AuthInfo AuthInfo)
		{
			Logger.WriteToLog(ssIntf, "+Auth.LdapLookup");
			LookupResult lr = new LookupResult();
			using (var sw = new StringWriter())
			using (var trl = new TextWriterTraceListener(sw, Guid.NewGuid().ToString()))
			{
				Trace.Listeners.Add(trl);
				try
				{
					// The success flag comes from the lookup itself; AuthInfo is filled by the
					// same call.
					lr.IsSucessful = LdapLookupTool.Lookup(out AuthInfo, ObjectGuid, GetAdConfig());
					lr.Trace = sw.GetStringBuilder().ToString();
				}
				catch (Exception inner)
				{
					Logger.WriteToLog(ssIntf, "Auth.LdapLookup", inner);
					throw new InvalidOperationException(
						 String.Format(
								"LdapLookup selhal s chybou {0}\r\n" +
								"\r\nTrace:\r\n" +
								"{1}", inner.Message,
								sw.GetStringBuilder().ToString()), inner);
				}
				finally
				{
					Trace.Listeners.Remove(trl);
				}
			}
			Logger.WriteToLog(ssIntf, "-Auth.LdapLookup", lr);
			return lr;
		}

		public Stream UpgradePostgres()
		{
			return postgresUpgrade.UpgradePostgres();
		}

		public Stream UpgradePostgresStatus()
		{
			return postgresUpgrade.UpgradePostgresStatus();
		}

		/// <summary>
		/// Creates the AdConfig once, under adConfigLock, and returns that same instance to every
		/// later caller, including concurrent ones.
		/// </summary>
		private AdConfig GetAdConfig()
		{
			Logger.WriteToLog(ssIntf, "+Auth.GetAdConfig");
			AdConfig ret;
			lock (adConfigLock)
			{
				Logger.WriteToLog(ssIntf, "Auth.GetAdConfig.Lock");
				if (_adConfig == null)
				{
					_adConfig = new AdConfig(aisUpgradeSubscribers);
				}
				ret = _adConfig;
			}
			Logger.WriteToLog(ssIntf, "+Auth.GetAdConfig", ret);
			return ret;
		}

		/// <summary>
		/// The answer of an XML operation that has nothing to return: the serializer cannot write a
		/// null XmlElement, so the status set beside it would never reach the client.
		/// </summary>
		private static XmlElement NullElement()
		{
			// Builds a new document on each call, so callers never share or modify the same
			// element.
			var nullXml = new XmlDocument { XmlResolver = null };
			nullXml.LoadXml("<null/>");
			return nullXml.DocumentElement;
		}

		/// <summary>
		/// Locks on the same dictionary as AisBackupInit, because Dictionary does not support reads
		/// running at the same time as writes. For an unknown job it returns false with archiver
		/// set to null.
		/// </summary>
		private bool TryGetArchiver(Guid jobId, out ValvivexArchiver archiver)
		{
			lock (valvivexArchivers)
				return valvivexArchivers.TryGetValue(jobId, out archiver);
		}

		/// <summary>
		/// Has no effect apart from writing a log entry.
		/// </summary>
		public void Logout()
		{
			Logger.WriteToLog(ssIntf, "-Auth.Logout");
		}
	}
}
