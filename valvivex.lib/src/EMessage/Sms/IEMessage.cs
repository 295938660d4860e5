/*
 * Declares the contract of an SMS messaging component: configuration and product properties,
 * opening and closing a database, importing phrases, and dialogs that send or view messages passed
 * as XML streams. IEMessage2 adds delivery-status refresh and credit info.
 */
namespace EMessage.Sms {
	using System;
	using System.IO;

 public interface IEMessage : IDisposable {

		string ConfigXML { get; set; }

		int FormScalingFactor { get; set; }

		string ProductName { get; set; }

		void CloseDB();

		void DeleteUserPreferences();

		void ImportPhrases(Stream phrasesXml);

		void OpenDB(string serverAddress);

		void SendSMS(int dlgOwnerHandle, Stream messagesXml, Stream resultXml);

		void ShowConfigDialog(int dlgOwnerHandle);

		void ViewSMS(int dlgOwnerHandle, Stream messagesXml);
	}

	public interface IEMessage2 : IEMessage {
		void RefreshSmsDeliveryStatus(string smsFilterSentNDaysBack, string smsFilterIdPac);
		void GetKreditInfo(int dlgOwnerHandle, Stream resultXml);
	}
}
