using valvivex.bradelix.Common;
using System;
using System.Data;
using System.Reflection;
using System.IO;
using System.Diagnostics;      // Trace
using System.Text;
using System.Linq;
using System.Threading;

using System.Net;

using valvivex.bradelix.Helpers;
using valvivex.bradelix.logger;
using valvivex.bradelix.ServerClient;

using valvivex.lib;


namespace valvivex.bradelix.logger
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public static class Logger
	{
		/// <summary>
		/// Událost, která se spustí po neúspěšném pokusu o smazání souboru.
		/// </summary>
		public static event Action<string> OnFileDeleteFailed;

		/// <summary>
		/// <br># Zavolá událost pro neúspěšné smazání souboru.</br><br>➜ Používá se v LoggerHelperACR.</br>
		/// </summary>
		/// <param name="filePath">Cesta k souboru.</param>
		/// <returns></returns>
		internal static void RaiseFileDeleteFailed(string filePath)
		{
			OnFileDeleteFailed?.Invoke(filePath);
		}


		#region Konstanty, Switche Logger

		/// <summary> Zapíná/vypíná zobrazení zobrazení chyb v modulu </summary>
		public static bool ShowErrorRequested = true;

		/// <summary> Zapíná/vypíná logování komunikace </summary>
		public static BooleanSwitch ssLoggerEnabled = new BooleanSwitch("bradelix_logger", "Protokoluje se rozhraní bradelix_logger", "1");
		/// <summary>
		/// Vypnuto/zapnuto logování komunikace protí požadavku. Globální proměnná: app.config/COMMON/bradelix_logger
		/// </summary>
		public static bool LoggerOff => ssLoggerEnabled.Enabled == false || LoggerConfigHelper.ReadString("LoggerOff", "0") == "1";


		/// <summary> Povoluje zobrazení přihlašovacích údajů v logách </summary>
		public static BooleanSwitch ssAutentificationEnabled = new BooleanSwitch("autentificationenabled", "Povoluje zobrazení přihlašovacích údajů v logách.", "0");
		/// <summary> Povoluje úplné zobrazení odpovědí serveru </summary>
		public static BooleanSwitch ssBodyNoLimit = new BooleanSwitch("bodynolimit", "Povoluje úplné zobrazení odpovědí serveru", "0");
		/// <summary> Zapíná/vypíná logování hlaviček komunikace </summary>
		public static BooleanSwitch ssHttpHeader = new BooleanSwitch("httpheader", "Zapíná/vypíná logování hlaviček komunikace", "1");

	

		#endregion

		private static readonly object _listenerLock = new object();
		private static volatile LoggerTraceListener _listener = null;
		private static LoggerTraceListener Listener
		{
			get
			{
				// The check, lock and check again, together with the volatile field, create the
				// listener only once when several threads arrive at the same time.
				if (_listener == null)
				{
					lock (_listenerLock)
					{
						if (_listener == null)
						{
							_listener = new LoggerTraceListener();
						}
					}
				}
				return _listener;
			}
			set
			{
				lock (_listenerLock)
				{
					_listener = value;
				}
			}
		}

		# region Implementace statické proměnné logger


		private static volatile LoggerSettings _logger = null;

		/// <summary> 
		/// Logger - prostřednictvím DOC.NODES("LOGGER").ATTRIB.
		/// </summary>
		static LoggerSettings logger
		{
			get
			{
				return _logger;
			}
			set
			{
				_logger = value;
			}
		}

		# endregion

		static long lastUsingMemoryValue = 0;

		/// <summary>
		/// Hlídání multithread pro práci z Javascriptu. 
		/// </summary>
		static object _lock = new object();

		/// <summary> 
		/// Uzavření továrny
		/// </summary>
		public static void Release()
		{
			// The exit Method call is written before the settings and listener are torn down;
			// after LoggerSettings.Release, Disposed blocks all further writes.
			Method(); //Ukončení

			LoggerSettings.Release();

			Listener?.Dispose();
			// Setting the listener to null lets the lazy getter build a new one on the next write,
			// so the logger can run again after Release.
			Listener = null;
			logger = null;
		}


		/// <summary>
		/// Inicializace továrny
		/// </summary>
		internal static bool Init()
		{
			if (LoggerOff) return false;

			// Settings are loaded here except for one AIS type, which loads them through its own
			// path before this runs.
			if (ComStarter.Starter?.InitializeDoc.AisType != "MEDICUS") //Medicus v logEvent už načítá nastavení vlastním způsobem / 'V'
			{
				LoggerSettings.Settings.Load();
			}

			logger = LoggerSettings.Settings;

			if (LoggerSettings.Settings.CompressLog) //Komprimace log souborů
			{
				LoggerCleaner zipper = new LoggerCleaner();
				// Compressing old logs runs with a callback that disposes the cleaner when it
				// finishes, so the cleaner is not disposed here.
				zipper.FindAndCompressOldLog(() => { zipper.Dispose(); });
			}

			return true;
		}

		/// <summary> 
		/// Openning folder logs
		/// </summary>
		public static void OpenFolderLogs()
		{
			if (String.IsNullOrEmpty(LoggerSettings.Settings.PathLog))
				return;

			if (Directory.Exists(LoggerSettings.Settings.PathLog))
				Process.Start("explorer.exe", LoggerSettings.Settings.PathLog);
		}


		/// <summary>
		/// Po Fulllog do konce <u>SPUŠTĚNÍ</u> celého systému, všechny logy hlasí.
		/// </summary>
		/// <param name="status"></param>
		public static void Fulllog(bool status)
		{
			// Turning full log off never forces initialisation; turning it on initialises first
			// and gives up if logging is switched off.
			if (logger == null && status)
				if (false == Init())
					return;

			LoggerSettings.Settings.FullLog(status);
		}


		#region  Public


		/// <summary>
		/// <br>Tract</br>
		/// </summary>
		/// <param name="message">Zpráva</param>
		public static void Hint(bool allowWrite, string message)
		{
			if (CanWriteToLog(allowWrite) == false) return;

			MethodBase sourceMethodBase = GetSourceMethod(3);

			// The method name has dots removed, so constructors show as "ctor" and "cctor".
			string ModulName = ModuleName("Hint") + "|" + sourceMethodBase.DeclaringType.Name + "." + sourceMethodBase.Name.Replace(".", "");
			string NumberLine = GetNumberLine();

			if (String.IsNullOrEmpty(NumberLine))
				Write(LoggerSettings.Settings?.LoggedHint ?? false, string.Format("{0}|Hint\t: {1}", ModulName, message));
			else
				Write(LoggerSettings.Settings?.LoggedHint ?? false, string.Format("{0}|Hint({2})\t: {1}", ModulName, message, NumberLine));
		}


		/// <summary>
		/// <br>Tract</br>
		/// </summary>
		public static void Hint(BooleanSwitch switchWrite, string message)
		{
			Hint(switchWrite.Enabled, message);
		}


		/// <summary>
		/// <br>Tract</br>
		/// </summary>
		public static void Hint(string message)
		{
			Hint(true, message);
		}

		//----------------------------------------

		/// <summary> 
		/// <br>Info</br>
		/// </summary>
		public static void Info(bool allowWrite)
		{
			if (allowWrite)
				WriteInfo(GetSourceMethod(3));
		}
		/// <summary>
		/// <br>Info</br>
		/// </summary>
		public static void Info(BooleanSwitch switchWrite) { Info(switchWrite.Enabled); }
		/// <summary>
		/// <br>Info</br>
		/// </summary>
		public static void Info() { Info(true); }


		/// <summary>
		/// <br>Info + nepovinné parametry (seřazené ve dvojicích parametr a jeho hodnota)</br>
		/// <para>Pokud je volitelné tlačítko povoleno (true - proč něco vypisovat), nebo se nepoužívá dalších vstupní parametry (pokud je tedy story(false), argument bude mít hodnotu NULL)</para>
		/// </summary>
		/// <param name="allowWrite">Jestli se má něco provést nebo zapsat.</param>
		/// <param name="inParams">Nepovinné parametry.</param>
		public static void Info(bool allowWrite, params LoggerParams[] inParams)
		{
			if (allowWrite)
				WriteInfo(GetSourceMethod(3), inParams: inParams);
		}
		/// <summary>
		/// <br>Info + povinné parametry (seřazené ve dvojicích parametr a jeho hodnota)</br>
		/// </summary>
		/// <param name="switchWrite">====></param>
		/// <param name="inParams">Nepovinné parametry.</param>
		public static void Info(BooleanSwitch switchWrite, params LoggerParams[] inParams) { Info(switchWrite.Enabled, inParams); }

		/// <summary>
		/// <br>Info + povinné parametry (seřazené ve dvojicích parametr a jeho hodnota)</br>
		/// </summary>
		/// <param name="inParams">Povinné parametry.</param>
		public static void Info(params LoggerParams[] inParams) { Info(true, inParams); }

		/// <summary>
		/// <br>Info + poznámka (zobrazí se z ní pouze maximálně prvních 1000 znaků) + nepovinné parametry (seřazené ve dvojicích parametr a jeho hodnota)</br>
		/// </summary>
		/// <param name="allowWrite">Jestli se má něco provést nebo zapsat.</param>
		/// <param name="message">Poznámka.</param>
		/// <param name="inParams">Nepovinné parametry.</param>
		public static void Info(bool allowWrite, string message, params LoggerParams[] inParams)
		{
			if (!CanWriteToLog(allowWrite)) return;

			if (inParams != null)
				WriteInfo(GetSourceMethod(3), message, inParams);
			else
				WriteInfo(GetSourceMethod(3), message);
		}
		/// <summary>
		/// <br>Info + poznámka (zobrazí se z ní pouze maximálně prvních 1000 znaků) + poviné parametry (seřazené ve dvojicích parametr a jeho hodnota)</br>
		/// </summary>
		/// <param name="switchWrite">====></param>
		/// <param name="message">Poznámka.</param>
		/// <param name="inParams">Povinné parametry.</param>
		public static void Info(BooleanSwitch switchWrite, string message, params LoggerParams[] inParams) { Info(switchWrite.Enabled, message, inParams); }
		/// <summary>
		/// <br>Info + poznámka (zobrazí se z ní pouze maximálně prvních 1000 znaků) + poviné parametry (seřazené ve dvojicích parametr a jeho hodnota)</br>
		/// </summary>
		/// <param name="message">Poznámka.</param>
		/// <param name="inParams">Povinné parametry.</param>
		public static void Info(string message, params LoggerParams[] inParams) { Info(true, message, inParams); }


		/// <summary>
		/// <br>{Info + nepovinné parametry (seřazené ve dvojicích parametr a jeho hodnota)} + Trace</br>
		/// <para>Pokud je volitelné tlačítko povoleno (true - proč něco vypisovat), nebo se nepoužívá dalších vstupní parametry (pokud je tedy story(false), argument bude mít hodnotu NULL)</para>
		/// </summary>
		/// <param name="allowWrite">Jestli se má něco provést nebo zapsat.</param>
		/// <param name="inParams">Nepovinné parametry.</param>
		public static void InfoAndTrace(bool allowWrite, string message, params LoggerParams[] inParams)
		{
			if (!CanWriteToLog(allowWrite)) return;

			if (inParams != null)
			{
				WriteInfo(GetSourceMethod(3), message, inParams);
				// GetSourceMethod is called again for each trace line. Every call is made from
				// this same method at the same depth, so all of them resolve to the same caller.
				WriteToTrace(GetSourceMethod(3).Name, "", "DebugInfo|Message|" + message);
				foreach (var item in inParams)
				{
					WriteToTrace(GetSourceMethod(3).Name, "", string.Format("DebugInfo|{0}|{1}<<", item.Name, item.Value));
				}
			}
			else
			{
				WriteInfo(GetSourceMethod(3), message);
				WriteToTrace(GetSourceMethod(3).Name, "", "DebugInfo|Message|" + message);
			}
		}
		/// <summary>
		/// <br>{Info + volitelné parametry (seřazené ve dvojicích parametr a jeho hodnota)} + Trace</br>
		/// </summary>
		/// <param name="switchWrite">====></param>
		/// <param name="message">zpráva</param>
		/// <param name="inParams">volitelné parametry</param>
		public static void InfoAndTrace(BooleanSwitch switchWrite, string message, params LoggerParams[] inParams) { InfoAndTrace(switchWrite.Enabled, message, inParams); }
		/// <summary>
		/// <br>{Info + povinné parametry (seřazené ve dvojicích parametr a jeho hodnota)} + Trace</br>
		/// </summary>
		/// <param name="message">zpráva</param>
		/// <param name="inParams">volitelné parametry</param>
		public static void InfoAndTrace(string message, params LoggerParams[] inParams) { InfoAndTrace(true, message, inParams); }

		/// <summary> 
		/// <br>Chyba</br>
		/// </summary>
		/// <param name="allowWrite">Jestli se má něco provést nebo zapsat.</param>
		/// <param name="inParams">Nepovinné parametry.</param>
		public static void Warning(bool allowWrite, params LoggerParams[] inParams)
		{
			if (!CanWriteToLog(allowWrite)) return;

			LogWrite(LoggerSettings.Settings?.LoggedWarning ?? false, "Warning", null, GetSourceMethod(3), inParams != null ? inParams : null);
		}
		/// <summary> 
		/// <br>Chyba</br>
		/// </summary>
		public static void Warning(BooleanSwitch switchWrite, params LoggerParams[] inParams) { Warning(switchWrite.Enabled, inParams); }
		/// <summary> 
		/// <br>Chyba</br>
		/// </summary>
		public static void Warning(params LoggerParams[] inParams) { Warning(true, inParams); }

		/// <summary>
		/// <br>{Warning + poznámka (zobrazí se z ní pouze maximálně prvních 1000 znaků)}</br>
		/// </summary>
		/// <param name="allowWrite">Jestli se má něco provést nebo zapsat.</param>
		/// <param name="message">Poznámka.</param>
		/// <param name="inParams">Nepovinné parametry.</param>
		public static void Warning(bool allowWrite, string message, params LoggerParams[] inParams)
		{
			// The message is prepended before the CanWriteToLog check. A null inParams array makes
			// Concat throw even when logging is off.
			inParams = new LoggerParams[] { new LoggerParams("Message", message) }.Concat(inParams).ToArray();
			if (CanWriteToLog(allowWrite))
				LogWrite(LoggerSettings.Settings?.LoggedWarning ?? false, "Warning", null, GetSourceMethod(3), inParams);
		}
		/// <summary>
		/// <br>{Warning + poznámka (zobrazí se z ní pouze maximálně prvních 1000 znaků)}</br>
		/// </summary>
		public static void Warning(BooleanSwitch switchWrite, string message, params LoggerParams[] inParams) { Warning(switchWrite.Enabled, message, inParams); }
		/// <summary>
		/// <br>{Warning + poznámka (zobrazí se z ní pouze maximálně prvních 1000 znaků)}</br>
		/// </summary>
		public static void Warning(string message, params LoggerParams[] inParams) { Warning(true, message, inParams); }

		/// <summary>
		/// <br>Standartní záznam spuštění metody</br>
		/// </summary>
		/// <param name="allowWrite">Jestli se má něco provést nebo zapsat.</param>
		public static DateTime Method(bool allowWrite)
		{
			DateTime startTimeMethod = DateTime.Now;

			try
			{
				if (CanWriteToLog(allowWrite)) LogWrite(LoggerSettings.Settings?.LoggedInputMethod ?? false, "Method", null, GetSourceMethod(3), null);
			}
			catch
			{
				WriteToTrace(GetSourceMethod(3).Name, "*", "isNull");
			}
			return startTimeMethod;
		}
		/// <summary>
		/// <br>Standartní záznam spuštění metody</br>
		/// </summary>
		public static DateTime Method(BooleanSwitch switchWrite) { return Method(switchWrite.Enabled); }
		/// <summary>
		/// <br>Standartní záznam spuštění metody</br>
		/// </summary>
		public static DateTime Method() { return Method(true); }


		/// <summary> 
		/// <br>{Standartní záznam spuštění metody} + Trace</br>
		/// </summary>
		public static DateTime MethodAndTrace(bool allowWrite)
		{
			DateTime startTimeMethod = DateTime.Now;
			try
			{
				WriteToTrace(GetSourceMethod(3).Name, "+", "");
				if (CanWriteToLog(allowWrite))
				{
					LogWrite(LoggerSettings.Settings?.LoggedInputMethod ?? false, "Method", null, GetSourceMethod(3), null);
				}
			}
			catch
			{
				Trace.WriteLine("Logger.MethodAndTrace: chyba při zápisu.");
			}
			return startTimeMethod;
		}
		/// <summary>
		/// <br>{Standartní záznam spuštění metody} + Trace</br>
		/// </summary>
		public static DateTime MethodAndTrace(BooleanSwitch switchWrite) { return MethodAndTrace(switchWrite.Enabled); }
		/// <summary>
		/// <br>{Standartní záznam spuštění metody} + Trace</br>
		/// </summary>
		public static DateTime MethodAndTrace() { return MethodAndTrace(true); }


		/// <summary> 
		/// <br>Standartní záznam spuštění metody + nepovinné parametry (seřazené ve dvojicích parametr a jeho hodnota)</br>
		/// <para>Pokud je volitelné tlačítko povoleno (true - proč něco vypisovat), nebo se nepoužívá dalších vstupní parametry (pokud je tedy story(false), argument bude mít hodnotu NULL)</para>
		/// </summary>
		/// <param name="allowWrite">Jestli se má něco provést nebo zapsat.</param>
		/// <param name="inParams">Nepovinné parametry.</param>
		public static DateTime Method(bool allowWrite, params LoggerParams[] inParams)
		{
			DateTime startTimeMethod = DateTime.Now;
			if (CanWriteToLog(allowWrite))
				LogWrite(LoggerSettings.Settings?.LoggedInputMethod ?? false, "Method", null, GetSourceMethod(3), inParams);

			return startTimeMethod;
		}
		/// <summary>
		/// <br>Standartní záznam spuštění metody + nepovinné parametry (seřazené ve dvojicích parametr a jeho hodnota)</br>
		/// </summary>
		/// <param name="switchWrite">====></param>
		/// <param name="inParams">Nepovinné parametry.</param>
		public static DateTime Method(BooleanSwitch switchWrite, params LoggerParams[] inParams) { return Method(switchWrite.Enabled, inParams); }
		/// <summary>
		/// <br>Standartní záznam spuštění metody + nepovinné parametry (seřazené ve dvojicích parametr a jeho hodnota)</br>
		/// </summary>
		/// <param name="inParams">Povinné parametry.</param>
		public static DateTime Method(params LoggerParams[] inParams) { return Method(true, inParams); }


		/// <summary> 
		/// <br>{Standartní záznam spuštění metody + nepovinné parametry (seřazené ve dvojicích parametr a jeho hodnota)} + Trace</br>
		/// </summary>
		/// <param name="allowWrite">Jestli se má něco provést nebo zapsat.</param>
		/// <param name="inParams">Nepovinné parametry.</param>
		public static DateTime MethodAndTrace(bool allowWrite, params LoggerParams[] inParams)
		{
			DateTime startTimeMethod = DateTime.Now;
			try
			{
				// inParams is dereferenced inside the try, so a null array here only results in
				// the fallback trace line instead of an exception.
				string paramValue = String.Join("|", inParams.Select(item => item.Value?.ToString())); //Hodnoty parametrů pro Trace.

				var method = GetSourceMethod(3);
				WriteToTrace((method?.DeclaringType?.Name) + "." + (method?.Name), "+", paramValue);

				if (CanWriteToLog(allowWrite))
				{
					LogWrite(LoggerSettings.Settings?.LoggedInputMethod ?? false, "Method", null, method, inParams);
				}
			}
			catch
			{
				Trace.WriteLine("Logger.MethodAndTrace: chyba při zápisu.");
			}
			return startTimeMethod;
		}
		/// <summary>
		/// <br>{Standartní záznam spuštění metody + nepovinné parametry (seřazené ve dvojicích parametr a jeho hodnota)} + Trace</br>
		/// </summary>
		/// <param name="switchWrite">====></param>
		/// <param name="inParams">Nepovinné parametry.</param>
		public static DateTime MethodAndTrace(BooleanSwitch switchWrite, params LoggerParams[] inParams) { return MethodAndTrace(switchWrite.Enabled, inParams); }
		/// <summary>
		/// <br>{Standartní záznam spuštění metody + nepovinné parametry (seřazené ve dvojicích parametr a jeho hodnota)} + Trace</br>
		/// </summary>
		/// <param name="inParams">Povinné parametry.</param>
		public static DateTime MethodAndTrace(params LoggerParams[] inParams) { return MethodAndTrace(true, inParams); }


		/// <summary> 
		/// <br>Návratová hodnota metody</br>
		/// </summary>
		/// <param name="allowWrite">Jestli se má něco provést nebo zapsat.</param>
		public static void Result(bool allowWrite)
		{
			if (CanWriteToLog(allowWrite))
				LogWrite(LoggerSettings.Settings?.LoggedResultMethod ?? false, "Result", null, GetSourceMethod(3), null);
		}
		/// <summary>
		/// <br>Návratová hodnota metody</br>
		/// </summary>
		public static void Result(BooleanSwitch switchWrite) { Result(switchWrite.Enabled); }
		/// <summary>
		/// <br>Návratová hodnota metody</br>
		/// </summary>
		public static void Result() { Result(true); }


		/// <summary>
		/// <br>{Návratová hodnota metody} + Trace</br>
		/// </summary>
		/// <param name="allowWrite">Jestli se má něco provést nebo zapsat.</param>
		public static void ResultAndTrace(bool allowWrite)
		{
			try
			{
				MethodBase method = GetSourceMethod(3);
				WriteToTrace((method?.DeclaringType?.Name) + "." + (method?.Name?.Replace(".", "")), "-", "");

				if (CanWriteToLog(allowWrite))
					LogWrite(LoggerSettings.Settings?.LoggedResultMethod ?? false, "Result", null, method, null);
			}
			catch
			{
				WriteToTrace(MethodBase.GetCurrentMethod().Name, "*", "isNull");
			}
		}
		/// <summary>
		/// <br>{Návratová hodnota metody} + Trace</br>
		/// </summary>
		public static void ResultAndTrace(BooleanSwitch switchWrite) { ResultAndTrace(switchWrite.Enabled); }
		/// <summary>
		/// <br>{Návratová hodnota metody} + Trace</br>
		/// </summary>
		public static void ResultAndTrace() { ResultAndTrace(true); }


		/// <summary> 
		/// <br>Návratová hodnota metody + délka trvání metody</br>
		/// </summary>
		/// <param name="allowWrite">Jestli se má něco provést nebo zapsat.</param>
		/// <param name="startTime">Časová značka, definující začátek trvání.</param>
		public static void Result(bool allowWrite, DateTime startTime)
		{
			if (!CanWriteToLog(allowWrite)) return;

			LoggerParams[] param = new LoggerParams[0];
			// Calling Duration on an empty array yields a single "Duration (ms)" entry.
			param = Duration(startTime, param);

			LogWrite(LoggerSettings.Settings.LoggedResultMethod, "Result", null, GetSourceMethod(3), param);
		}
		/// <summary>
		/// <br>Návratová hodnota metody + délka trvání metody</br>
		/// </summary>
		/// <param name="switchWrite">====></param>
		/// <param name="startTime">Začátek metody kód.</param>
		public static void Result(BooleanSwitch switchWrite, DateTime startTime) { Result(switchWrite.Enabled, startTime); }
		/// <summary>
		/// <br>Návratová hodnota metody + délka trvání metody</br>
		/// </summary>
		/// <param name="startTime">Začátek metody kód.</param>
		public static void Result(DateTime startTime) { Result(true, startTime); }


		/// <summary> 
		/// <br>{Návratová hodnota metody + délka trvání metody} + Trace</br>
		/// </summary>
		/// <param name="allowWrite">Jestli se má něco provést nebo zapsat.</param>
		/// <param name="startTime">Časová značka, definující začátek trvání.</param>
		public static void ResultAndTrace(bool allowWrite, DateTime startTime)
		{
			if (!CanWriteToLog(allowWrite)) return;

			WriteToTrace(GetSourceMethod(3).DeclaringType.Name + "." + GetSourceMethod(3).Name, "-", "");

			LoggerParams[] param = new LoggerParams[0];
			param = Duration(startTime, param);

			LogWrite(LoggerSettings.Settings.LoggedResultMethod, "Result", null, GetSourceMethod(3), param);
		}
		/// <summary>
		/// <br>{Návratová hodnota metody + délka trvání metody} + Trace</br>
		/// </summary>
		/// <param name="switchWrite">====></param>
		/// <param name="startTime">Začátek metody kód.</param>
		public static void ResultAndTrace(BooleanSwitch switchWrite, DateTime startTime) { ResultAndTrace(switchWrite.Enabled, startTime); }
		/// <summary>
		/// <br>{Návratová hodnota metody + délka trvání metody} + Trace</br>
		/// </summary>
		/// <param name="startTime">Začátek metody kód.</param>
		public static void ResultAndTrace(DateTime startTime) { ResultAndTrace(true, startTime); }



		/// <summary> 
		/// <br>Návratová hodnota metody + nepovinné parametry (seřazené ve dvojicích parametr a jeho hodnota)</br>
		/// <para>Pokud je volitelné tlačítko povoleno (true - proč něco vypisovat), nebo se nepoužívá dalších vstupní parametry (pokud je tedy story(false), argument bude mít hodnotu NULL)</para>
		/// </summary>
		/// <param name="allowWrite">Jestli se má něco provést nebo zapsat.</param>
		/// <param name="inParams">Nepovinné parametry.</param>
		public static void Result(bool allowWrite, params LoggerParams[] inParams)
		{
			if (!CanWriteToLog(allowWrite)) return;

			LogWrite(LoggerSettings.Settings.LoggedResultMethod, "Result", null, GetSourceMethod(3), inParams);
		}
		/// <summary>
		/// <br>Návratová hodnota metody + povinné parametry (seřazené ve dvojicích parametr a jeho hodnota)</br>
		/// </summary>
		/// <param name="switchWrite">====></param>
		/// <param name="inParams">Nepovinné parametry.</param>
		public static void Result(BooleanSwitch switchWrite, params LoggerParams[] inParams) { Result(switchWrite.Enabled, inParams); }
		/// <summary>
		/// <br>Návratová hodnota metody + povinné parametry (seřazené ve dvojicích parametr a jeho hodnota)</br>
		/// </summary>
		/// <param name="inParams">Povinné parametry.</param>
		public static void Result(params LoggerParams[] inParams) { Result(true, inParams); }


		/// <summary> 
		/// <br>{Návratová hodnota metody + nepovinné parametry (seřazené ve dvojicích parametr a jeho hodnota)} + Trace</br>
		/// <para>Pokud je volitelné tlačítko povoleno (true - proč něco vypisovat), nebo se nepoužívá dalších vstupní parametry (pokud je tedy story(false), argument bude mít hodnotu NULL)</para>
		/// </summary>
		/// <param name="allowWrite">Jestli se má něco provést nebo zapsat.</param>
		/// <param name="inParams">Nepovinné parametry.</param>
		public static void ResultAndTrace(bool allowWrite, params LoggerParams[] inParams)
		{
			// This runs before any check, so the trace line is written even when logging is off or
			// disposed. A null inParams array throws here unguarded.
			string paramValue = String.Join("|", inParams.Select(item => item.Value?.ToString())); //Hodnoty parametrů pro Trace.
			WriteToTrace(GetSourceMethod(3).DeclaringType.Name + "." + GetSourceMethod(3).Name, "-", paramValue);

			if (CanWriteToLog(allowWrite))
				LogWrite(LoggerSettings.Settings.LoggedResultMethod, "Result", null, GetSourceMethod(3), inParams);
		}
		/// <summary>
		/// <br>{Návratová hodnota metody + povinné parametry (seřazené ve dvojicích parametr a jeho hodnota)} + Trace</br>
		/// </summary>
		/// <param name="switchWrite">====></param>
		/// <param name="inParams">Nepovinné parametry.</param>
		public static void ResultAndTrace(BooleanSwitch switchWrite, params LoggerParams[] inParams) { ResultAndTrace(switchWrite.Enabled, inParams); }
		/// <summary>
		/// <br>{Návratová hodnota metody + povinné parametry (seřazené ve dvojicích parametr a jeho hodnota)} + Trace</br>
		/// </summary>
		/// <param name="inParams">Povinné parametry.</param>
		public static void ResultAndTrace(params LoggerParams[] inParams) { ResultAndTrace(true, inParams); }


		/// <summary> 
		/// <br>Návratová hodnota metody + délka trvání metody + nepovinné parametry (seřazené ve dvojicích parametr a jeho hodnota)</br>
		/// <para>Pokud je volitelné tlačítko povoleno (true - proč něco vypisovat), nebo se nepoužívá dalších vstupní parametry (pokud je tedy story(false), argument bude mít hodnotu NULL)</para>
		/// </summary>
		/// <param name="allowWrite">Jestli se má něco provést nebo zapsat.</param>
		/// <param name="startTime">Začátek metody kód.</param>
		/// <param name="inParams">Nepovinné parametry.</param>
		public static void Result(bool allowWrite, DateTime startTime, params LoggerParams[] inParams)
		{
			if (!CanWriteToLog(allowWrite)) return;

			inParams = Duration(startTime, inParams);
			LogWrite(LoggerSettings.Settings.LoggedResultMethod, "Result", null, GetSourceMethod(3), inParams);
		}
		/// <summary>
		/// <br>Návratová hodnota metody + délka trvání metody + nepovinné parametry (seřazené ve dvojicích parametr a jeho hodnota)</br>
		/// </summary>
		/// <param name="switchWrite">====></param>
		/// <param name="startTime">Začátek metody kód.</param>
		/// <param name="inParams">Nepovinné parametry.</param>
		public static void Result(BooleanSwitch switchWrite, DateTime startTime, params LoggerParams[] inParams)
		{
			Result(switchWrite.Enabled, startTime, inParams);
		}
		/// <summary>
		/// <br>Návratová hodnota metody + délka trvání metody + nepovinné parametry (seřazené ve dvojicích parametr a jeho hodnota)</br>
		/// </summary>
		/// <param name="startTime">Začátek metody kód.</param>
		/// <param name="inParams">Nepovinné parametry.</param>
		public static void Result(DateTime startTime, params LoggerParams[] inParams)
		{
			Result(true, startTime, inParams);
		}


		/// <summary> 
		/// <br>{Návratová hodnota metody + délka trvání metody + nepovinné parametry (seřazené ve dvojicích parametr a jeho hodnota)} + Trace</br>
		/// </summary>
		/// <param name="allowWrite">Jestli se má něco provést nebo zapsat.</param>
		/// <param name="startTime">Začátek metody kód.</param>
		/// <param name="inParams">Nepovinné parametry.</param>
		public static void ResultAndTrace(bool allowWrite, DateTime startTime, params LoggerParams[] inParams)
		{
			// The trace line is written before CanWriteToLog and without the duration, which is
			// prepended only for the log file.
			string paramValue = String.Join("|", inParams.Select(item => item.Value?.ToString())); //Hodnoty parametrů pro Trace.
			WriteToTrace(GetSourceMethod(3).DeclaringType.Name + "." + GetSourceMethod(3).Name, "-", paramValue);

			inParams = Duration(startTime, inParams);
			if (CanWriteToLog(allowWrite))
				LogWrite(LoggerSettings.Settings.LoggedResultMethod, "Result", null, GetSourceMethod(3), inParams);
		}
		/// <summary>
		/// <br>{Návratová hodnota metody + délka trvání metody + nepovinné parametry (seřazené ve dvojicích parametr a jeho hodnota)} + Trace</br>
		/// </summary>
		/// <param name="switchWrite">====></param>
		/// <param name="startTime">Začátek metody kód.</param>
		/// <param name="inParams">Nepovinné parametry.</param>
		public static void ResultAndTrace(BooleanSwitch switchWrite, DateTime startTime, params LoggerParams[] inParams) { ResultAndTrace(switchWrite.Enabled, startTime, inParams); }
		/// <summary>
		/// <br>{Návratová hodnota metody + délka trvání metody + nepovinné parametry (seřazené ve dvojicích parametr a jeho hodnota)} + Trace</br>
		/// </summary>
		/// <param name="startTime">Začátek metody kód.</param>
		/// <param name="inParams">Nepovinné parametry.</param>
		public static void ResultAndTrace(DateTime startTime, params LoggerParams[] inParams) { ResultAndTrace(true, startTime, inParams); }


		/// <summary>
		/// Vyprázdní vyrovnávací paměť zapisovače logu a Trace.
		/// </summary>
		public static void Flush()
		{
			lock (_lock)
			{
				// The field is used directly rather than the property, so Flush never creates a
				// listener just to flush it.
				_listener?.Flush();
			}
			Trace.Flush();
		}


		/// <summary> 
		/// <br>Nepovinné parametry (seřazené ve dvojicích parametr a jeho hodnota)</br>
		/// </summary>
		/// <param name="allowWrite">Jestli se má něco provést nebo zapsat.</param>
		/// <param name="methodName">Název metody, kde se s parametry má zapsat. Pro Trace se přesunu do message.</param>
		/// <param name="inParams">Nepovinné parametry.</param>
		public static void Params(bool allowWrite, string methodName, params LoggerParams[] inParams)
		{
			if (!CanWriteToLog(allowWrite)) return;

			if (String.IsNullOrEmpty(methodName))
				methodName = "Params";
			LogWrite(LoggerSettings.Settings.LoggedParams, methodName, null, null, inParams);
		}
		/// <summary>
		/// <br>Nepovinné parametry (seřazené ve dvojicích parametr a jeho hodnota)</br>
		/// </summary>
		/// <param name="switchWrite">====></param>
		/// <param name="methodName">Název metody, kde se s parametry má zapsat. Pro Trace se přesunu do message.</param>
		/// <param name="inParams">Nepovinné parametry.</param>
		public static void Params(BooleanSwitch switchWrite, string methodName, params LoggerParams[] inParams)
		{
			Params(switchWrite.Enabled, methodName, inParams);
		}
		/// <summary>
		/// <br>Nepovinné parametry (seřazené ve dvojicích parametr a jeho hodnota)</br>
		/// </summary>
		/// <param name="methodName">Název metody, kde se s parametry má zapsat. Pro Trace se přesunu do message.</param>
		/// <param name="inParams">Nepovinné parametry.</param>
		public static void Params(string methodName, params LoggerParams[] inParams)
		{
			Params(true, methodName, inParams);
		}


		/// <summary> 
		/// <br>Nepovinné parametry (seřazené ve dvojicích parametr a jeho hodnota)</br>
		/// <para>Pokud je volitelné tlačítko povoleno (true - proč něco vypisovat), nebo se nepoužívá dalších vstupní parametry (pokud je tedy story(false), argument bude mít hodnotu NULL)</para>
		/// </summary>
		/// <param name="allowWrite">Jestli se má něco provést nebo zapsat.</param>
		/// <param name="inParams">Nepovinné parametry.</param>
		public static void Params(bool allowWrite, params LoggerParams[] inParams)
		{
			if (CanWriteToLog(allowWrite))
				Params("Params", inParams);
		}
		/// <summary>
		/// <br>Nepovinné parametry (seřazené ve dvojicích parametr a jeho hodnota)</br>
		/// </summary>
		/// <param name="switchWrite">====></param>
		/// <param name="inParams">Nepovinné parametry.</param>
		public static void Params(BooleanSwitch switchWrite, params LoggerParams[] inParams)
		{
			Params(switchWrite.Enabled, inParams);
		}
		/// <summary>
		/// <br>Nepovinné parametry (seřazené ve dvojicích parametr a jeho hodnota)</br>
		/// </summary>
		/// <param name="inParams">Nepovinné parametry.</param>
		public static void Params(params LoggerParams[] inParams)
		{
			Params(true, inParams);
		}


		/// <summary> 
		/// <br>Výjimka</br>
		/// </summary>
		/// <param name="exc">Chyba výjimky.</param>
		/// <param name="showErrorOrThrow">Zvolit, jestli se má chyba zobrazit nebo spustit novou výjimku. default: false</param>
		public static void Exception(Exception exc, bool showErrorOrThrow = false)
		{
			MethodBase method = GetSourceMethod(2);
			LogWrite(LoggerSettings.Settings.LoggedException, "Exception", exc, method, null);

			// The non-short-circuit '&' evaluates both sides. Because '==' binds tighter, this
			// reads ShowErrorRequested & (showErrorOrThrow == true).
			if (ShowErrorRequested & showErrorOrThrow == true)
			{
				try
				{
					ValvivexContainer.FailException(exc, method.DeclaringType.Name + "." + method.Name.Replace(".", ""), new StackTrace(true));
				}
				catch
				{
					// The bare rethrow keeps the original stack of any failure inside
					// FailException.
					throw;
				}
			}

			if (!ShowErrorRequested & showErrorOrThrow == true)
				throw exc;
		}
		/// <summary> 
		/// <br>Výjimka + nepovinné parametry (seřazené ve dvojicích parametr a jeho hodnota)</br>
		/// </summary>
		/// <param name="exc">Chyba výjimky.</param>
		/// <param name="inParams">Nepovinné parametry.</param>
		public static void Exception(Exception exc, params LoggerParams[] inParams)
		{
			MethodBase method = GetSourceMethod(2);
			LogWrite(LoggerSettings.Settings.LoggedException, "Exception", exc, method, inParams);

			// Unlike the other Exception overloads, this one always either shows the error or
			// throws, because it has no showErrorOrThrow flag. When ShowErrorRequested is false,
			// every call rethrows the exception.
			if (ShowErrorRequested)
			{
				try
				{
					ValvivexContainer.FailException(exc, method.DeclaringType.Name + "." + method.Name.Replace(".", ""), new StackTrace(true));
				}
				catch
				{
					throw;
				}
			}
			else
			{
				throw exc;
			}
		}
		/// <summary> 
		/// <br>Výjimka + nepovinné parametry (seřazené ve dvojicích parametr a jeho hodnota)</br>
		/// </summary>
		/// <param name="exc">Chyba výjimky.</param>
		/// <param name="showErrorOrThrow">Zvolit, jestli se má chyba zobrazit nebo spustit novou výjimku. default: false</param>
		/// <param name="inParams">Nepovinné parametry.</param>
		public static void Exception(Exception exc, bool showErrorOrThrow, params LoggerParams[] inParams)
		{
			MethodBase method = GetSourceMethod(2);
			LogWrite(LoggerSettings.Settings.LoggedException, "Exception", exc, method, inParams);

			if (ShowErrorRequested & showErrorOrThrow == true)
				ValvivexContainer.FailException(exc, method.DeclaringType.Name + "." + method.Name.Replace(".", ""), new StackTrace(true));

			if (!ShowErrorRequested & showErrorOrThrow == true)
				throw exc;
		}


		static LoggerParams[] HttpResponseHeaderReader(HttpWebResponseWrapper response)
		{
			LoggerParams[] inParams = new LoggerParams[0];
			// StatusCode is a nullable here; .Value throws when it has no value, and nothing above
			// the try guards that.
			inParams = inParams.Add("<--Response.StatusCode", (int)response.StatusCode.Value);

			if (ssHttpHeader.Enabled == false) return inParams;

			try
			{
				inParams = inParams.Add("<--Response.ContentLength", response.ContentLength);
				inParams = inParams.Add("<--Response.ContentType", response.ContentType);
				inParams = inParams.Add("<--Response.ResponseUri", response.ResponseUri);
				inParams = inParams.Add("<--Response.IsFromCache", response.IsFromCache);
				foreach (var headerName in response.Headers.AllKeys)
				{
					string headerValue = response.Headers[headerName].ToString();
					inParams = inParams.Add(("<--Response.Headers." + headerName), headerValue);

					// The header list stops once the array holds 100 entries in total, including
					// the five fixed fields, so at most 95 headers are copied.
					if (inParams.Length == 100) break; //Aby nedošlo k vylití RAM
				}
			}
			catch { }

			return inParams;
		}
		static LoggerParams[] HttpResponseHeaderReader(WebResponse response, string body)
		{
			// Obecný parametr, u WebResponse nefunguje StatusCode
			LoggerParams[] inParams = new LoggerParams[0];
			// A WebResponse that is not an HttpWebResponse produces no parameters at all, not even
			// a status code.
			HttpWebResponse httpResponse = response as HttpWebResponse;
			if (httpResponse == null) return inParams;
			inParams = inParams.Add("<--Response.StatusCode", (int)httpResponse.StatusCode);

			if (ssHttpHeader.Enabled == false) return inParams;

			try
			{
				inParams = inParams.Add("<--Response.ContentLength", response.ContentLength);
				// When the server sends no Content-Type, the type is inferred from the body (JSON,
				// then XML). When the body is null, as in WebException, the outer catch decides
				// what happens to the rest.
				inParams = inParams.Add("<--Response.ContentType", response.ContentType.IsNotNullOrEmpty() ? response.ContentType : body.IsJson() ? "application/json" : body.IsXml() ? "application/xml" : "");
				inParams = inParams.Add("<--Response.ResponseUri", response.ResponseUri);
				inParams = inParams.Add("<--Response.IsFromCache", response.IsFromCache);
				foreach (var headerName in response.Headers.AllKeys)
				{
					string headerValue = response.Headers[headerName].ToString();
					inParams = inParams.Add(("<--Response.Headers." + headerName), headerValue);

					if (inParams.Length == 100) break; //Aby nedošlo k vylití RAM
				}
			}
			catch { }

			return inParams;
		}

		/// <summary>
		/// <br>Webová chyba</br>
		/// </summary>
		/// <param name="exc"></param>
		/// <param name="showErrorOrThrow"></param>
		/// <param name="timestamp">Časový začátek metody</param>
		/// <param name="inParams">Opoužitý parametry v metodě</param>
		public static void WebException(WebException exc, bool showErrorOrThrow, DateTime? timestamp = null, params LoggerParams[] inParams)
		{
			// exc.Response can be null when the request failed before any response.
			// HttpResponseHeaderReader then returns an empty set because the 'as' cast yields
			// null.
			MethodBase method = GetSourceMethod(2);

			//Vnitřní chyba Exception
			if (exc.InnerException != null)
				inParams = LoggerHelpers.Add(inParams, "InnerException", exc.InnerException.Message);

			//Čas 
			if (timestamp.HasValue) inParams = LoggerHelpers.Add(inParams, "Response.Duration", LoggerHelpers.Duration(DateTime.Now, timestamp));

			foreach (LoggerParams item in HttpResponseHeaderReader(exc.Response, null))
				inParams = LoggerHelpers.Add(inParams, item.Name, item.Value);

			LogWrite(LoggerSettings.Settings.LoggedException, "WebException", exc, method, inParams);

			// showErrorOrThrow only takes effect together with ShowErrorRequested. If display is
			// requested the error goes to FailException; if display is turned off, the original
			// exception is rethrown.
			if (ShowErrorRequested & showErrorOrThrow == true)
				ValvivexContainer.FailException(exc, method.DeclaringType.Name + "." + method.Name.Replace(".", ""), new StackTrace(true));

			// 'throw exc' restarts the stack trace at this method; the trace written to the log
			// above still holds the original one.
			if (!ShowErrorRequested & showErrorOrThrow == true)
				throw exc;
		}

		/// <summary> 
		/// <br>Požadavek</br>
		/// </summary>
		/// <param name="allowWrite">Jestli se má něco provést nebo zapsat.</param>
		/// <param name="request">Objekt Webrequestu.</param>
		/// <param name="data">Parametry v poli bytů.</param>
		public static DateTime HttpRequest(bool allowWrite, WebRequest request, byte[] data)
		{
			DateTime startTime = DateTime.Now;

			LoggerParams[] param = new LoggerParams[0];

			// With httpheader switched off only the method, URI and body are logged. Timeout,
			// authentication level and all headers, including Authorization, are skipped, so no
			// masking is needed on this branch.
			if (ssHttpHeader.Enabled == false)
			{
				param = param.Add("-->Request.Method", request.Method);
				param = param.Add("-->Request.Uri", request.RequestUri);
				// Data is decoded as UTF-8 no matter what the request's content type says. A null
				// array is logged as null.
				param = param.Add("-->Request.Data", data == null ? null : Encoding.UTF8.GetString(data));

				if (allowWrite)
					LogWrite(true, "WebRequest", null, GetSourceMethod(3), param);

				return startTime;
			}

			param = param.Add("-->Request.Timeout", request.Timeout);
			param = param.Add("-->Request.Method", request.Method);
			param = param.Add("-->Request.Uri", request.RequestUri);
			param = param.Add("-->Request.AuthenticationLevel", request.AuthenticationLevel);
			if (request.ContentType != null) param = param.Add("-->Request.ContentType", request.ContentType);
			if (request.ContentLength > 0) param = param.Add("-->Request.ContentLength", request.ContentLength);

			foreach (var headerName in request.Headers.AllKeys)
			{
				string headerValue = request.Headers[headerName].ToString();
				// Unless the autentificationenabled switch is on, everything after the first space
				// of an Authorization header is masked, so the scheme (for example "Basic") stays
				// readable. For "Basic abc" the index is 5 and the result is "Basic" plus 3 stars,
				// because the space itself is dropped.
				if (headerName.Contains("Authorization") && ssAutentificationEnabled.Enabled == false)
				{
					// Math.Max keeps a header with no space at index 0, so the whole value becomes
					// stars except one character less. An empty header value makes the star count
					// -1, and the string constructor then throws.
					int index = Math.Max(headerValue.IndexOf(' '), 0);
					param = param.Add("-->Request.Headers.Authorization", headerValue.Substring(0, index) + new string('*', headerValue.Length - index - 1));
				}
				else
				{
					param = param.Add(("-->Request.Headers." + headerName), headerValue);
				}
			}

			param = param.Add("-->Request.Data", data == null ? null : Encoding.UTF8.GetString(data));

			if (allowWrite)
				LogWrite(true, "WebRequest", null, GetSourceMethod(3), param);

			return startTime;
		}
		/// <summary>
		/// <br>Požadavek</br>
		/// </summary>
		/// <param name="switchWrite">====></param>
		/// <param name="request">Objekt Webrequestu.</param>
		/// <param name="data">Parametry v poli bytů.</param>
		public static DateTime HttpRequest(BooleanSwitch switchWrite, WebRequest request, byte[] data)
		{
			return HttpRequest(switchWrite.Enabled, request, data);
		}
		/// <summary>
		/// <br>Požadavek</br>
		/// </summary>
		/// <param name="request">Objekt Webrequestu.</param>
		/// <param name="data">Parametry v poli bytů.</param>
		public static DateTime HttpRequest(WebRequest request, byte[] data)
		{
			return HttpRequest(true, request, data);
		}


		/// <summary> 
		/// <br>Odpověď</br>
		/// </summary>
		/// <returns>Vrací řetězec</returns>
		/// <param name="allowWrite">Jestli se má něco provést nebo zapsat.</param>
		/// <param name="response">Objekt Webresponse</param>
		/// <param name="timestamp">Časový začátek metody</param>
		public static string HttpResponse(bool allowWrite, WebResponse response, DateTime? timestamp = null)
		{
			string body = null;
			// The body is returned to the caller whether or not it was logged, so this doubles as
			// the response reader. It returns null when there is no response or the logger is
			// disposed.
			if (response == null || LoggerSettings.Disposed) return body;

			if (LoggerHelpers.NactiObsah(response, out body))
			{
				LoggerParams[] inParams = HttpResponseHeaderReader(response, body);
				inParams = inParams.Add("<--Response.Duration (ms)", LoggerHelpers.Duration(DateTime.Now, timestamp));

				// The duration is measured against timestamp; when timestamp is null
				// LoggerHelpers.Duration decides the value.
				if (allowWrite && body != null)
				{
					string bodyOutput = null;
					// The body is kept whole while it is shorter than LoggerResponseContentSize or
					// when that size is negative. Otherwise it is cut to the first and last half of
					// that size with a marker between them. Example: size 1000 and a body of 5000
					// characters keep 500 + 500 and report 4000 B removed.
					if (LoggerSettings.Settings.LoggerResponseContentSize < 0 || body.Length < LoggerSettings.Settings.LoggerResponseContentSize)
					{
						bodyOutput = body;
					}
					else
					{
						// When the size is zero, m is 0 and only the marker is kept. This
						// overload has no ssBodyNoLimit bypass; the wrapper overload below has
						// one.
						int m = LoggerSettings.Settings.LoggerResponseContentSize / 2;
						StringBuilder sb = new StringBuilder();
						sb.Append(body.Substring(0, m));
						sb.AppendLine("");
						sb.AppendLine(Environment.NewLine);
						sb.AppendLine(string.Format(" <!-- ... (zkráceno o {0} B) ... -->", (body.Length - m * 2)));
						sb.AppendLine(Environment.NewLine);
						sb.AppendLine("");
						sb.Append(body.Substring(body.Length - m, m));
						bodyOutput = sb.ToString();
					}
					inParams = inParams.Add("<--Response.Data", bodyOutput);
					LogWrite(true, "WebResponse", null, GetSourceMethod(3), inParams);
				}
			}

			return body;
		}
		/// <summary>
		/// <br>Odpověď</br>
		/// </summary>
		/// <returns>Vrací řetězec</returns>
		/// <param name="switchWrite">====></param>
		/// <param name="response">Objekt Webresponse</param>
		public static string HttpResponse(BooleanSwitch switchWrite, WebResponse response, DateTime? timestamp = null)
		{
			return HttpResponse(switchWrite.Enabled, response, timestamp);
		}
		/// <summary>
		/// <br>Odpověď</br>
		/// </summary>
		/// <returns>Vrací řetězec</returns>
		/// <param name="response">Objekt Webresponse</param>
		public static string HttpResponse(WebResponse response, DateTime? timestamp = null)
		{
			return HttpResponse(true, response, timestamp);
		}

		/// <summary>
		/// <br>Odpověď</br>
		/// </summary>
		/// <param name="response">Objekt Webresponse</param>
		/// <param name="timestamp">Časový začátek metody</param>
		public static void HttpResponse(HttpWebResponseWrapper response, DateTime? timestamp = null)
		{
			string body = null;
			if (response == null || LoggerSettings.Disposed) return;

			LoggerParams[] inParams = HttpResponseHeaderReader(response);
			inParams = inParams.Add("<--Response.Duration (ms)", LoggerHelpers.Duration(DateTime.Now, timestamp));

			try
			{
				if (response.ResponseStream?.CanRead == true)
				{
					// The stream is rewound because the caller has usually read it already. The
					// StreamReader disposes the wrapper's ResponseStream when it closes, so the
					// stream cannot be read again after this call.
					response.ResponseStream.Position = 0;
					using (StreamReader sr = new StreamReader(response.ResponseStream, Encoding.UTF8))
					{
						body = sr.ReadToEnd();
					}
				}
			}
			finally
			{
				if (body != null)
				{
					string bodyOutput = null;
					// The body is kept untruncated when it fits, when the limit is negative, when
					// bodynolimit is on, or when the content type is binary. Binary bodies are
					// then replaced further down by a short preview unless bodynolimit is on.
					if ((LoggerSettings.Settings.LoggerResponseContentSize > 0 && body.Length < LoggerSettings.Settings.LoggerResponseContentSize)
						|| LoggerSettings.Settings.LoggerResponseContentSize < 0 || ssBodyNoLimit.Enabled || LoggerHelpers.IsBinary(response.ContentType))
					{
						bodyOutput = body;
					}
					else
					{
						int m = LoggerSettings.Settings.LoggerResponseContentSize / 2;
						StringBuilder sb = new StringBuilder();
						sb.Append(body.Substring(0, m));
						sb.AppendLine("");
						sb.AppendLine(Environment.NewLine);
						sb.AppendLine(string.Format(" <!-- ... (zkráceno o {0} B) ... -->", (body.Length - m * 2)));
						sb.AppendLine(Environment.NewLine);
						sb.AppendLine("");
						sb.Append(body.Substring(body.Length - m, m));
						bodyOutput = sb.ToString();

					}
					// The binary branch overrides bodyOutput; bodyOutput holds the full body in
					// that case and is used only when bodynolimit is on.
					if (LoggerHelpers.IsBinary(response.ContentType) && ssBodyNoLimit.Enabled == false)
						inParams = inParams.Add("<--Response.Data", "<< Binary data { " + response.Content.Substring(0, Math.Min(124, response.Content.Length)) + " } >>");
					else
						inParams = inParams.Add("<--Response.Data", bodyOutput);

				}
				LogWrite(true, "WebResponse", null, GetSourceMethod(3), inParams);
			}
		}

		/// <summary>
		/// <br>Odpověď <b>bez Logování</b></br>
		/// </summary>
		/// <returns>Vrací řetězce Response.Data, Response.Duration (ms), Response.ContentLength, Response.ContentType, Response.ResponseUri, Response.IsFromCache, Response.Headers.Pragma, Response.Headers.Content-Type, Response.Headers.Content-Length, Response.Headers.Content-MD5, Response.Headers.Expires, Response.Headers.Date, Response.Headers.Last-Modified</returns>
		/// <param name="allowWrite">Jestli se má něco provést nebo zapsat.</param>
		/// <param name="response">Objekt Webresponse</param>
		public static LoggerResponseData HttpResponseData(bool allowWrite, WebResponse response)
		{
			if (response == null || LoggerSettings.Disposed)
				return null;

			LoggerResponseData outputData = new LoggerResponseData();

			string body;
			if (LoggerHelpers.NactiObsah(response, out body))
			{
				outputData.ResponseBody = body;
				LoggerParams[] inParams = HttpResponseHeaderReader(response, body);

				if (allowWrite)
				{
					// outputData holds the body just read as ResponseBody, so the logged
					// data is that body. Binary content is replaced by a
					// placeholder unless bodynolimit is on.
					inParams = !LoggerHelpers.IsBinary(response.ContentType) || ssBodyNoLimit.Enabled ?
						inParams.Add("<--Response.Data", outputData.ResponseBody ?? body) :
						inParams.Add("<--Response.Data", "<binary data>");
					LogWrite(LoggerSettings.Settings.LoggedHttpResponse, "WebResponse", null, GetSourceMethod(3), inParams);
				};
			}

			return outputData;
		}
		/// <summary>
		/// <br>Odpověď <b>bez Logování</b></br>
		/// </summary>
		/// <returns>Vrací řetězce Response.Data, Response.Duration (ms), Response.ContentLength, Response.ContentType, Response.ResponseUri, Response.IsFromCache, Response.Headers.Pragma, Response.Headers.Content-Type, Response.Headers.Content-Length, Response.Headers.Content-MD5, Response.Headers.Expires, Response.Headers.Date, Response.Headers.Last-Modified</returns>
		/// <param name="switchWrite">====></param>
		/// <param name="response">Objekt Webresponse</param>
		public static LoggerResponseData HttpResponseData(BooleanSwitch switchWrite, WebResponse response)
		{
			return HttpResponseData(switchWrite.Enabled, response);
		}
		/// <summary>
		/// <br>Odpověď <b>bez Logování</b></br>
		/// </summary>
		/// <returns>Vrací řetězce Response.Data, Response.Duration (ms), Response.ContentLength, Response.ContentType, Response.ResponseUri, Response.IsFromCache, Response.Headers.Pragma, Response.Headers.Content-Type, Response.Headers.Content-Length, Response.Headers.Content-MD5, Response.Headers.Expires, Response.Headers.Date, Response.Headers.Last-Modified</returns>
		/// <param name="response">Objekt Webresponse</param>
		public static LoggerResponseData HttpResponseData(WebResponse response)
		{
			return HttpResponseData(true, response);
		}


		/// <summary> 
		/// <br>Odpověď</br>
		/// </summary>
		/// <param name="allowWrite">Jestli se má něco provést nebo zapsat.</param>
		/// <param name="response">Objekt Webresponse</param>
		/// <param name="loggerResponseContent">Jestli se mají v logu zobrazovat řetězce Response.Data, Response.Duration (ms), Response.ContentLength, Response.ContentType, Response.ResponseUri, Response.IsFromCache, Response.Headers.Pragma, Response.Headers.Content-Type, Response.Headers.Content-Length, Response.Headers.Content-MD5, Response.Headers.Expires, Response.Headers.Date, Response.Headers.Last-Modified</param>
		/// <param name="startTime">Časový začátek (nepovinné)</param>
		public static Stream HttpResponseBinary(bool allowWrite, WebResponse response, bool loggerResponseContent, DateTime? startTime = null)
		{
			var outputData = new MemoryStream();

			if (response == null)
				return null;

			// Headers and duration are gathered but never logged. Only the raw response stream is
			// returned, and outputData goes unused.
			LoggerParams[] inParams = HttpResponseHeaderReader(response, body: null);
			inParams = inParams.Add("<--Response.Duration (ms)", LoggerHelpers.Duration(DateTime.Now, startTime).TotalMilliseconds);

			return response.GetResponseStream();
		}
		/// <summary>
		/// <br>Odpověď</br>
		/// </summary>
		/// <param name="switchWrite">====></param>
		/// <param name="response">Objekt Webresponse</param>
		/// <param name="loggerResponseContent">Jestli se mají v logu zobrazovat řetězce Response.Data, Response.Duration (ms), Response.ContentLength, Response.ContentType, Response.ResponseUri, Response.IsFromCache, Response.Headers.Pragma, Response.Headers.Content-Type, Response.Headers.Content-Length, Response.Headers.Content-MD5, Response.Headers.Expires, Response.Headers.Date, Response.Headers.Last-Modified</param>
		/// <param name="startTime">Časový začátek (nepovinné)</param>
		public static Stream HttpResponseBinary(BooleanSwitch switchWrite, WebResponse response, bool loggerResponseContent, DateTime? startTime = null)
		{
			return HttpResponseBinary(switchWrite.Enabled, response, loggerResponseContent, startTime);
		}

		/// <summary>
		/// <br>Odpověď</br>
		/// </summary>
		/// <param name="response">Objekt Webresponse</param>
		/// <param name="loggerResponseContent">Jestli se mají v logu zobrazovat řetězce Response.Data, Response.Duration (ms), Response.ContentLength, Response.ContentType, Response.ResponseUri, Response.IsFromCache, Response.Headers.Pragma, Response.Headers.Content-Type, Response.Headers.Content-Length, Response.Headers.Content-MD5, Response.Headers.Expires, Response.Headers.Date, Response.Headers.Last-Modified</param>
		/// <param name="startTime">Časový začátek (nepovinné)</param>
		public static Stream HttpResponseBinary(WebResponse response, bool loggerResponseContent, DateTime? startTime = null)
		{
			return HttpResponseBinary(true, response, loggerResponseContent, startTime);
		}


		#endregion

		#region Private

		/// <summary> <br>Func - kontroluje long (všechny metody jsou tu, kontroluje, jestli může zapsat)</br> </summary>
		private static bool CanWriteToLog(bool allowWrite)
		{
			// Every public entry point funnels through here: nothing is written after
			// LoggerSettings is disposed, and the first call with allowWrite true runs Init
			// lazily. Init returns false when LoggerOff is set, so with logging switched off this
			// method always answers false and no settings are loaded.
			return !LoggerSettings.Disposed && allowWrite && (logger != null || Init());
		}

		/// <summary> 
		/// Načte MethodBaseInfo.
		/// </summary>
		/// <returns>Vrací MethodBase z jakého bylo posláno místo.</returns>
		static MethodBase GetSourceMethod(int level = 3)
		{
			try
			{
				//https://msdn.microsoft.com/cs-cz/library/system.diagnostics.stackframe.getmethod(v=vs.90).aspx
				StackFrame frame = new StackTrace().GetFrame(level);
				// With too few frames on the stack the logger reports itself rather than returning
				// null, so callers that dereference DeclaringType do not fail here.
				if (frame == null) return MethodBase.GetCurrentMethod();

				MethodBase method = frame.GetMethod();
				if (method == null) return MethodBase.GetCurrentMethod();

				//https://msdn.microsoft.com/cs-cz/library/system.reflection.methodbase.getmethodfromhandle(v=vs.90).aspx
				return method.DeclaringType != null && method.DeclaringType.IsGenericType
					? MethodBase.GetMethodFromHandle(method.MethodHandle, method.DeclaringType.TypeHandle)
					: MethodBase.GetMethodFromHandle(method.MethodHandle);
			}
			catch
			{
				return MethodBase.GetCurrentMethod();
			}
		}

		#region Log | BooleanSwitch -> Logger.json

		/// <summary> 
		/// <br>Log</br>
		/// <br>Název modulu</br>
		/// <para>Formát: [nazev_projektu verze]|datum|metoda</para>
		/// </summary>
		/// <param name="writeToLog">Jestli se má něco provést nebo zapsat.</param>
		/// <param name="messageToLog">Poznámka.</param>
		private static void Write(bool writeToLog, string messageToLog)
		{
			string formatted = messageToLog;

			//ZKRÁCENÍ výpisu do konsole!
			if (LoggerSettings.Settings.LoggerResponseContentSize > -1 && formatted.Length > 5 * 1024
					&& ssBodyNoLimit.Enabled == false)
			{
				StringBuilder sb = new StringBuilder();
				sb.Append(formatted.Substring(0, 1024));
				sb.AppendLine("");
				sb.AppendLine("");
				sb.AppendLine(" ... (zkráceno 1) ... ");
				sb.AppendLine("");
				sb.Append(formatted.Substring(formatted.Length - 1024, 1024));
				formatted = sb.ToString();
			}

			Console.WriteLine(formatted);

			if (writeToLog == true)
			{
				try
				{
					Listener.WriteLine(messageToLog);
				}
				catch (Exception exp)
				{

					Trace.WriteLine("Logger.Write: chyba při zápisu do logu: " + exp.Message);
				}
			}

		}


		/// <summary> 
		/// <br>Log</br>
		/// <br>Název modulu</br>
		/// <para>Formát: [nazev_projektu verze]|datum|metoda</para>
		/// </summary>
		/// <param name="writeToLog">Jestli se má něco provést nebo zapsat.</param>
		/// <param name="messageToLog">Poznámka.</param>
		/// <param name="args">Parametry.</param>
		private static void Write(bool writeToLog, string messageToLog, params object[] args)
		{
			//ZKRÁCENÍ výpisu do konsole!
			string formatted = messageToLog;
			// formattedArgs is the same array as args, not a copy. Shortened strings therefore
			// also replace the originals, and the log file line built from args below gets the
			// shortened values too.
			object[] formattedArgs = args;
			if (LoggerSettings.Settings.LoggerResponseContentSize > -1)
			{
				int i = 0;
				foreach (var arg in formattedArgs)
				{
					var formattedArg = arg as string;
					if (formattedArg != null
						&& formattedArg.Length > 5 * 1024)
					{
						StringBuilder sb = new StringBuilder();
						sb.Append(formattedArg.Substring(0, 1024));
						sb.AppendLine("");
						sb.AppendLine("");
						sb.AppendLine(" ... (zkráceno 2) ...");
						sb.AppendLine("");
						sb.Append(formattedArg.Substring(formattedArg.Length - 1024, 1024));
						formattedArgs[i] = sb.ToString();
					}
					i++;
				}
			}
			// messageToLog is used as a composite format, so a '{' or '}' inside a caller's text
			// would make string.Format throw. Callers pass user data only as arguments.
			Console.WriteLine(formatted, formattedArgs);

			if (writeToLog == true)
			{
				try
				{
					Listener.WriteLine(string.Format(messageToLog, args));
				}
				catch (Exception exp)
				{

					Trace.WriteLine("Logger.Write: chyba při zápisu do logu: " + exp.Message);
				}
			}

		}

		/// <summary> 
		/// <br>Log</br>
		/// <br>Název modulu</br>
		/// <para>Pokud je volitelné tlačítko povoleno (true - proč něco vypisovat), nebo se nepoužívá dalších vstupní parametry (pokud je tedy story(false), argument bude mít hodnotu NULL)</para>
		/// </summary>
		/// <param name="methodBase">Jméno metody.</param>
		/// <param name="message">Info.</param>
		/// <param name="inParams">Nepovinné parametry.</param>
		private static void WriteInfo(MethodBase methodBase, string message = null, LoggerParams[] inParams = null)
		{
			if (!CanWriteToLog(true)) return;

			string modulName = ModuleName("Info") + "|";
			if (methodBase != null)
				modulName += methodBase.DeclaringType.Name + "." + methodBase.Name.Replace(".", "");

			//Forma logování pro info.
			if (inParams != null && inParams.Count() > 0)
			{
				//Přídá parametry (ve stejné záhlaví).
				if (!String.IsNullOrEmpty(message)) inParams = new LoggerParams[] { new LoggerParams("Message", message) }.Concat(inParams).ToArray();
				if (methodBase != null)
				{
					LogWrite(LoggerSettings.Settings?.LoggedInfo ?? false, "Info", null, methodBase, inParams);
				}
				else
				{
					LogWrite(LoggerSettings.Settings?.LoggedInfo ?? false, "Info", null, null, inParams);
				}
			}
			else
			{ //Čistě pouze vypíše text.
				if (!String.IsNullOrEmpty(message))
				{
					LogWrite(LoggerSettings.Settings?.LoggedInfo ?? false, "Info", null, methodBase, new LoggerParams("Message", message));
				}
				else
				{
					LogWrite(LoggerSettings.Settings?.LoggedInfo ?? false, "Info", null, methodBase);
				}
			}
		}

		#endregion

		#region Forma zápisu

		/// <summary> 
		/// <br>Log</br>
		/// <br>Zapisuje všechny druhy logu</br>
		/// </summary>
		/// <param name="writeToLog">Jestli se má něco provést nebo zapsat.</param>
		/// <param name="methodType">Druh.</param>
		/// <param name="exc">Vyjímka, která má být zapsána.</param>
		/// <param name="methodBase">Tělo metody.</param>
		/// <param name="param">Volitelné parametry.</param>
		private static void LogWrite(bool writeToLog, string methodType, Exception exc, MethodBase methodBase, params LoggerParams[] param)
		{
			if (LoggerSettings.Disposed) return;


			// Double-checked lazy Init under _lock, so concurrent first writes initialise only
			// once. If Init fails, nothing is written.
			if (logger == null)
			{
				lock (_lock)
					if (logger == null)
						if (false == Init()) return;
			}


			string modulName = ModuleName(methodType);

			string methodName = "MethodLogger";
			if (methodBase != null)
				methodName = (methodBase.DeclaringType?.Name ?? "<anonymous>") + "." + methodBase.Name.Replace(".", "");

			// pokud jsou vstupní parametry, je třeba je zapsat
			string parameterString = "";
			if (methodBase != null)
			{
				ParameterInfo[] parameters = methodBase.GetParameters();
				foreach (var parameter in parameters)
				{
					if (parameter.IsOut) { parameterString += "out "; }
					// IsRetval marks return-value parameters; by-ref parameters are not detected
					// here, so "ref " appears only for those.
					if (parameter.IsRetval) { parameterString += "ref "; }
					parameterString += parameter.ParameterType?.ToString() + " " + parameter.Name;
					// The separator is left off after the last parameter by comparing Position
					// with the parameter count. Example: for (int a, string b), ", " is placed
					// only after a.
					if (parameter.Position != methodBase.GetParameters().Count() - 1)
						parameterString += ", ";
				}
			}

			// All lines of one entry are written inside _lock, so separator, header, variables and
			// exception lines from different threads never interleave.
			lock (_lock)
			{
				Write(LoggerSettings.Settings?.LoggedSeparator ?? false, string.Format("{0}|-----------: --------------------------------------------------------------------------------------------------------", modulName));

				string numberLine = GetNumberLine();
				string memoryUsing = "";
				if (LoggerSettings.Settings?.LoggedMemory ?? false)
					memoryUsing = ", memory: " + UsedMemory();

				if (String.IsNullOrEmpty(numberLine))
					Write(writeToLog, "{0}|Method name:\t{1}({2}) {3}", modulName, methodName, parameterString, memoryUsing);
				else
					Write(writeToLog, "{0}|Method name:\t{1}({2}) {3}, line: {4}", modulName, methodName, parameterString, memoryUsing, numberLine);


				//param jsou položky seřazené po dvojicích, kde je název a hodnota
				if (param != null)
				{
					foreach (LoggerParams item in param)
					{
						if (item == null) continue;

						if (item.Value != null)
						{
							Write(writeToLog,
									string.Format("{0}|Variable:{3}{1}: >>{2}<<",
											modulName, item.Name, item.Value.ToString().Replace(Environment.NewLine, ""), LoggerHelpers.ToTab(modulName + "|Variable:", 2)
									)
							);
						}
						else
						{
							Write(writeToLog,
									string.Format("{0}|Variable:{2}{1}: >>null<<",
										modulName, item.Name, LoggerHelpers.ToTab(modulName + "|Variable:", 2)
									)
							);
						}
					}
				}


				if (exc != null)
				{
					//WebException | NetException
					if (exc is System.Net.WebException)
					{
						WebExceptionInfo info = new WebExceptionInfo(exc);

						// When no settings are loaded, exception lines default to being written
						// (?? true), unlike the other categories, which default to false.
						Write(LoggerSettings.Settings?.LoggedException ?? true, "{0}|Response.Source\t: {1}", modulName, exc.Source?.ToString().Trim());
						Write((LoggerSettings.Settings?.LoggedException ?? true) && info.ResponseUri().IsNotNullOrEmpty(), "{0}|Response.Uri\t\t: {1}", modulName, info.ResponseUri());
						Write(LoggerSettings.Settings?.LoggedException ?? true, "{0}|Response.Method\t: {1}", modulName, exc.TargetSite?.Name);
						Write(LoggerSettings.Settings?.LoggedException ?? true, "{0}|Response.ErrorCode\t: {1}", modulName, info.ErrorCode);
						Write(LoggerSettings.Settings?.LoggedException ?? true, "{0}|Response.Errors\t: {1}", modulName, exc.Message);
						Write(LoggerSettings.Settings?.LoggedException ?? true, "{0}|Response.Content\t: {1}", modulName, info.ExceptionContent);
						// Each stack-trace line gets the module prefix, so grep by module still
						// finds continuation lines.
						Write(LoggerSettings.Settings?.LoggedException ?? true, "{0}|Response.Trace\t\t\t: {1}", modulName, exc.StackTrace?.ToString().Replace(Environment.NewLine, Environment.NewLine + string.Format("{0}|Trace\t\t: ", modulName)));

						WriteToTrace(methodName, "*", exc.Message);
					}
					//Exception
					else
					{
						Write(LoggerSettings.Settings?.LoggedException ?? true, "{0}|Exception.Message\t: {1}", modulName, exc.Message);
						Write(LoggerSettings.Settings?.LoggedException ?? true, "{0}|Exception.Source\t: {1}", modulName, exc.Source?.ToString().Trim());
						Write(LoggerSettings.Settings?.LoggedException ?? true, "{0}|Exception.TargetSite\t: {1}", modulName, exc.TargetSite?.Name);
						Write(LoggerSettings.Settings?.LoggedException ?? true, "{0}|Exception.StackTrace\t: {1}", modulName, exc.StackTrace?.ToString().Replace(Environment.NewLine, Environment.NewLine + string.Format("{0}|StackTrace\t: ", modulName)));

						WriteToTrace(methodName, "*", exc.Message);

					}
				}
			}
		}

		#endregion

		/// <summary> 
		/// <br>Log</br>
		/// <br>Zapisuje do System.Diagnostics.Trace</br>
		/// </summary>
		/// <param name="methodName">Název metody.</param>
		/// <param name="message">Zpráva.</param>
		static void WriteToTrace(string methodName, string type, string message = "")
		{
			StringBuilder sb = new StringBuilder();
			try
			{
				sb.Append("[")
					.Append(Assembly.GetExecutingAssembly().GetName().Name)
					.Append("]").Append("|")
					.Append(type)
					.Append(methodName)
					.Append("|")
					.Append(DateTime.Now.ToString("s"))
					.Append("|")
					.Append(message);
				Trace.WriteLine(sb.ToString());
			}
			catch (Exception exc)
			{
				// If building the trace line fails, a minimal line with the error message still
				// goes to the trace, so a logging failure is never silent.
				Trace.WriteLine("[" + Assembly.GetExecutingAssembly().GetName().Name + "]|*|" + exc.Message + "|" + DateTime.Now.ToString("s") + "|");
			}
			finally
			{
				sb.Clear();
			}
		}

		#region Modul a čas zápisu

		/// <summary> 
		/// Název modulu
		/// <para>Formát: [nazev_projektu verze]|datum|metoda</para>
		/// </summary>
		/// <param name="methodType">Druh logu.</param>
		/// <returns>Vrací Název modulu</returns>
		internal static string ModuleName(string methodType)
		{
			// The timestamp is taken per call, so the separator and the following lines of one
			// entry can show slightly different times.
			AssemblyName executedName = Assembly.GetExecutingAssembly().GetName();
			//Aktuální název a verze modulu
			return string.Format("[{0} {1}]|{2}|{3}", executedName.Name, executedName.Version, DateTime.Now.ToString("yyyyMMdd HH:mm:ss.ffff"), methodType);
		}

		#endregion

		#region Opakující se parametry (vynechány v zápisu u Trace.WriteLine())

		/// <summary> 
		/// Pomocný param pro obecnou Duration
		/// </summary>
		/// <param name="startTime">Začátek času.</param>
		/// <param name="inParams">Nepovinné parametry.</param>
		/// <returns>Vrací Duration</returns>
		private static LoggerParams[] Duration(DateTime startTime, params LoggerParams[] inParams)
		{
			// Durations use local wall-clock time, so a clock change between start and end skews
			// the value; the measurement can even turn negative.
			TimeSpan span = DateTime.Now - startTime;
			var durationParam = new LoggerParams("Duration (ms)", span.TotalMilliseconds.ToString());
			// The duration always comes first among the parameters. A null inParams throws in
			// Concat.
			return new[] { durationParam }.Concat(inParams).ToArray();
		}


		/// <summary>
		/// Vrací číslo řádku, vzniku zprávy/informace
		/// <para>Zajistí přesnou liknu i u obalovacích metod.</para>
		/// <para>0 = chybí číslo řádku.</para>
		/// </summary>
		/// <returns>Číslo řádku.</returns>
		internal static string GetNumberLine()
		{
			StackTrace trace = new StackTrace(true);

			bool hotovo = false;
			string NumberLine = string.Empty;

			try
			{
				for (int i = 0; i < trace.FrameCount; i++)
				{
					if (hotovo) break;

					// Frames are searched from the top until the first one whose text lacks
					// "Logger.". That way the line number belongs to the caller no matter how many
					// logger overloads wrap the call.
					NumberLine = trace.GetFrame(i).ToString();
					if (NumberLine.Contains("Logger.") == false)
					{
						hotovo = true;
						// The number is taken as the fifth ':'-separated field of the frame text.
						// This works for a file path that carries a drive letter, for example "X
						// at offset 12 in file:line:column C:\src\a.cs:line 42:col 9" splits so
						// that index 4 is the line. When fewer fields exist the index throws and
						// the catch turns the result into null.
						NumberLine = NumberLine.Split(':')[4]?.RemoveNewLine();
					}
				}
			}
			catch { NumberLine = null; }

			// A frame without debug symbols reports line 0. That is mapped to null, so callers
			// print the format that has no line.
			if (NumberLine == "0")
				NumberLine = null;

			return NumberLine;
		}

		/// <summary>
		/// Vrací aktuální využití paměti RAM instanci pluginu.
		/// </summary>
		/// <returns></returns>
		internal static string UsedMemory()
		{
			string memory = "";
			using (Process process = Process.GetCurrentProcess())
			{
				// The change is measured against the value stored by the previous call on any
				// thread; on the first call it equals the whole current size. The ",K" format
				// divides by 1000.
				memory = string.Format("Current: {0}, Change: {1}", string.Format("{0:#,0, K}", process.PrivateMemorySize64), string.Format("{0:#,0, K}", process.PrivateMemorySize64 - Interlocked.Read(ref lastUsingMemoryValue)));
				// Read and Exchange are two separate atomic steps. Under concurrency two callers
				// may report the change against the same base.
				Interlocked.Exchange(ref lastUsingMemoryValue, process.PrivateMemorySize64);
			}

			return memory;
		}

		#endregion

		#endregion

	}
}
