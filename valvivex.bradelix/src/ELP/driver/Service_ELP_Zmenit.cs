/*
 * Turns an XML request into a DTO_Zmenit_ELP held in ZadostData, with a JSON writer set for
 * output. FromXml reports failure by returning false and keeping the exception in LastException.
 * Exception messages raised through ResponseModifier go to the base class's common handler.
 */
using System;
using System.Data;
using System.Runtime.InteropServices;
using System.Xml;
using valvivex.bradelix.CommonData;
using valvivex.bradelix.interfaces;
using valvivex.lib;
using LogMessenger;
using Newtonsoft.Json;

namespace valvivex.bradelix.ELP.driver
{
	[ComVisible(false)]
	[Obsolete]
	// ReSharper disable once UnusedType.Global
	internal class Service_ELP_Zmenit : ServiceData<DTO_Zmenit_ELP>, IContractClient
	{
		public Service_ELP_Zmenit()
		{
			// Every new instance subscribes, so each one forwards these exception messages through
			// OnCommonExceptionMessageHandler.
			ResponseModifier.OnExceptionMessage += OnExceptionMessageHandler;
		}

		#region VLASTNOSTI TŘÍDY:
		[JsonIgnore]
		// ReSharper disable once RedundantOverriddenMember
		public override IServiceDataContractResolver ContractResolver => base.ContractResolver;

		/// <summary>
		/// Starts as an empty DTO, so ZadostData is non-null before FromXml runs.
		/// </summary>
		public override DTO_Zmenit_ELP ZadostData { get; set; } = new DTO_Zmenit_ELP();

		[JsonIgnore]
		// ReSharper disable once RedundantOverriddenMember
		protected override valvivex.bradelix.interfaces.IDataReader DataReader { get => base.DataReader; set => base.DataReader = value; }
		[JsonIgnore]
		public override IZadostInfo ZadostInfo { get; protected set; }
		/// <summary>
		/// Output for this DTO goes through the JSON writer.
		/// </summary>
		[JsonIgnore]
		protected override IDataWriter<DTO_Zmenit_ELP> DataWriter { get; set; } = new ELP_JsonWriter<DTO_Zmenit_ELP>();

		#endregion

		public new void Dispose()
		{
			base.Dispose();
		}

		private void OnExceptionMessageHandler(object sender, ExceptionMessageEvent e)
		{
			OnCommonExceptionMessageHandler(sender, e);
		}


		public override bool FromXml(string xml)
		{
			try {
				ZadostData = DeserializeXml<DTO_Zmenit_ELP>(xml);
			}
			catch (XmlException e) {
				// The exception is stored, not rethrown, so callers test the false result and read
				// LastException.
				LastException = e;
				return false;
			}
			catch (Exception e) {
				LastException = e;
				return false;
			}
			// A null result from the deserializer counts as failure even without an exception.
			return ZadostData != null;
		}
	}
}
