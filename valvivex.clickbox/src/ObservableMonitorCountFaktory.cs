using valvivex.clickbox.logger;
using valvivex.Tools;
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;
using valvivex.clickbox.Tools;

namespace valvivex.clickbox
{
	/// <summary>
	/// COM-visible factory that reads the count of new inbox messages through the starter, once
	/// (StartRange) or every 30 seconds (StartInterval), and exposes it as an observable string
	/// stream for COM clients.
	/// </summary>
	[ComVisible(true), Guid("E8937379-46F2-4937-A4C7-C15BCB3CD107")
	]
	public class ObservableMonitorCountFaktory : IDisposable
	{
		string messageCount;

		string messageCountReceived;

		private ComStarter starter;

		readonly string xmlUser;

		readonly string xmlData;
		/// <summary>
		/// Создает фабрику monitor счетчика собщений в inbox
		/// </summary>
		/// <param name="starter">Объект стартера</param>
		/// <param name="xmlUser">строка для передачи в xmlUser Inbox.GetListNewXXX</param>
		/// <param name="xmlData">строка для передачи в xmlData Inbox.GetListNewXXX</param>
		public ObservableMonitorCountFaktory(ComStarter starter, IStream xmlUser, IStream xmlData)
		{
			// The streams are cloned for logging before being read into strings, so logging does
			// not consume the streams the fields are read from.
			Logger.MethodAndTrace(new LoggerParams("xmlUser", StreamConventor.KlonIStream(ref xmlUser)), new LoggerParams("xmlData", StreamConventor.KlonIStream(ref xmlData)));
			this.starter = starter;
			this.xmlUser = StreamConventor.ToStr(xmlUser);
			this.xmlData = StreamConventor.ToStr(xmlData);
		}

		/// <summary>
		/// Создает фабрику ObservableStringWrap
		/// </summary>
		/// <param name="starter">Объект стартера</param>
		/// <param name="xmlUser">строка для передачи в xmlUser Login</param>
		/// <param name="xmlData">строка для передачи в xmlData Login</param>
		public ObservableMonitorCountFaktory(ComStarter starter, string xmlUser, string xmlData)
		{
			Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));
			this.starter = starter;
			this.xmlUser = xmlUser;
			this.xmlData = xmlData;
		}

		/// <summary>
		/// Запускает к работе монитор счетчика сообщений - идет чтение один раз без задания времени
		/// </summary>
		public object StartRange()
		{
			Logger.MethodAndTrace(new LoggerParams("Thread.ID", Thread.CurrentThread.ManagedThreadId));
			// Returns null instead of an observable when the starter is missing or after Dispose,
			// or when either XML string is null or empty.
			if (starter == null || string.IsNullOrEmpty(xmlUser) || string.IsNullOrEmpty(xmlData))
			{
				return null;
			}

			IObservable<string> observable =
				Observable.Where(Observable.Select(
					Observable.Range(1, 1), (_) =>
					{
						Logger.Info("ObservableMonitor.Tick");
						try
						{
							string result = null;
							// A non-zero return code or an empty result both yield "0" rather than
							// an error.
							if (starter.InboxCountNewMessagesStr(xmlUser, xmlData, out result) == 0 &&
							    !string.IsNullOrEmpty(result))
							{
								using (Xml xmlResult = new Xml(result))
								{
									// The last read count is stored so Confirm can later mark it
									// as received.
									messageCount = xmlResult.DocumentElement.SelectSingleNode("new")?.InnerText;
									return messageCount ?? "0";
								}
							}

							return ("0");
						}
						catch (Exception e)
						{
							Logger.Exception(e, false);
							return ("0");
						}
					}), (count) => !string.Equals(count, messageCountReceived));

			Logger.ResultAndTrace();
			return new ComObservableStringWrap(observable);
		}

		/// <summary>
		/// Запускает к работе монитор счетчика сообщений
		/// </summary>
		public object StartInterval()
		{
			Logger.MethodAndTrace(new LoggerParams("Thread.ID", Thread.CurrentThread.ManagedThreadId));
			if (starter == null || string.IsNullOrEmpty(xmlUser) || string.IsNullOrEmpty(xmlData))
			{
				return null;
			}

			IObservable<string> observable =
				Observable.Where(Observable.Select(
					Observable.TakeWhile(Observable.Timer(TimeSpan.Zero, TimeSpan.FromSeconds(30)), (_) => starter != null), (_) =>
					{
						Logger.Info("ObservableMonitor.Tick");
						try
						{
							string result = null;
							if (starter.InboxCountNewMessagesStr(xmlUser, xmlData, out result) == 0 &&
							    !string.IsNullOrEmpty(result))
							{
								using (Xml xmlResult = new Xml(result))
								{
									messageCount = xmlResult.DocumentElement.SelectSingleNode("new")?.InnerText;
									return messageCount ?? "0";
								}
							}

							return ("0");
						}
						catch (Exception e)
						{
							Logger.Exception(e, false);
							return ("0");
						}
					}), (count) => !string.Equals(count, messageCountReceived));
				Logger.ResultAndTrace();
			return new ComObservableStringWrap(observable);
		}

		/// <summary>
		/// Подтвержает получение данных - значение в monitor сбрасывается в начальное состояние
		/// </summary>
		public string Confirm()
		{
			Logger.Method();
			// Copies the last read count into the received value, so later ticks with the same
			// count are suppressed by the filter.
			messageCountReceived = messageCount;
			Logger.Result();
			return messageCount;
		}

		public void Dispose()
		{
			// Clearing the starter makes both Start methods return null afterwards and ends a running
			// interval at its next tick.
			starter = null;
		}

		public static void TestMonitorMessageCount(out XmlSimpleBuilder xmlUser, out XmlSimpleBuilder xmlData)
		{
			using (xmlUser = new XmlSimpleBuilder("config", ""))
			using (xmlData = new XmlSimpleBuilder("Data", ""))
			{
				xmlUser.Add("serverID","-3");
				xmlUser.Add("state", "cs");
				xmlUser.Add("repository", "Clickbox");
				xmlData.Add("vxinstitutionuid", "<INSTITUTION_UID>");
				xmlData.Add("institutionkey",
					"<INSTITUTION_KEY>");
			}
		}
	}
}
