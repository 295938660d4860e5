/*
 * Selects a signing certificate through a dialog over a local certificate repository, maps the
 * choice to the matching valid certificate in the current user's personal store, and exposes its
 * subject split into fields. The dialog constructor runs the selection at once and sets Subject
 * only when a certificate was found; ToXml reports the chosen thumbprint. CertificateSubject
 * extracts single values and all OU entries from a subject string with regular expressions and
 * returns them XML-escaped.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using VALVIVEX.Tools.Certificates;
using VALVIVEX.Tools.UI.Certificates;
using valvivex.clickbox.logger;
using valvivex.Tools.Xml;
using valvivex.lib;
using valvivex.lib.Certificates;
using Newtonsoft.Json.Linq;

namespace valvivex.clickbox.Classes
{
    [ComVisible(false)]
    public class CertificateManipulator : IDisposable
	{
		public CertificateSubject Subject { get; set; }
		public X509Certificate2 certificate { get; private set; }
		
		public CertificateManipulator(string Subject)
		{
			this.Subject = new CertificateSubject(Subject);
		}
		
		public CertificateManipulator(int dlgOwner, bool showWarning)
		{
			SelectSuklCertificateFromLocalStore(dlgOwner);
			// Both a cancelled dialog and an exception during selection leave certificate null
			// here, so Subject stays null.
			if (certificate == null)
			{
				if (showWarning)
					MessageBox.Show(Localization.GetResource("PdfView.CertificateIsNull"), Localization.GetResource("Dialog.Caption.Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				Logger.Result(new LoggerParams("certificate", null));
				return;
			}
			this.Subject = new CertificateSubject(certificate.Subject);
		}

		/// <summary>
		/// The given certificate's issuer and serial number serve as a hint for the picker, and
		/// null gives no hint. The owner window comes from ComStarter, not from this instance, and
		/// the certificate property is not changed.
		/// </summary>
		public X509Certificate2 GetCertificate(X509Certificate2 _certificate)
		{
			CertificateInfo ci = null;
			if (_certificate != null)
			{
				ci = new CertificateInfo(_certificate.Issuer, _certificate.SerialNumber);
			}

			return CertificateUI.SelectCertificateFromPersonalStore(ci, ComStarter.DlgOwner);
		}

        public void Dispose()
		{
			Subject = null;
			certificate = null;
		}

		#region PdfView

		/// <summary>
		///  Vybereme certifikát žadatele pro podpis z lokálního certifikátového uložiště
		/// </summary>
        
		public bool SelectSuklCertificateFromLocalStore(int dlgOwner)
		{
			bool result = false;
			try
			{
				var repository = (new ValvivexContainer()).Resolve<ICertificateRepositoryFactory2>().CreateLocalCertificateRepository(dlgOwner, "SuklPersonalQulifiedCertificate");
				certificate = SelectCertificateFromRepository(dlgOwner, repository, "Vyberte certifikát pro podpis");
				// true only means nothing threw: a cancelled dialog still returns true with
				// certificate null, while an exception returns false and keeps the previous
				// certificate.
				result = true;
			}
			catch (Exception ex)
			{
				ValvivexContainer.FailException(ex, "App_DispatcherUnhandledException", new StackTrace(true), null, null);
			}

			return result;
		}

		private X509Certificate2 SelectCertificateFromRepository(int dlgOwner, ICertificateRepository certificateRepository, string caption)
		{
			X509Certificate2 result = null;
			ValvivexContainer container = null;
			try
			{
				container = new ValvivexContainer();
				var certUI = container.Resolve<IValvivexCertificateUI2>();
				var certificateSelector = certUI.CreateCertificateSelector();
				var certDesc = certUI.SelectCertificateFromRepository(new IntPtr(dlgOwner),
					null, certificateSelector, certificateRepository,
					caption);
				if (certDesc == null)
				{ // nebyl nalezen žádný certifikát
					return null;
				}
				X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
				store.Open(OpenFlags.ReadOnly);
				// validOnly is true, so a chosen certificate that fails validation, such as an
				// expired one, yields null; of several matches the first is taken.
				X509Certificate2Collection coll = store.Certificates.Find(X509FindType.FindByThumbprint, certDesc.Thumbprint, true);
				if (coll.Count > 0)
				{
					result = coll[0];
				}
			}
			finally
			{
				container.Dispose();
			}
			return result;
		}

		#endregion

		#region toString

		public XmlDocument ToXml()
		{
			// Without a certificate the result is just <config />.
			XDocument xdoc = new XDocument(new XElement("config"));

			if (certificate != null)
				xdoc.Root.Add(new XElement("osobniCertifikat", new XElement("hash", certificate.Thumbprint)));

			return xdoc.ToXmlDocument();
		}

		#endregion
	}

	[ComVisible(false)]
    public class CertificateSubject
    {
	    private string Subject;
	    public CertificateSubject(string Subject)
	    {
		    this.Subject = Subject;
	    }

	    #region CommonName

	    /// <summary>
	    /// Group 2 is the text after the key up to the next comma, matched lazily; for "CN=Example,
	    /// O=Org, C=CZ" CN gives "Example" and O gives "Org".
	    /// </summary>
	    public string CN => string.IsNullOrEmpty(Subject) ? null : getValue("(CN=)+(.*?),");
	    public string SerialNumber => string.IsNullOrEmpty(Subject) ? null : getValue("(SERIALNUMBER=)+(.*?),");
	    /// <summary>
	    /// The SN pattern is not anchored, so "SN="
	    /// matches inside other keys that end in SN.
	    /// </summary>
	    public string T => string.IsNullOrEmpty(Subject) ? null : getValue("(?<![A-Za-z])(T=)+(.*?),");
	    public string O => string.IsNullOrEmpty(Subject) ? null : getValue("(O=)+(.*?),");
	    public string G => string.IsNullOrEmpty(Subject) ? null : getValue("(G=)+(.*?),");
	    public string SN => string.IsNullOrEmpty(Subject) ? null : getValue("(SN=)+(.*?),");

	    #endregion

	    #region OrganizaionalUnit

	    public List<string> OU
	    {
		    get
		    {
				List<string> OUs = new List<string>();
			    // Null for an empty subject and an empty list when no OU key is present; each
			    // value is escaped, so "R&D" becomes "R&amp;D".
			    if (string.IsNullOrEmpty(Subject)) return null;

				Regex regex = new Regex(@"(OU=)+(.*?),");
				foreach (Match match in regex.Matches(Subject))
				    OUs.Add(SecurityElement.Escape(match.Groups[2]?.Value) ?? "");

			    return OUs;
			}
	    }



	    #endregion

		private string getValue(string regEx)
	    {
		    Regex regex = new Regex(regEx);
		    Match match = regex.Match(Subject);

		    // No match gives null; otherwise group 2 is returned escaped.
		    return !match.Success ? null : SecurityElement.Escape(match.Groups[2]?.Value);
		}
	}
}
